using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's scene and commands, as a player would.
/// </summary>
static class Play
{
    // Settings and Statistics read the data folder once a process, so every test shares it.
    public static readonly string Data = Path.Combine(Path.GetTempPath(), "solitaire-tests-" + Environment.ProcessId);

    /// <summary>Starts the game; a fresh start has no settings, statistics or saved game.</summary>
    public static string Start(bool fresh = true, int width = 1280, int height = 720)
    {
        if (fresh && Directory.Exists(Data))
            Directory.Delete(Data, true);
        return Capture(() => GameScene.Build(Data, width, height));
    }

    /// <summary>Runs the player's commands and returns what the game printed.</summary>
    public static string Do(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
                GameScene.Command(command, Console.Out);
        });
    }

    static string Capture(Action action)
    {
        TextWriter before = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }

    public static string Look()
    {
        return Do("look");
    }

    /// <summary>A fresh start and a new game of that many suits, dealt and settled.</summary>
    public static void NewGame(int suits)
    {
        Start();
        Do("click NewGame", "click " + (suits == 1 ? "OneSuit" : suits == 2 ? "TwoSuits" : "FourSuits"), "wait 6");
    }

    /// <summary>The cards of a column, from the one on its base node up to its top.</summary>
    public static List<PlayingCard> Column(int column)
    {
        List<PlayingCard> cards = new List<PlayingCard>();
        PlayingCard top = General.Board[column];
        for (PlayingCard card = top; card != null && card.Value > 0; card = card.before)
            cards.Insert(0, card);
        return cards;
    }

    public static string Ids(int column)
    {
        return string.Join(" ", Column(column).Select(card => card.ID + (card.Visible ? "+" : "-")));
    }

    /// <summary>
    /// Lays out a one-suit board: each column bottom to top, a negative value face down. Cards of
    /// the reserve rows that are left keep their places; the rest that no column takes lie unused.
    /// </summary>
    public static void Arrange(int reserveRows, params int[][] columns)
    {
        List<PlayingCard> pool = General.Cards.Where((card, index) => card.Value > 0 && (index < 54 || index >= 54 + reserveRows * 10)).ToList();
        foreach (PlayingCard card in pool)
        {
            card.before = card.next = null;
            card.IsAdditionalCard = false;
        }
        foreach (PlayingCard node in General.Cards.Where(card => card.Value < 0))
        {
            node.next = null;
            General.Board[node.TableNumber()] = node;
        }
        for (int column = 0; column < columns.Length; column++)
        {
            foreach (int value in columns[column])
            {
                PlayingCard card = pool.First(c => c.Value == Math.Abs(value));
                pool.Remove(card);
                card.Visible = value > 0;
                card.MoveWithoutHistory(General.Board[column]);
            }
            new RefreshCardsPositions(General.Board[column]);
        }
        AddCards.LoadAdditionalCardsCounter(reserveRows - 1);
        History.Clear();
        Hint.Refresh();
        Do("wait 1");
    }

    public static PlayingCard Top(int column)
    {
        return General.Board[column];
    }
}
