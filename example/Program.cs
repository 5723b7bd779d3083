using System;
using System.IO;

/// <summary>
/// Starts the game: example [WIDTH HEIGHT] [debug], then a command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int width = 1280, height = 720;
        if (args.Length >= 2 && int.TryParse(args[0], out int w) && int.TryParse(args[1], out int h))
        {
            width = w;
            height = h;
        }
        Debug.isDebugBuild = Array.IndexOf(args, "debug") >= 0;

        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "solitaire");
        GameScene.Build(data, width, height);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!GameScene.Command(line, Console.Out))
                return;
        }
        GameScene.Command("quit", Console.Out);
    }
}
