using System.Collections.Generic;

/// <summary>
/// Hints: the possible moves of the board, shown one after another; the reserve when there is
/// none. A running game with no move and no reserve row left is lost.
/// </summary>
public static class Hint
{
    // Each possible move: the lowest card of the run that can move, and where it can go.
    static List<PlayingCard[]> Moves = new List<PlayingCard[]>();
    static int NextMove = 0;
    static PlayingCard[] Shown;

    /// <summary>
    /// Works out the possible moves as TryMove would make them. Moving a whole column onto an
    /// empty one changes nothing, so it is no move.
    /// </summary>
    public static void Refresh()
    {
        Moves.Clear();
        NextMove = 0;
        for (int from = 0; from < 10; from++)
        {
            PlayingCard top = General.Board[from];
            if (top == null || top.Value < 0)
                continue;

            for (int to = 0; to < 10; to++)
            {
                PlayingCard where = General.Board[to];
                if (to == from || where == null)
                    continue;

                PlayingCard run = where.Value > 0 ? top.FindMovable(where) : top.FindMovable();
                if (run != null && !(where.Value < 0 && run.before.Value < 0))
                    Moves.Add(new PlayingCard[] { run, where });
            }
        }

        if (General.ChosenGame > 0 && Moves.Count == 0 && !AddCards.AvailableCards())
            General.GameOver();
    }

    public static void Show()
    {
        Deselect();
        if (Moves.Count > 0)
        {
            Shown = Moves[NextMove];
            NextMove = (NextMove + 1) % Moves.Count;
            Shown[0].SelectWithLoopedAnimation(Shown[0]);
            Shown[1].SelectWithLoopedAnimation(Shown[1]);
        }
        else if (AddCards.AvailableCards())
        {
            AddCards.SelectForHint();
        }
        else
        {
            AudioMenager.NoHint();
        }
    }

    public static void Deselect()
    {
        if (Shown != null)
        {
            Shown[0].Deselect();
            Shown[1].Deselect();
            Shown = null;
        }
        // With no reserve row left the index would reach into the table.
        if (AddCards.AvailableCards())
            AddCards.DeselectForHint();
    }
}
