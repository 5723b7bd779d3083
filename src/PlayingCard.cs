/*
 * Models a solitaire card as a node in a doubly linked column (before toward the column's
 * placeholder, next toward its top) and drives its Unity sprite with iTween. General.Board[column]
 * holds each column's top card and is rewritten whenever a card's TableColumn is assigned, so most
 * operations jump to that top and walk down. Select and FindMovable pick the same-Color descending
 * run, and TryMove checks the target and calls Move, which records history, relinks the run and
 * gathers a finished run from 13 down to 1. Static counters and the anomalies flag are shared by
 * all cards, and Repairer relinks every column from its placeholder.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Xml.Linq;
using System.Linq;

[System.Serializable]
public class PlayingCard : IComparable<PlayingCard>
{
    /// <summary>
    /// When true, CardPosition staggers successive moves by adding 0.01s to ValueForDelay on each
    /// call instead of resetting it to zero, so a group of cards animates one after another.
    /// </summary>
    public static bool DelayON = false;

    /// <summary>
    /// Column links: before points down toward the placeholder and next up toward the top, with a
    /// null next marking the top card. They are not serialized, so Save and Load persist them as
    /// card ids.
    /// </summary>
    [NonSerialized]
    internal PlayingCard
        before,
        next;
	
    /// <summary>
    /// Scene object currently showing this card; it is destroyed and re-created whenever the card
    /// is re-instantiated.
    /// </summary>
    [NonSerialized]
    protected GameObject ActiveObject;
	
    /// <summary>
    /// Resting position the card belongs at. The sprite can be elsewhere while dragged or
    /// animating, and the reset code snaps it back to this value.
    /// </summary>
    [NonSerialized]
    Vector3
        _position; 
	
    bool
        _SelectStatus;
	
    /// <summary>
    /// Values above zero are real cards and placeholders hold -10, so the many positive and
    /// negative checks elsewhere rely on that split.
    /// </summary>
    int
        _Value,
        _TableColumn = -1,
        _CardColor = -1;

    bool
        _visible,
        _shadow;
	
    /// <summary>
    /// Set by BottomCard when it finds a column's links broken; Repairer clears it after relinking
    /// all columns.
    /// </summary>
    [NonSerialized]
    public static bool anomalies = false;

    [NonSerialized]
    GameObject
        _ImageCard;
		
    /// <summary>
    /// Shared prefabs for the face-down back and the placeholder sprite. They must be set through
    /// ChangeBack and ChangeBottom before any card is instantiated, because the constructors and
    /// Instantiate dereference them.
    /// </summary>
    [NonSerialized]
    static GameObject
        _back,
        Bottom;
	
    /// <summary>
    /// Drag state for MoveSelected: false until the first drag call records the reference pointer
    /// position.
    /// </summary>
    bool
        MovedCards = false;
		
    [NonSerialized]
    Vector3
        MoveCardBeforePosition = new Vector3();

    /// <summary>
    /// iTween delay shared by all cards. Each dealt card adds 0.05s, so ten cards dealt in a row
    /// start 0.05s apart, and CardPosition resets it to zero when DelayON is false.
    /// </summary>
    [NonSerialized]
    public static float ValueForDelay = 0;
	
    /// <summary>
    /// The two speeds are iTween speed values rather than durations, and HintLoopTime is the time
    /// of one leg of the ping-pong hint pulse.
    /// </summary>
    private const float
        AnimationSpeed = 90f,
        AnimationSpeedForDealling = 150f,
        HintLoopTime = .5f;
    /// <summary>
    /// Every dealt card is spawned here and then flown to its slot in the column.
    /// </summary>
    static private Vector3
        StartPostitionForDeallingCards = new Vector3(4.2f, 2.66f, -1.7f);
    /// <summary>
    /// Z offset added to a sprite just before a move animation, taking it out of the resting cards'
    /// z layer while it travels.
    /// </summary>
    public static Vector3
        HighOnAnimationTime = new Vector3(0, 0, -5f);

    /// <summary>
    /// Id counter for real cards; CountersReset puts it back to zero.
    /// </summary>
    static private int
        num = 0;

    [NonSerialized]
    static System.Random
        ran = new System.Random();	

    /// <summary>
    /// Sort key for CompareTo. Real cards draw a random value from 0 to 200, so sorting by
    /// CompareTo gives a random order, while placeholders get their id plus 999 and sort after
    /// every real card.
    /// </summary>
    int 
        ShuffleID;

    /// <summary>
    /// Unique id that also names the GameObject and is the key Save and Load use to restore links.
    /// </summary>
    int CardNumberID;
    public string ID
    {
        get { return CardNumberID.ToString(); }
    }

    /// <summary>
    /// IsAdditionalCard makes TopCard return the card itself instead of its column's top, and
    /// Gather sets IsGather on cards moved to the finished pile.
    /// </summary>
    internal bool
        IsAdditionalCard = false,
        IsGather = false;

    /// <summary>
    /// Number of runs gathered so far. It offsets each new pile's position, and reaching 8 ends the
    /// game.
    /// </summary>
    public static int
        GatherCounter=0;
    #region constructors
        /// <summary>
        /// Builds a column's placeholder from the Bottom prefab. While num is below 104 the id is
        /// 104 plus the column (column 3 gives 107), which is what Repairer searches for; otherwise
        /// it takes the next counter value. Assigning TableColumn registers the placeholder in
        /// General.Board, which must happen before any card is dealt onto that column, because
        /// Instantiate(int) reads that entry.
        /// </summary>
        public PlayingCard(Vector3 DefaultPositon, int TableColumn)
    {
        ActiveObject = UnityEngine.Object.Instantiate(Bottom, DefaultPositon, Quaternion.identity) as GameObject;
        _position = DefaultPositon;
       
        if (num < 104)
        {
            CardNumberID = 104 + TableColumn;
        }
        else
        {
            CardNumberID = num++;
        }
        _SelectStatus = false;
        General.Cards.Add(this);
        ShuffleID = CardNumberID + 999;
        _Value = -10;
        ActiveObject.name = ID;
        this.TableColumn = TableColumn;
    }
    //g³ówne Karty Rozk³adane
    public PlayingCard(int CardColor, int Value, GameObject ImageCard)
    {
        // Real cards start face down with no scene object, so one of the Instantiate overloads has
        // to run before the card can be shown or moved.
        CardNumberID = num++;
        _visible = false;
        _CardColor = CardColor;
        _Value = Value;
        _ImageCard = ImageCard;
        _SelectStatus = false;
        General.Cards.Add(this);
        ShuffleID = ran.Next(201);
    }
    #endregion
    #region Shadow
    public bool shadow { get { return _shadow; } }
    internal void Shadow_ON()
    {   //lepiej u¿yæ tego zamiast zmieniæ Visible na false - mniej animacji. Sprawniej
        ChangeShadowIntensity(0.7f);
        _shadow = true;
    }
    internal void Shadow_OFF()
    {
        ChangeShadowIntensity(1f);
        _shadow = false;
    }
    internal void ChangeShadowIntensity(float Intensity)
    {
        ChangeShadowIntensity(this, Intensity);
    }
    /// <summary>
    /// Tints the first SpriteRenderer's material grey by setting RGB to Intensity with full alpha.
    /// Out-of-range values are clamped, so 1.5 acts as 1 (no tint) and -0.2 as 0 (black).
    /// ActiveObject must exist.
    /// </summary>
    internal static void ChangeShadowIntensity(PlayingCard ChosenCard, float Intensity)
    {
        if (Intensity < 0)
            Intensity = 0;
        if (Intensity > 1)
            Intensity = 1;
        ChosenCard.ActiveObject.GetComponents<SpriteRenderer>()[0].material.color = new Vector4(Intensity, Intensity, Intensity, 1f);
    }
    #endregion

    public bool selected
    {
        get{ return _SelectStatus;}
    }
    /// <summary>
    /// Writing through this property also rescales the sprite to chosenScale or normalScale.
    /// SelectWithLoopedAnimation writes _SelectStatus directly and so skips the rescale, which
    /// leaves its scale tween in control.
    /// </summary>
    bool SelectStatus
    {
        get { return _SelectStatus; }
        set
        {
            _SelectStatus = value;
            if (value)
            {
                ChangeScale(General.chosenScale);
            }
            else
            {
                ChangeScale(General.normalScale);
            }
        }
    }
    /// <summary>
    /// Only cards instantiated afterwards use the new back; face-down sprites that already exist
    /// keep the old one until they are re-instantiated.
    /// </summary>
    public static GameObject ChangeBack
    {
        set { _back = value; }
    }
    public static string CardBackName
    {
        get { return _back.name; }
    }
    public static GameObject ChangeBottom
    {
        set
        {
            Bottom = value;
        }
        
    }
    //sprawdza czy istnieje obiekt, jeœli tak to go niszczy i zarazem zmienia wyœwietlan¹ us³ugê
    #region Instantiate
    public void Instantiate(Vector3 Position)
    {
        // Creates the sprite at the deal start point, then sets the target position and places the
        // sprite there directly without animating. The shared delay still advances by 0.05s, which
        // keeps the stagger for any animated deal that follows.
        _position = StartPostitionForDeallingCards;
        Instantiate();
        _position = Position;
        ActiveObject.transform.position = _position;
        ValueForDelay += 0.05f;
    }
    /// <summary>
    /// Destroys any old scene object and rebuilds it from the face or back prefab at the stored
    /// position. Visible calls this on every change, so a card flips instantly rather than
    /// animating.
    /// </summary>
    public void Instantiate()
	{
        Debug.Log("Instantiate: " + ToString());

        if (ActiveObject != null)
            UnityEngine.Object.Destroy(ActiveObject);
		
        if (_visible)
            ActiveObject = UnityEngine.Object.Instantiate(_ImageCard, _position, Quaternion.identity) as GameObject;
        else
            ActiveObject = UnityEngine.Object.Instantiate(_back, _position, Quaternion.identity) as GameObject;

        ActiveObject.name = CardNumberID.ToString();
    }
    /// <summary>
    /// Links this card above before and places it one step higher: HideCardShift if either card is
    /// face down, and CardShift only when both are face up. Unlike Instantiate(int), it leaves
    /// TableColumn and General.Board untouched.
    /// </summary>
    public void Instantiate(PlayingCard before)
	{
		this.before = before;
        before.next = this;

        if (!_visible)
            _position = before._position + General.HideCardShift;
        else if (!before._visible)
            _position = before._position + General.HideCardShift;
        else
            _position = before._position + General.CardShift;
		
        if (ActiveObject != null)
            UnityEngine.Object.Destroy(ActiveObject);
		
        if (_visible)
            ActiveObject = UnityEngine.Object.Instantiate(_ImageCard, _position, Quaternion.identity) as GameObject;
        else
            ActiveObject = UnityEngine.Object.Instantiate(_back, _position, Quaternion.identity) as GameObject;
			
        ActiveObject.name = ID;
    }
    /// <summary>
    /// Deals this card onto a column. It links the card above the column's current top, computes
    /// its slot with the same shift rule as Instantiate(PlayingCard), spawns the sprite at the deal
    /// start point and flies it in after the shared delay. Assigning TableColumn makes this card
    /// the new top, so repeated calls build a column upward one card at a time. _shadow is recorded
    /// for face-down cards without applying any tint.
    /// </summary>
    public void Instantiate(int TableColumn)
    {                  
        PlayingCard Previous = General.Board[TableColumn];
        before = Previous;
        Previous.next = this;
        next = null;

        if (!_visible)
            _position = Previous._position + General.HideCardShift;
        else if (!Previous._visible)
            _position = Previous._position + General.HideCardShift;
        else
            _position = Previous._position + General.CardShift;
        if (ActiveObject != null)
        {
            UnityEngine.Object.Destroy(ActiveObject);
        }
        if (_visible)
        {
            ActiveObject = UnityEngine.Object.Instantiate(_ImageCard, StartPostitionForDeallingCards, Quaternion.identity) as GameObject;
            _shadow = false;
        }
        else
        {
            ActiveObject = UnityEngine.Object.Instantiate(_back, StartPostitionForDeallingCards, Quaternion.identity) as GameObject;
            _shadow = true;
        }
        ActiveObject.name = ID;
        this.TableColumn = TableColumn;

        // The lift is applied at the start point, and iTween then moves the card to _position,
        // which carries no lift.
        ActiveObject.transform.position += HighOnAnimationTime;
        iTween.MoveTo(ActiveObject, iTween.Hash(
            "delay", ValueForDelay,
            "position", _position,
            "easeType", iTween.EaseType.easeInOutQuad,
            "speed", AnimationSpeedForDealling));
		
        ValueForDelay += 0.05f;
    }

    #endregion
    
    /// <summary>
    /// A real change re-instantiates the sprite with the face or the back; assigning the current
    /// value does nothing.
    /// </summary>
    public bool Visible
    {
        get { return _visible; }
        set
        {
            if (_visible != value)
            {
                Debug.Log("Visible set to: " + value + " for: " + ToString());
                _visible = value;
                Instantiate();
            }
        }
    }

	#region Functions which works with mouse clicks
    /// <summary>
    /// Finds the column top the dragged sprite is over. Among the other columns' top cards within
    /// 0.9 units horizontally of the sprite, the one nearest in 2D distance wins. It returns null
    /// when no column is close enough and returns this card if anything throws.
    /// </summary>
    public PlayingCard BoundedCard()
    {
        PlayingCard
            last = null;
        try
        {
            float
                X = ActiveObject.transform.position.x;

            int 
                i = TableNumber();
			
            for (int x = 0; x < 10; x++)
            {
                if (x == i)
                    continue;
				
                var Current = General.Board[x];
				
                if (Math.Abs(Current.CardPosition.x - X) <= 0.9f)
                {
                    Debug.Log("BoundedCard: " + Current.ToString());
                    if (last == null)
                        last = Current;
                    else
				    {
                            float distance1 = Vector2.Distance(ActiveObject.transform.position, last._position),
                                  distance2 = Vector2.Distance(ActiveObject.transform.position, Current._position);

                        if (distance1 > distance2)
                            last = Current;
                    }
                }
            }
            return last;
        }
        catch (Exception exception)
        {
            Debug.LogError( exception.ToString());
            return this;
        }
    }
    /// <summary>
    /// Drags the selected run of this card's column. The first call only records the pointer. Each
    /// later call moves the column's top card by the pointer's change since the previous call (a
    /// pointer moving from x 1.0 to 1.3 shifts it 0.3 right) at z -8. Each selected face-up real
    /// card below is then set to the card above it minus CardShift, the inverse of the layout step.
    /// </summary>
    public void MoveSelected(Vector3 position)
    {
        try
        {
            var what = TopCard();
		
            if (!MovedCards)//czy by³a ju¿ wywo³ana
            {
                MoveCardBeforePosition = position;
                MovedCards = true;
            }
            else//wykonuje skok o dana d³ugosæ (d³ugoœæ drogi myszki podczas BeginDrag)
            {
                float
                    xPos = what.ActiveObject.transform.position.x - (MoveCardBeforePosition.x - position.x),
                    yPos = what.ActiveObject.transform.position.y - (MoveCardBeforePosition.y - position.y);

                MoveCardBeforePosition = position;
                what.ActiveObject.transform.position = new Vector3(xPos, yPos, -8f);

                what = what.before;
                while (what.Value > 0 &
                    what.SelectStatus &
                    what.Visible)
                {
                    what.ActiveObject.transform.position = what.next.ActiveObject.transform.position - General.CardShift;
                    what = what.before; //idz dalej odwiedzaj¹c stos
                }
            }
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
        }
    }
    /// <summary>
    /// Ends a drag: clears the drag flag and snaps the top card, and each selected real card below
    /// it, back to its stored position.
    /// </summary>
    public void MoveSelectedReset()
    {
        try
        {
            MovedCards = false;
            PlayingCard what = TopCard();
            what.ActiveObject.transform.position = what._position;

            what = what.before;
            while (what.Value > 0 & what.SelectStatus)
            {
                what.ActiveObject.transform.position = what._position;
                what = what.before;
            }
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
        }
    }

    #endregion

    #region Selecting and deselecting
    /// <summary>
    /// FindMovable walks down from this card to the lowest card of its same-Color run, and Select
    /// then marks that card and all cards above it.
    /// </summary>
    public void Select()
    {
        PlayingCard Bottom = FindMovable();
        if (Bottom != null)
        {
            AudioMenager.Pick();
            Select(Bottom);
		}
    }
	
    /// <summary>
    /// Selects only the part of the run that fits onto the target, as chosen by
    /// FindMovable(target). When nothing fits, Bottom is null and the loop in Select(PlayingCard)
    /// selects nothing.
    /// </summary>
    public void Select(PlayingCard SelectThisCard, PlayingCard WhereSelectedCardsWillMoved)
    {
        PlayingCard Bottom = SelectThisCard.FindMovable(WhereSelectedCardsWillMoved);
        Select(Bottom);
	}
	
    /// <summary>
    /// Marks selectedCard and every card above it through SelectStatus, so each one is rescaled
    /// too.
    /// </summary>
    public void Select(PlayingCard selectedCard)
    {
        Debug.Log("Select: " + selectedCard);
        try
        {
            while (selectedCard != null)
            {
                selectedCard.SelectStatus = true;
                selectedCard = selectedCard.next;
            }
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
        }
    }
    /// <summary>
    /// Hint animation: pulses each card from selectedCard upward with a ping-pong scale tween. A
    /// placeholder (Value 0 or below) has its renderer switched on so it shows while pulsing, and
    /// Deselect hides it again.
    /// </summary>
    public void SelectWithLoopedAnimation(PlayingCard selectedCard)
    {
        while (selectedCard != null)
        {
            if (selectedCard.Value <= 0)
            {
                selectedCard.ActiveObject.GetComponent<SpriteRenderer>().enabled = true; 
            }
			
            iTween.ScaleTo(selectedCard.ActiveObject, iTween.Hash(
                "scale", General.chosenScale,
                "looptype", iTween.LoopType.pingPong,
                "time", HintLoopTime));
			
            selectedCard._SelectStatus = true;
            selectedCard = selectedCard.next;
        }
    }

    /// <summary>
    /// Walks down from the column top while cards are selected, stopping each card's tweens,
    /// snapping it back to its position and restoring normal scale. Placeholder renderers are
    /// hidden again. The first unselected card ends the walk, so only a contiguous selected block
    /// at the top is cleared. The put sound plays on every call.
    /// </summary>
    public void Deselect()
    {
        PlayingCard selectedCard = TopCard();
        AudioMenager.Put();
		try
		{
            while (selectedCard != null)
	        {
	            if (selectedCard.SelectStatus)
	            {
	                if (selectedCard.Value <= 0)
	                {
                        selectedCard.ActiveObject.GetComponent<SpriteRenderer>().enabled = false; 
	                }
					iTween.Stop(selectedCard.ActiveObject);
	                selectedCard.ActiveObject.transform.position = selectedCard._position;
	                selectedCard.SelectStatus = false;
					selectedCard = selectedCard.before;
	            }
	            else
					break;
	        }
		}
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
        }
    }
    void ChangeScale(Vector3 NewScale)
    {
        if(ActiveObject != null)
            ActiveObject.transform.localScale = NewScale;
    }
    #endregion
    
    #region properties - value, color, position at table
    /// <summary>
    /// Setting stores the new resting position and animates the sprite there. With DelayON, each
    /// call adds 0.01s to the shared delay and only a top card is lifted. Otherwise the delay
    /// restarts at zero and every unshadowed card is lifted. A card without a scene object only has
    /// the value stored.
    /// </summary>
    public Vector3 CardPosition
    {
        set
        {
            _position = value;
			
            if (ActiveObject != null)
            {
                if (DelayON)
                {
                    ValueForDelay += 0.01f;
                    if (next == null)
                    {
                        ActiveObject.transform.position += HighOnAnimationTime;
                    }
                }
                else
                {
                    ValueForDelay = 0;

                    if (!shadow)
                        ActiveObject.transform.position += HighOnAnimationTime;
                }
                iTween.MoveTo(ActiveObject, iTween.Hash(
                    "delay", ValueForDelay,
                    "position", _position,
                    "easeType", iTween.EaseType.easeInOutQuad,
                    "speed", AnimationSpeed));
            }
        }
        get
        {
            return _position;
        }
    }

    public int Value
    {
        get { return _Value; }
    }
    public int Color
    {
        get { return _CardColor; }
    }
    /// <summary>
    /// Setting the column also writes this card into General.Board[column] as that column's top.
    /// Callers therefore assign it from bottom to top, so the last card assigned becomes the top.
    /// </summary>
    private int TableColumn
    {
        get
        {
            return _TableColumn;
        }
        set
        {
            _TableColumn = value;
            General.Board[value] = this;
        }
    }
    #endregion
    //Dwie dostêpne karty sprawdza czy można na siebie po³o¿yæ
    internal static bool CanPutWithColor(PlayingCard What, PlayingCard Where)
    {
        try
        {
            // True only when Where is face up, has the same Color and is exactly one higher. A 5
            // passes onto a same-Color face-up 6 but fails onto a 7, onto a face-down 6 or onto a
            // placeholder. A null on either side returns false.
            if (What == null || Where == null)
                return false;
            if (Where.Visible)
            {   
                if (What.Color == Where.Color)
                {
                    if (What.Value + 1 == Where.Value)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
            return false;
        }
    }

    /// <summary>
    /// Orders by ShuffleID; a null argument sorts before any card.
    /// </summary>
    public int CompareTo(PlayingCard comparePart)
    {
        if (comparePart == null)
            return 1;
        else
            return ShuffleID.CompareTo(comparePart.ShuffleID);
    }

    /// <summary>
    /// Column cards resolve to their column's current top through General.Board; an additional card
    /// stands alone and is its own top.
    /// </summary>
    internal PlayingCard TopCard()
    {
        if (!IsAdditionalCard)
            return General.Board[TableColumn];
        else
            return this;
    }
    
    #region checkers of AS

    /// <summary>
    /// Recursively rewrites the chain above card. Each next card gets its before link restored and
    /// its column reassigned, which moves the Board top upward. It is placed one CardShift above a
    /// real card, or at the same spot as a placeholder (id 104 and up). At the top,
    /// RefreshCardsPositions lays out the whole column. The recursion depth equals the column
    /// height.
    /// </summary>
    private static void RepaiPointerOfBefore(PlayingCard card)
    {
        if(card.next != null)
        {
            card.next.before = card;
            if (card.CardNumberID < 104)
            {
                card.next._position = card._position + General.CardShift;
            }
            else
            {
                card.next._position = card._position;
            }
            card.next.TableColumn = card.TableColumn;
            RepaiPointerOfBefore(card.next);
        }
        else
        {
            new RefreshCardsPositions(card);
        }
    }

    /// <summary>
    /// Rebuilds each column from its placeholder, found by the ids 104 to 113, and then clears
    /// anomalies. Only before links, columns and positions are rebuilt, so the placeholders' next
    /// chains must still be intact.
    /// </summary>
    public static void Repairer()
    {
        for (int ace = 104; ace < 114; ace++)
        {
            var a = General.Cards.Find(delegate(PlayingCard x)
                {
                    return x.ID.Equals(ace.ToString());
                });
            RepaiPointerOfBefore(a);
            Debug.Log("Repairer of:" + ace);
        }
        anomalies = false;
    }
    
    /// <summary>
    /// Walks before links down to the placeholder and returns the card just above it. Called on a
    /// placeholder it returns next, which is null for an empty column. A card whose before carries
    /// its own id, or any exception such as a null before, sets anomalies and returns this card.
    /// </summary>
    internal PlayingCard BottomCard()
    {
        try
        {
            if (Value < 0)
            { 
                return next;
            }
            else if(ID != before.ID)
            { 
                return before.BottomCard();
            }
            else
            {
                before = null;
                anomalies = true;
                Debug.LogError("ID == before.ID " + ToString());
                return this;
            }
        }
        catch (Exception exception)
        {
            
            Debug.LogError("ERROR: "+exception.ToString());
            anomalies = true;
            return this;
        }
    }
                                            
    /// <summary>
    /// Follows before links while each card can sit on the one below it and returns the lowest card
    /// of that run. For a 4 on a 5 of the same Color on a face-down 6, it returns the 5. A card
    /// with no valid card below returns itself.
    /// </summary>
    internal PlayingCard FindMovable()
    {
        if (CanPutWithColor(this, before))
        {
            return (before.FindMovable());
        }
        return this;
    }
    
    /// <summary>
    /// Finds the card in the run that can go onto OnWhere. For a placeholder target (an empty
    /// column) it takes the whole run; otherwise it walks down to the card one lower than OnWhere.
    /// For a same-Color run 3, 4 onto a 5, it skips the 3 and returns the 4. OnWhere's Color is not
    /// compared. It returns null if the run ends first or this is a placeholder.
    /// </summary>
    internal PlayingCard FindMovable(PlayingCard OnWhere)
    {
        if (this.Value > 0)
        {
            if (OnWhere.Value < 0)
            {
                return FindMovable();
            }
            else
            {
                if (this.Value + 1 == OnWhere.Value)
                {
                    return this;
                }
                else if (CanPutWithColor(this, before))
                {
                    return (before.FindMovable(OnWhere));
                }
                else 
                    return null;
            }
        }
        return null;
    }
    #endregion
    #region move & gather

    /// <summary>
    /// General.Board is pointed at before first because Deselect starts from the column top it
    /// reads there. After relinking, the destination's top is checked for a finished run to gather.
    /// </summary>
    internal void Move(PlayingCard where)
    {
        Debug.Log("Move: " + ToString() + " na: " + where.ToString());
        History.AddCardToStep(this, before);
        General.Board[TableColumn] = before;
        General.Board[TableColumn].Deselect();
        General.Board[where.TableColumn].Deselect();
        MoveWithoutHistory(where);
        where.TopCard().GatherIfCompleateColor();
    }
    /// <summary>
    /// Detaches this card from the card below it, links it above where and takes where's column.
    /// The recursion into next repeats this for every card above, so Board ends up pointing at the
    /// run's old top. Positions are not touched, so callers refresh the layout afterwards.
    /// </summary>
    internal void MoveWithoutHistory(PlayingCard where)
    {
        try
        {
            if (before != null)
                before.next = null;
            
            before = where;
            where.next = this;
			
            TableColumn = where.TableColumn;
            if (next != null)
                next.MoveWithoutHistory(this);
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
        }
    }
    /// <summary>
    /// Snaps each card from what downward back to its stored position, continuing while the card
    /// two below is not a placeholder (_Value -10).
    /// </summary>
    private void ResetPosition(PlayingCard what)
    {
        for (var card = what; card.before.before._Value > -10; card = card.before)
        {
            Debug.LogError("ResetPosition: " + card.ToString());
            card.ActiveObject.transform.position = card._position;
        }
    }
    /// <summary>
    /// Clears only this card's own scene object and links; neighbours that still point here are not
    /// changed.
    /// </summary>
    public void Destroy()
    {
        UnityEngine.Object.Destroy(ActiveObject);
        ActiveObject = null;
        next = null;
        before = null;
        Debug.Log("Destroy: " + ToString());
    }
    /// <summary>
    /// Moves the run of 13 starting at this card to the finished pile. The x offset grows 0.07 per
    /// earlier pile but is capped after three, while z steps 0.28 per pile and 0.01 per card. For
    /// the first pile, this card lands at (5.4, 2.66, 1.05) and the thirteenth at z 1.17. The card
    /// left below loses its next link, a face-down real card there is turned up, and the eighth
    /// gather wins the game.
    /// </summary>
    private void Gather()
    {
        Debug.Log("Gather");
        AudioMenager.Gather();
        Deselect();
        // The self-assignment runs the TableColumn setter, which writes before into General.Board
        // as the column's new top.
        before.TableColumn = before.TableColumn;
        before.next = null;
        PointsMenager.AddValue(100);
        PlayingCard wsk = this;
        int gatherCounterStatic = GatherCounter;

        if (gatherCounterStatic > 3)
        {
            gatherCounterStatic = 3;
        }
        try
        {
            for (int j = 13; j > 0; j--)
            {
                if (wsk != null)
                {
                    wsk.CardPosition = new Vector3(5.4f + gatherCounterStatic * 0.07f,
                                                   2.66f,
                                                   1.18f - GatherCounter * 0.28f - j * 0.01f);
                    wsk.IsGather = true;
                    wsk.Shadow_ON();
                    wsk = wsk.next;
                }
            }
            if (!before.Visible && before.Value > 0)
            {
                Debug.Log("Zmiana na VISIBLE");
                before.Visible = true;
            }

            GatherCounter++;
            if (GatherCounter == 8)
            {
                General.WinGame();
            }
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
        }
    }
    /// <summary>
    /// Turns each card from Card upward face up and clears IsGather. It then relinks the run onto
    /// the current top of the column stored on Card, which Gather leaves unchanged, and decrements
    /// GatherCounter. Positions are not updated here.
    /// </summary>
    public static void UnGather(PlayingCard Card)
    {
        try
        {
            PlayingCard wsk = Card;
            for (; wsk != null; wsk = wsk.next)
            {
                wsk.Visible = true;
                wsk.IsGather = false;
            }
            Card.MoveWithoutHistory(General.Board[Card.TableNumber()]);
            GatherCounter--;
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
        }
    }
    /// <summary>
    /// Restarts the id counter and the gather count from zero.
    /// </summary>
    public static void CountersReset()
    {
        GatherCounter = 0;
        num = 0;
    }
    /// <summary>
    /// Acts only when called on a 1. FindMovable walks down the same-Color run, and if that run
    /// reaches 13 the whole run is gathered and hints are refreshed. A 1 whose run stops at, say, a
    /// 9 leaves everything as it is.
    /// </summary>
    public void GatherIfCompleateColor()
    {
        if (this.Value == 1)
        {
            var pp = this.FindMovable();
            if (pp.Value == 13)
            {
                pp.Gather();
                Hint.Refresh();
            }
        }
    }

    #endregion
    /// <summary>
    /// Tries to move the movable part of this card's column onto where's column and reports whether
    /// anything moved. The target is first replaced by its column top, and a placeholder that still
    /// has cards above it blocks the move. Against a real card, FindMovable(where) picks the
    /// matching card; onto an empty column, the whole run goes.
    /// </summary>
    public bool TryMove(PlayingCard where)
    {
        Debug.Log("TryMove: " + ToString() + " in "+ where.ToString());
        bool MoveCardsWithNoAS = false;
        where = where.TopCard();
        PlayingCard selectedCard = TopCard();

        if (where.Value < 0 && where.next != null)
        {
            selectedCard = null;//where is covered
        }
        if (selectedCard != null)
        {
            if (where.Value > 0)
                selectedCard = selectedCard.FindMovable(where);
            else
				selectedCard = selectedCard.FindMovable();
			
	        if (selectedCard != null)
	        {
	            PlayingCard bt = selectedCard.before;
                MovesMenager.add = 1;
	            selectedCard.Move(where);
	            MoveCardsWithNoAS = true;
	            // The card now exposed in the source column is turned up if it is a face-down real
	            // card.
	            if (!bt.Visible && bt.Value > 0)
	            {
					Debug.Log("Zmiana na VISIBLE");
	                bt.Visible = true;
	            }
                // The layout is refreshed for both columns, since the destination grew and the
                // source shrank; each refresh starts from its column's top.
                new RefreshCardsPositions(where);
                new RefreshCardsPositions(bt);
	            Hint.Refresh();
	        }
	    }
        return MoveCardsWithNoAS;
    }
	
    public int TableNumber()
    {
        return TableColumn;
    }

    /// <summary>
    /// Produces a label such as "23: Dama Kier Tab: 4" for Color 3, value 12 in column 4. Unknown
    /// colors print as Inny and other values as plain numbers, so a placeholder prints -10 Inny.
    /// </summary>
    public override string ToString()
    {
        String
            color, sign;
            
        switch (_CardColor)
        {
            case 1:
                color = "Trefl";
                break;
            case 2:
                color = "Karo";
                break;
            case 3:
                color = "Kier";
                break;
            case 4:
                color = "Pik";
                break;
            default:
                color = "Inny";
                break;
        }
        switch (_Value)
        {
            case 1:
                sign = "AS";
                break;
            case 11:
                sign = "Walet";
                break;
            case 12:
                sign = "Dama";
                break;
            case 13:
                sign = "Król";
                break;
            default:
                sign = _Value.ToString();
                break;
        }
        
        return ID + ": " + sign + " " + color + " Tab: " + this.TableColumn;

    }
    
    #region Save & Load funtions

    /// <summary>
    /// Writes one Card element keyed by the ID attribute. Links are stored as the neighbours' ids
    /// or the text null, and _position is written with G4, so coordinates keep four significant
    /// digits. Load reads these same element names.
    /// </summary>
    public void Save(XmlWriter writer)
    {
        try
        {
            writer.WriteStartElement("Card");
            writer.WriteAttributeString("ID", CardNumberID.ToString());
			
            if (before != null)
                writer.WriteElementString("before", before.CardNumberID.ToString());
            else
                writer.WriteElementString("before", "null");
				
            if (next != null)
                writer.WriteElementString("next", next.CardNumberID.ToString());
            else
                writer.WriteElementString("next", "null");
            
            writer.WriteElementString("ShuffleID", ShuffleID.ToString());
            writer.WriteElementString("_position", _position.ToString("G4"));
            writer.WriteElementString("_TableColumn", _TableColumn.ToString());
            writer.WriteElementString("_Value", _Value.ToString());
            writer.WriteElementString("_CardColor", _CardColor.ToString());
            writer.WriteElementString("_shadow", _shadow.ToString()); 
            writer.WriteElementString("_visible", _visible.ToString());
            writer.WriteElementString("IsAdditionalCard", IsAdditionalCard.ToString());
            writer.WriteElementString("IsGather", IsGather.ToString());
            writer.WriteEndElement();
        }
        catch (Exception exception)
        {
            Debug.LogError( exception.ToString());
        }
    }
    
    /// <summary>
    /// Restores this card from the Card element with the matching ID. Links are resolved by
    /// searching General.Cards, so every card must already exist there before any Load runs. A
    /// stored null matches no id and leaves the link null. A field that fails to parse becomes 0 or
    /// false, because TryParse writes its default on failure. Only real cards (Value above zero)
    /// get a scene object rebuilt.
    /// </summary>
    internal void Load(XElement Cards)
    {
        try
        {
            XElement Card =
                (from e in Cards.Elements("Card")
                 where (string)e.Attribute("ID") == ID
                 select e).FirstOrDefault();
            next = General.Cards.Find(delegate(PlayingCard x)
            {
                return x.ID.Equals(Card.Element("next").Value);
            });

            before = General.Cards.Find(delegate(PlayingCard x)
            {
                return x.ID.Equals(Card.Element("before").Value);
            });
			
            _position = General.getVector3(Card.Element("_position").Value);
            Int32.TryParse(Card.Element("ShuffleID").Value, out ShuffleID);
            Int32.TryParse(Card.Element("_TableColumn").Value, out _TableColumn);
            Int32.TryParse(Card.Element("_CardColor").Value, out _CardColor);
            Int32.TryParse(Card.Element("_Value").Value, out _Value);
            Boolean.TryParse(Card.Element("IsAdditionalCard").Value, out IsAdditionalCard);
            Boolean.TryParse(Card.Element("_shadow").Value, out _shadow);
            Boolean.TryParse(Card.Element("_visible").Value, out _visible);
            Boolean.TryParse(Card.Element("IsAdditionalCard").Value, out IsAdditionalCard);
            Boolean.TryParse(Card.Element("IsGather").Value, out IsGather);
			
            if (Value > 0)
                Instantiate();
            
        }
        catch (XmlException exception)
        {
            Debug.LogError("XML ERROR: " + exception.ToString());
        }
        catch (Exception exception)
        {
            Debug.LogError( "ERROR: "+exception.ToString());
        }
    }

    #endregion
}
