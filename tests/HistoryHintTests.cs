/*
 * Checks that undo restores moved runs, face-down cards, a completed suit and a dealt reserve row,
 * and that the hint steps through the possible moves before it shows the reserve. Each test starts
 * a fresh game through Play. It lays out a one-suit board with Arrange and sends the same click
 * and wait commands a player would. It then reads the columns, the counters and the look dump.
 */
using System.Linq;
using Xunit;

/// <summary>Undo and hints.</summary>
public class HistoryHintTests
{
    static readonly int[] Nines = { 9 }, Tens = { 10 };

    [Fact]
    public void Undo_puts_back_a_move_and_turns_the_card_it_uncovered_down_again()
    {
        Play.NewGame(1);
        // Column 0 holds a face-down 3 under a 6 and a 5, column 1 a lone 7 and column 2 a lone 4,
        // with no reserve rows left.
        Play.Arrange(0, new[] { -3, 6, 5 }, new[] { 7 }, new[] { 4 }, Nines, Nines, Nines, Nines, Nines, Nines, Nines);
        string before = Play.Ids(0) + "|" + Play.Ids(1);
        PlayingCard six = Play.Column(0)[1];
        // No run of the first column fits on the 4, so nothing is selected.
        six.Select(Play.Top(0), Play.Top(2));
        Assert.DoesNotContain(General.Cards, card => card.selected);

        // Moving the 6 and 5 onto the 7 uncovers the 3, which turns face up, and leaves 7, 6, 5 in
        // column 1.
        Play.Do("click " + six.ID, "click " + Play.Top(1).ID, "wait 1");
        Assert.True(Play.Column(0)[0].Visible);
        Assert.Equal(3, Play.Column(1).Count);

        Play.Do("click Undo", "wait 1");
        Assert.Equal(before, Play.Ids(0) + "|" + Play.Ids(1));
        // The move and the undo each count as a move and each take a point, so there are two moves
        // and 998 points.
        Assert.Equal(2, MovesMenager.Value);
        Assert.Equal(998, PointsMenager.Value);
        // The card's stored position matches its scene object's, so undo also moves the object
        // back.
        Assert.True(six.CardPosition == UnityEngine.GameObject.Find(six.ID).transform.position);

        // With no step left undo does nothing.
        Play.Do("click Undo");
        Assert.Equal(before, Play.Ids(0) + "|" + Play.Ids(1));
        Assert.Equal(2, MovesMenager.Value);
    }

    [Fact]
    public void Undo_of_a_move_that_completed_a_suit_brings_the_suit_back()
    {
        Play.NewGame(1);
        // Column 0 runs from king down to two, and column 1 has an ace on a face-down 5. Putting
        // that ace on the two completes the suit.
        Play.Arrange(0, new[] { 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { -5, 1 }, Nines, Nines, Nines, Nines, Tens, Tens, Tens, Tens);
        string before = Play.Ids(0) + "|" + Play.Ids(1);

        Play.Do("click " + Play.Top(1).ID, "click " + Play.Top(0).ID, "wait 1");
        Assert.Equal(1, PlayingCard.GatherCounter);
        Assert.Empty(Play.Column(0));
        // A plain move leaves 999 points, as the labels test shows, and the completed suit adds a
        // hundred to that: 999 + 100 = 1099.
        Assert.Equal(1099, PointsMenager.Value);

        Play.Do("click Undo", "wait 1");
        Assert.Equal(before, Play.Ids(0) + "|" + Play.Ids(1));
        Assert.Equal(0, PlayingCard.GatherCounter);
        // Undo takes the hundred back and costs one more point: 1099 - 100 - 1 = 998.
        Assert.Equal(998, PointsMenager.Value);
        // The cards that return to the column lose their gathered and shadow flags.
        Assert.All(Play.Column(0), card => Assert.False(card.IsGather || card.shadow));
    }

    [Fact]
    public void Undo_takes_a_reserve_row_back()
    {
        Play.NewGame(2);
        string[] before = Enumerable.Range(0, 10).Select(Play.Ids).ToArray();

        // Arrange places the reserve from card 54 onward in rows of ten, so 94 = 54 + 4 × 10 is
        // the first card of the fifth row. Clicking it deals that row, one card onto each column.
        string deal = Play.Do("click " + General.Cards[94].ID, "wait 2");
        Assert.Contains("sound: cardput", deal);
        Assert.Equal(3, AddCards.AdditionalCardsCounter());
        Assert.All(Enumerable.Range(0, 10), c => Assert.Same(General.Cards[94 + c], Play.Top(c)));

        Play.Do("click Undo", "wait 2");
        Assert.Equal(before, Enumerable.Range(0, 10).Select(Play.Ids));
        // The reserve counter goes back from 3 to 4, and the ten cards are face-down reserve cards
        // again.
        Assert.Equal(4, AddCards.AdditionalCardsCounter());
        Assert.All(General.Cards.Skip(94).Take(10), card => Assert.True(card.IsAdditionalCard && !card.Visible));
        Assert.Equal(1, MovesMenager.Value);
    }

    [Fact]
    public void Hint_shows_the_possible_moves_one_after_another_then_the_reserve()
    {
        Play.NewGame(1);
        // The only moves here are 6 onto 7, 5 onto 6 and 5 into the empty column 3. One reserve
        // row is left.
        Play.Arrange(1, new[] { 6 }, new[] { 7 }, new[] { 9, 5 }, new int[0], new[] { 13 }, new[] { 13 }, new[] { 11 }, new[] { 11 }, new[] { 3 }, new[] { 3 });
        PlayingCard six = Play.Top(0), seven = Play.Top(1), five = Play.Top(2), empty = Play.Top(3);

        Play.Do("click Hint");
        Assert.True(six.selected && seven.selected && !five.selected);
        Play.Do("click Hint");
        Assert.True(five.selected && six.selected && !seven.selected);
        Play.Do("click Hint");
        // For the empty column the hint selects its base node, and the look line for that node
        // ends in " on".
        Assert.True(five.selected && empty.selected && !six.selected);
        Assert.EndsWith(" on", Play.Look().Split('\n').First(line => line.StartsWith(empty.ID + " [Bottom]")));
        // After the third move the hint wraps around to the first one and turns the empty column's
        // mark off.
        Play.Do("click Hint");
        Assert.True(six.selected && seven.selected && !five.selected && !empty.selected);
        Assert.EndsWith(" off", Play.Look().Split('\n').First(line => line.StartsWith(empty.ID + " [Bottom]")));
        // A click on the board ends the hint.
        Play.Do("click BoardBiscuit(Clone)");
        Assert.False(six.selected || seven.selected);

        // No card fits on another here, so the hint falls back to card 54, the first card of the
        // only reserve row, and repeats it on the next click.
        Play.Arrange(1, new[] { 13 }, new[] { 11 }, Nines, new[] { 7 }, new[] { 5 }, new[] { 3 }, new[] { 1 }, new[] { 13 }, new[] { 11 }, Nines);
        Play.Do("click Hint");
        Assert.True(General.Cards[54].selected);
        Play.Do("click Hint");
        Assert.True(General.Cards[54].selected);
        Play.Do("click " + General.Cards[54].ID, "wait 1");
        Assert.False(General.Cards[54].selected);
        Assert.False(AddCards.AvailableCards());
    }
}
