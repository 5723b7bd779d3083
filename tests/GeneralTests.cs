/*
 * Plays whole games through the Play helper and checks the static game state that General,
 * Statistics, AddCards, MovesMenager, PointsMenager and PlayingCard expose. Each test starts a
 * game with Play.NewGame and often lays out columns with Play.Arrange. It then feeds Play.Do text
 * commands (clicks, drags, waits, quit) and checks the text Do returns, Play.Look's text view of
 * the screen, and the counters. The save tests quit, then call Play.Start(fresh: false), which
 * must find the saved game again.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Deal, restart, win, loss, save and load, and drag.</summary>
public class GeneralTests
{
    /// <summary>
    /// One-card columns, a nine or a ten, that fill the rest of the board in the Arrange calls.
    /// </summary>
    static readonly int[] Nines = { 9 }, Tens = { 10 };

    [Theory]
    [InlineData(1, new[] { 4 })]
    [InlineData(2, new[] { 3, 4 })]
    [InlineData(4, new[] { 1, 2, 3, 4 })]
    public void A_new_game_deals_54_cards_with_the_top_ones_face_up_and_50_in_the_reserve(int suits, int[] colors)
    {
        Play.NewGame(suits);

        Assert.Equal(suits, General.ChosenGame);
        Assert.Equal(1, Statistics.GamesPlayedForColors(suits));
        Assert.Equal(114, General.Cards.Count);
        Assert.Equal(colors, General.Cards.Where(card => card.Value > 0).Select(card => card.Color).Distinct().OrderBy(c => c));
        // Groups by Color * 100 + Value so each color and value pair counts apart; with 2 suits
        // each pair appears 8 / 2 = 4 times, giving 2 × 13 × 4 = 104 cards.
        Assert.All(General.Cards.Where(card => card.Value > 0).GroupBy(card => card.Color * 100 + card.Value), same => Assert.Equal(8 / colors.Length, same.Count()));
        // The 10 entries after the 104 cards all have negative values.
        Assert.All(General.Cards.Skip(104), node => Assert.True(node.Value < 0));

        // 4 × 6 + 6 × 5 = 54 cards dealt, and the next assertion leaves only the top card of each
        // column face up.
        Assert.Equal(new[] { 6, 6, 6, 6, 5, 5, 5, 5, 5, 5 }, Enumerable.Range(0, 10).Select(c => Play.Column(c).Count));
        Assert.All(Enumerable.Range(0, 10), c => Assert.Equal(Play.Column(c).Count - 1, Play.Column(c).Count(card => !card.Visible)));
        // The dealt cards must be exactly the first 54 of General.Cards, and the next 50 the
        // hidden reserve.
        Assert.Equal(General.Cards.Take(54).OrderBy(card => card.ID), Enumerable.Range(0, 10).SelectMany(Play.Column).OrderBy(card => card.ID));
        Assert.All(General.Cards.Skip(54).Take(50), card => Assert.True(card.IsAdditionalCard && !card.Visible));
        Assert.Contains("sound: dealingcards", Play.Do("click Pause", "click NewGame", "click Yes", "click OneSuit"));
    }

    [Fact]
    public void Restart_deals_the_same_cards_in_the_same_places()
    {
        Play.NewGame(2);
        string[] dealt = Enumerable.Range(0, 10).Select(Play.Ids).ToArray();
        string[] order = General.Cards.Select(card => card.ID).ToArray();
        // Card 60 lies in the reserve part of the list, so clicking it changes the columns.
        Play.Do("click " + General.Cards[60].ID, "wait 2");
        Assert.NotEqual(dealt, Enumerable.Range(0, 10).Select(Play.Ids));

        // Answering No keeps the pause menu, where GiveUp is still shown.
        Play.Do("click Pause", "click Restart", "click No");
        Assert.Contains("button GiveUp", Play.Look());
        Play.Do("click Restart", "click Yes", "wait 6");

        Assert.Equal(dealt, Enumerable.Range(0, 10).Select(Play.Ids));
        Assert.Equal(order, General.Cards.Select(card => card.ID));
        // The reserve counter is back at 4, the value it returns to in the save test after the
        // reserve deal is undone.
        Assert.True(AddCards.AvailableCards());
        Assert.Equal(4, AddCards.AdditionalCardsCounter());
        Assert.Equal(0, MovesMenager.Value);
        Assert.Equal(1000, PointsMenager.Value);
        // Restarting does not count as another game played.
        Assert.Equal(1, Statistics.GamesPlayedForColors(2));
        Assert.Equal(1, UnityEngine.Time.timeScale);
    }

    [Fact]
    public void The_eighth_suit_gathered_wins_and_records_the_game()
    {
        Play.NewGame(1);
        // Column 0 runs from king down to two and column 1 ends in an ace; GatherCounter 7 makes
        // the next gathered suit the eighth.
        Play.Arrange(0, new[] { 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 5, 1 }, Nines, Nines, Nines, Nines, Tens, Tens, Tens, Tens);
        PlayingCard.GatherCounter = 7;

        // Moves the ace onto column 0's two, completing the king-to-ace run.
        string win = Play.Do("click " + Play.Top(1).ID, "click " + Play.Top(0).ID, "wait 3");

        Assert.Contains("sound: kingtoaceonplace", win);
        Assert.Contains("sound: winfanfare", win);
        Assert.Contains("banner: hidden", win);
        Assert.Equal(-1, General.ChosenGame);
        string look = Play.Look();
        // The winning move is counted and costs its point: 1000 + 100 - 1.
        Assert.Contains("text ScoreValue: \"1099\" (0.157, 0.353, 0.859, 1.000)", look);
        Assert.Contains("text MovesValue: \"1\"", look);
        Assert.Contains("highscorecup at", look);
        Assert.DoesNotContain("tint (1.000, 1.000, 1.000, 1.000) off", look.Split('\n').First(line => line.StartsWith("highscorecup")));

        Play.Do("click Menu");
        look = Play.Look();
        Assert.Contains("text GamesWonValue: \"1\"", look);
        Assert.Contains("text HighScoreValue: \"1099\"", look);
        Assert.Contains("text WinningStreakValue: \"1\"", look);
        // After the win no game is running, so Continue is disabled.
        Assert.Contains("button Continue (disabled)", look);
    }

    [Fact]
    public void A_board_with_no_move_and_no_reserve_row_is_a_lost_game()
    {
        Play.NewGame(1);
        // A negative value stands for a face-down card: in the drag test below, such a card shows
        // face up once the cards above it move.
        Play.Arrange(0, new[] { -3, 7 }, new[] { 8 }, new[] { 5 }, new[] { 5 }, new[] { 5 }, new[] { 5 }, new[] { 5 }, new[] { 5 }, new[] { 5 }, new[] { 5 });

        // After the seven goes onto the eight, the board is expected to offer no move, so Hint
        // plays the nohint sound.
        string lost = Play.Do("click " + Play.Top(0).ID, "click " + Play.Top(1).ID, "click Hint", "wait 3");

        Assert.Contains("sound: game-over", lost);
        Assert.Contains("sound: nohint", lost);
        Assert.Equal(-1, General.ChosenGame);
        Assert.Contains("button NewGame", Play.Look());
        Play.Do("click NewGame");
        Assert.Contains("button Yes", Play.Look());
        Play.Do("click No", "click Menu");
        string menu = Play.Look();
        Assert.Contains("text GamesWonValue: \"0\"", menu);
        // A lost game sets no fewest-moves or best-time record.
        Assert.Equal(3, menu.Split("text FewestMovesValue: \"0\"").Length - 1);
        Assert.Equal(3, menu.Split("text BestTimeValue: \"00:00:00\"").Length - 1);
    }

    [Fact]
    public void Quit_saves_the_game_and_the_next_start_resumes_it()
    {
        Play.NewGame(4);
        Play.Do("click " + General.Cards[60].ID, "wait 2");
        string[] board = Enumerable.Range(0, 10).Select(Play.Ids).ToArray();
        string[] order = General.Cards.Select(card => card.ID).ToArray();
        Play.Do("quit");

        Play.Start(fresh: false);
        // The newline right after Continue rules out the "(disabled)" suffix.
        Assert.Contains("button Continue\n", Play.Look());
        Play.Do("click Continue", "wait 2");

        Assert.Equal(4, General.ChosenGame);
        Assert.Equal(board, Enumerable.Range(0, 10).Select(Play.Ids));
        Assert.Equal(order, General.Cards.Select(card => card.ID));
        // The reserve deal saved before quitting has lowered the counter from 4 to 3.
        Assert.Equal(3, AddCards.AdditionalCardsCounter());
        Play.Do("click Undo", "wait 2");
        // Undo still works after loading, so the undo history was saved too.
        Assert.Equal(4, AddCards.AdditionalCardsCounter());
        Assert.Equal(1, MovesMenager.Value);

        // With no game running the saved game is removed.
        Play.Do("click Pause", "click GiveUp", "quit");
        Play.Start(fresh: false);
        Assert.Contains("button Continue (disabled)", Play.Look());
    }

    [Fact]
    public void A_broken_column_link_in_a_saved_game_is_repaired_on_Continue()
    {
        Play.NewGame(1);
        PlayingCard broken = Play.Column(3)[2];
        string below = Play.Column(3)[1].ID;
        Play.Do("quit");
        string path = Path.Combine(Play.Data, "game.xml");
        // Rewrites the save so the card's before element names the card itself instead of the card
        // under it.
        File.WriteAllText(path, File.ReadAllText(path).Replace(
            "<Card ID=\"" + broken.ID + "\"><before>" + below + "</before>",
            "<Card ID=\"" + broken.ID + "\"><before>" + broken.ID + "</before>"));

        Play.Start(fresh: false);
        Play.Do("click Continue");

        // Continue must have repaired the link without leaving the anomalies flag set.
        Assert.False(PlayingCard.anomalies);
        Assert.Equal(below, General.Cards.Find(card => card.ID == broken.ID).before.ID);
    }

    [Fact]
    public void A_run_dragged_onto_a_fitting_column_moves_there_and_a_drop_elsewhere_puts_it_back()
    {
        Play.NewGame(1);
        Play.Arrange(0, new[] { -2, 6, 5 }, new[] { 7 }, new[] { 4 }, Nines, Nines, Nines, Nines, Nines, Nines, Nines);
        PlayingCard six = Play.Column(0)[1];

        // This offset drops the run on no fitting column, so it returns to its place and no move
        // is counted.
        Play.Do("drag " + six.ID + " 0 -2", "wait 1");
        Assert.Same(six, Play.Column(0)[1]);
        Assert.Equal(0, MovesMenager.Value);
        // Vector3 == allows a gap of up to 1e-5, so the card's stored position and its object's
        // position need only match that closely.
        Assert.True(six.CardPosition == UnityEngine.GameObject.Find(six.ID).transform.position);

        // This offset lands the six and five on column 1's seven, which turns up the face-down two
        // beneath them and clears the chosen card.
        Play.Do("drag " + six.ID + " -3.4 0", "wait 1");
        Assert.Equal(new[] { 7, 6, 5 }, Play.Column(1).Select(card => card.Value));
        Assert.True(Play.Column(0)[0].Visible);
        Assert.Null(General.ChosenCard);
        Assert.Equal(1, MovesMenager.Value);
    }
}
