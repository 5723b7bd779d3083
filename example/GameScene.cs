/*
 * Builds a game scene from code and drives it one text command at a time. Build empties the
 * engine's scene, sends persistent data to the given folder, and adds the camera, the game's
 * managers, four labels and three buttons wired to ButtonsActionMenager. It then runs one frame so
 * every script's Start runs. Command acts through Engine and then runs one more frame, so the
 * scripts' Update sees the result. Build must come first, since both work on Engine's one shared
 * scene.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the game, which Unity would take from the scene: the objects the scene
/// holds, and a player's commands run through the engine stand-in.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Creates the scene's objects in a fresh scene and runs its first frame, in which the game starts.
    /// </summary>
    public static void Build(string dataPath, int width, int height)
    {
        Directory.CreateDirectory(dataPath);
        // Set before the game's scripts are created and started, since the game reads this path
        // for its save file.
        Application.persistentDataPath = dataPath;
        Screen.SetResolution(width, height, true);
        // Destroys any earlier scene's objects and resets the clock and pointer, so a second Build
        // starts fresh.
        Engine.Reset();

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        Camera lens = camera.AddComponent<Camera>();
        lens.orthographic = true;
        lens.orthographicSize = 3.2f;
        camera.AddComponent<ResizeScreen>();

        GameObject game = new GameObject("Game");
        game.AddComponent<General>();
        game.AddComponent<WindowsMenager>();
        game.AddComponent<AudioMenager>();

        Label("Time").AddComponent<TimeMenager>();
        Label("Moves").AddComponent<MovesMenager>();
        Label("Points").AddComponent<PointsMenager>();
        Label("ScreenSize").AddComponent<test>();

        GameObject buttons = new GameObject("Buttons");
        ButtonsActionMenager menager = buttons.AddComponent<ButtonsActionMenager>();
        Button("Pause", buttons).onClick.AddListener(menager.Pause);
        Button("Hint", buttons).onClick.AddListener(menager.HintShow);
        Button("Undo", buttons).onClick.AddListener(menager.HistoryBack);

        // Runs every script's Start, so General loads a saved game if there is one and opens its
        // start window.
        Engine.Frame();
    }

    static GameObject Label(string name)
    {
        GameObject label = new GameObject(name);
        label.AddComponent<Text>();
        return label;
    }

    static Button Button(string name, GameObject parent)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = parent.transform;
        return button.AddComponent<Button>();
    }

    /// <summary>
    /// Runs one command of a player, then a frame: click NAME, drag NAME X Y, wait SECONDS, look,
    /// quit. Returns false after quit.
    /// </summary>
    public static bool Command(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line returns without running a frame.
        if (words.Length == 0)
            return true;
        switch (words[0])
        {
            case "click" when words.Length == 2:
                if (!Engine.Click(words[1]))
                    output.WriteLine("nothing named " + words[1]);
                break;
            // A command with the wrong word count, such as "click" alone, falls through to the
            // usage line.
            case "drag" when words.Length == 4:
                GameObject dragged = GameObject.Find(words[1]);
                if (dragged == null)
                {
                    output.WriteLine("nothing named " + words[1]);
                    break;
                }
                Vector3 from = dragged.transform.position;
                Vector3 to = new Vector3(Number(words[2]), Number(words[3]), from.z);
                Engine.Press(words[1]);
                Engine.Frame();
                // Ten equal steps, one frame each, so General.Update follows the pointer while the
                // button is held; from (0,0) to (2,1), step 5 puts the pointer at (1,0.5).
                for (int step = 1; step <= 10; step++)
                {
                    Engine.MovePointer(from + (to - from) * (step / 10f));
                    Engine.Frame();
                }
                // The drop itself happens in the final frame below, which sees the button up.
                Engine.Release();
                break;
            case "wait" when words.Length == 2:
                // One frame is 0.02 seconds, so "wait 1" runs 50 frames.
                Engine.Run(Number(words[1]));
                break;
            case "look":
                Engine.Print(output);
                break;
            case "quit":
                Engine.Quit();
                // Returns before the final frame runs.
                return false;
            default:
                output.WriteLine("commands: click NAME, drag NAME X Y, wait SECONDS, look, quit");
                break;
        }
        Engine.Frame();
        return true;
    }

    static float Number(string word)
    {
        // Invariant culture reads "1.5" the same under any locale; text that is not a number
        // throws FormatException, which nothing here catches.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
