using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// Undo: every move and every dealt reserve row is one StepPartHistory, taken back last first.
/// </summary>
public static class History
{
    static List<StepPartHistory> Steps = new List<StepPartHistory>();

    public static void AddCardToStep(PlayingCard card, PlayingCard from)
    {
        Steps.Add(new StepPartHistory(card, from));
    }

    public static void AddAdditionalCardsToStep()
    {
        Steps.Add(new StepPartHistory());
    }

    public static void Clear()
    {
        Steps.Clear();
    }

    /// <summary>
    /// Takes back the last step. An undo counts as a move.
    /// </summary>
    public static void Back()
    {
        if (Steps.Count == 0)
            return;

        General.ChosenCard_Deselect();
        Hint.Deselect();
        StepPartHistory step = Steps[Steps.Count - 1];
        Steps.RemoveAt(Steps.Count - 1);

        if (step.PickedCardsAreAdditional)
            AddCards.Return_additionalCards();
        else
            MoveBack(step);

        MovesMenager.add = 1;
        Hint.Refresh();
    }

    /// <summary>
    /// A suit gathered since comes back first, then the picked cards go back onto From, which
    /// turns face down again if it was so when the step was taken.
    /// </summary>
    static void MoveBack(StepPartHistory step)
    {
        PlayingCard picked = step.PickedCard;
        if (step.PickedCardsWasGather)
        {
            PlayingCard king = picked;
            while (king.Value != 13)
                king = king.before;
            PlayingCard.UnGather(king);
            PointsMenager.AddValue(-100);
        }

        PlayingCard left = picked.before;
        General.Board[picked.TableNumber()] = left;
        picked.MoveWithoutHistory(step.From);
        if (!step.Visible)
            step.From.Visible = false;

        new RefreshCardsPositions(step.From);
        new RefreshCardsPositions(left);
    }

    public static void Save(XmlWriter writer)
    {
        writer.WriteStartElement("History");
        foreach (StepPartHistory step in Steps)
            step.Save(writer);
        writer.WriteEndElement();
    }

    public static void Load(XElement history)
    {
        Steps.Clear();
        foreach (XElement step in history.Elements("StepPartHistory"))
            Steps.Add(StepPartHistory.Load(step));
    }
}
