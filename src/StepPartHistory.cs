/*
 * Records one part of a move: the card that was picked, the card it was taken from, and whether
 * that source card was visible at that moment. The parameterless constructor makes an entry with
 * no cards, flagged as additional. Save writes card IDs, or the text null when a card is absent,
 * and Load resolves the IDs back to cards in General.Cards.
 */
using System;
using System.Xml.Linq;
using System.Xml;


/// <summary>
/// Class saves picked cards, form which they were picked and if was picked card visible.
/// </summary>
public class StepPartHistory
{
    PlayingCard _PickedCard;
    PlayingCard _From;
    bool _visible;
    bool _PickedCardsAreAdditional;

    public StepPartHistory()
    {
        _PickedCardsAreAdditional = true;
    }

    /// <summary>
    /// From must be non-null, since its current Visible state is captured here.
    /// </summary>
    public StepPartHistory(PlayingCard PickedCard, PlayingCard From)
    {
        this._PickedCard = PickedCard;
        this._From = From;
        this._visible = _From.Visible;
        _PickedCardsAreAdditional = false;
    }

    public bool Visible
    {
        get { return _visible; }
    }

    public bool PickedCardsAreAdditional
    {
        get { return _PickedCardsAreAdditional; }
    }

    /// <summary>
    /// Reads the card's current IsGather, so it needs a picked card; additional entries have none.
    /// </summary>
    public bool PickedCardsWasGather
    {
        get { return _PickedCard.IsGather; }
    }

    /// <summary>
    /// Contains picked cards.
    /// </summary>
    public PlayingCard PickedCard
    {
        get { return _PickedCard; }
    }
    public PlayingCard From
    {
        get { return _From; }
    }


    public void Save(XmlWriter writer) 
    {
        writer.WriteStartElement("StepPartHistory");

        if (_PickedCard != null)
            writer.WriteElementString("_PickedCard", _PickedCard.ID);       
        else
            writer.WriteElementString("_PickedCard", "null");

        if (_From != null)
            writer.WriteElementString("_From", _From.ID);   
        else
            writer.WriteElementString("_From", "null");

        writer.WriteElementString("_visible", _visible.ToString());
        writer.WriteElementString("_PickedCardsAreAdditional", _PickedCardsAreAdditional.ToString());

        writer.WriteEndElement();
    }

    public static StepPartHistory Load(XElement StepElement)
    {
        StepPartHistory result = new StepPartHistory();
        // Cards are matched by ID against General.Cards, so that list must be filled before
        // loading; flags that fail to parse become false.
        result._PickedCard = General.Cards.Find(x => x.ID.Equals(StepElement.Element("_PickedCard").Value));
        result._From = General.Cards.Find(x => x.ID.Equals(StepElement.Element("_From").Value));
        Boolean.TryParse(StepElement.Element("_visible").Value, out result._visible);
        Boolean.TryParse(StepElement.Element("_PickedCardsAreAdditional").Value, out result._PickedCardsAreAdditional);

        return result;
    }
}
