using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Globalization;
using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// Heart of the game: keeps the cards and the board, deals a new game or the same one again,
/// ends it, saves it on quit and loads it at start, and drags the chosen cards with the mouse.
/// </summary>
public class General : MonoBehaviour
{
    /// <summary>
    /// Every card and the ten column base nodes. After a deal, indices 0 to 53 lie on the table,
    /// 54 to 103 in the reserve and the base nodes come last.
    /// </summary>
    public static List<PlayingCard> Cards = new List<PlayingCard>();

    /// <summary>
    /// Top card of each column, or its base node when the column is empty.
    /// </summary>
    public static PlayingCard[] Board = new PlayingCard[10];

    public static PlayingCard ChosenCard;

    /// <summary>
    /// Suit count of the running game: 1, 2 or 4. 0 before the first game, -1 once it was given up,
    /// won or lost.
    /// </summary>
    public static int ChosenGame = 0;

    public static bool GameWasLoaded = false;

    public static BannerView Banner;

    public static Vector3
        CardShift = new Vector3(0, -0.3f, -0.01f),
        HideCardShift = new Vector3(0, -0.1f, -0.01f),
        chosenScale = new Vector3(1.1f, 1.1f, 1),
        normalScale = new Vector3(1, 1, 1);

    static string GamePath = Application.persistentDataPath + "/game.xml";

    // Suit numbers as PlayingCard.ToString names them; the face prefabs are named suit + value.
    static string[] SuitNames = { "", "Trefl", "Karo", "Kier", "Pik" };

    const string BannerUnitId = "banner";

    #region Start & Update
    void Start()
    {
        ChosenGame = 0;
        ChosenCard = null;
        PlayingCard.ChangeBottom = Resources.Load("Bottom", typeof(GameObject)) as GameObject;
        Settings.Load();
        Statistics.Load();
        Banner = new BannerView(BannerUnitId, AdSize.Banner, AdPosition.Bottom);
        Banner.LoadAd(new AdRequest());
        Banner.Hide();

        if (File.Exists(GamePath))
        {
            try
            {
                LoadGame();
            }
            catch (Exception exception)
            {
                Debug.LogError(exception.ToString());
                ChosenGame = 0;
            }
        }
        WindowsMenager.OpenStartWindow();
    }

    /// <summary>
    /// Drag: while the button is held the chosen run follows the pointer. On release it goes back,
    /// and if it was dropped over another column it is moved there as a click on that column would.
    /// </summary>
    void Update()
    {
        if (CardsMove.SomeCardIsDraging)
        {
            if (Input.GetMouseButton(0))
            {
                if (ChosenCard != null)
                    ChosenCard.MoveSelected(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
            else
            {
                if (ChosenCard != null)
                {
                    PlayingCard where = ChosenCard.BoundedCard();
                    ChosenCard.MoveSelectedReset();
                    if (where != null)
                    {
                        ChosenCard.Deselect();
                        ChosenCard.TryMove(where);
                        ChosenCard = null;
                    }
                }
                CardsMove.SomeCardIsDraging = false;
            }
        }
    }

    void OnApplicationQuit()
    {
        if (ChosenGame > 0)
            SaveGame();
        else
            File.Delete(GamePath);
    }
    #endregion

    #region New game, restart, end of game
    public static void InitGame(int Game)
    {
        StatisticsFor(Game).NewGameStarted();
        ChosenGame = Game;
        CreateCards(Game);
        Cards.Sort();
        Deal();
    }

    /// <summary>
    /// Deals the same cards in the same order again, all of them face down and unlinked.
    /// </summary>
    public static void Restart()
    {
        WindowsMenager.CloseActiveWindow();
        ChosenCard_Deselect();
        Hint.Deselect();
        foreach (PlayingCard card in Cards)
        {
            card.next = null;
            if (card.Value < 0)
            {
                Board[card.TableNumber()] = card;
                continue;
            }
            card.Visible = false;
            card.before = null;
            card.IsGather = false;
            card.IsAdditionalCard = false;
        }
        PlayingCard.CountersReset();
        Deal();
    }

    /// <summary>
    /// Eight runs Ace to King of the suits of the game, then the ten base nodes. The order of
    /// creation gives each ID its suit and value, which LoadGame relies on.
    /// </summary>
    static void CreateCards(int Game)
    {
        Hint.Deselect();
        ChosenCard = null;
        foreach (PlayingCard card in Cards)
            card.Destroy();
        Cards.Clear();
        PlayingCard.CountersReset();

        for (int run = 0; run < 8; run++)
        {
            int color = Game == 1 ? 4 : Game == 2 ? 3 + run % 2 : 1 + run % 4;
            for (int value = 1; value <= 13; value++)
                new PlayingCard(color, value, Resources.Load(SuitNames[color] + value, typeof(GameObject)) as GameObject);
        }
        for (int column = 0; column < 10; column++)
            new PlayingCard(new Vector3(-4.5f + column, 1, 1), column);
    }

    /// <summary>
    /// Cards 0 to 53 go round the columns, the last ten face up; the rest go to the reserve.
    /// </summary>
    static void Deal()
    {
        PlayingCard.ValueForDelay = 0;
        for (int i = 0; i < 54; i++)
        {
            if (i >= 44)
                Cards[i].Visible = true;
            Cards[i].Instantiate(i % 10);
        }
        AudioMenager.Deal();
        AddCards.ResetCounter();
        AddCards.DealAdditionalCards();
        // Laying out the reserve advances the shared delay, which would hold back the first row dealt.
        PlayingCard.ValueForDelay = 0;

        MovesMenager.Reset();
        PointsMenager.Reset();
        TimeMenager.Reset();
        TimeMenager.ResumeTimer();
        History.Clear();
        Hint.Refresh();
    }

    public static void WinGame()
    {
        AudioMenager.WinGame();
        EndGame(true);
        WindowsMenager.OpenWinGameWindow();
    }

    public static void GameOver()
    {
        AudioMenager.GameOver();
        EndGame(false);
        WindowsMenager.OpenGameOverWindow();
    }

    static void EndGame(bool won)
    {
        StatisticsFor(ChosenGame).Add(PointsMenager.Value, MovesMenager.Value, TimeMenager.GetTimer(), won);
        ChosenGame = -1;
        Banner.Hide();
    }

    static Statistics StatisticsFor(int Game)
    {
        switch (Game)
        {
            case 1: return Statistics.OneSuit;
            case 2: return Statistics.TwoSuits;
            default: return Statistics.FourSuits;
        }
    }
    #endregion

    public static void ChosenCard_Deselect()
    {
        if (ChosenCard != null)
        {
            ChosenCard.Deselect();
            ChosenCard = null;
        }
    }

    /// <summary>
    /// Face-down cards re-create their sprite, so they show the card back chosen in the settings.
    /// </summary>
    public static void RefreshBackCardsGraphicsInDiesplayedCards()
    {
        foreach (PlayingCard card in Cards)
        {
            if (!card.Visible && card.Value > 0)
                card.Instantiate();
        }
    }

    /// <summary>
    /// Reads back a position written by Vector3.ToString, "(x, y, z)".
    /// </summary>
    public static Vector3 getVector3(string text)
    {
        string[] parts = text.Trim('(', ')').Split(',');
        return new Vector3(
            float.Parse(parts[0], CultureInfo.InvariantCulture),
            float.Parse(parts[1], CultureInfo.InvariantCulture),
            float.Parse(parts[2], CultureInfo.InvariantCulture));
    }

    #region Save & Load
    static void SaveGame()
    {
        using (XmlWriter writer = XmlWriter.Create(GamePath))
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("Game");
            writer.WriteElementString("ChosenGame", ChosenGame.ToString());
            writer.WriteElementString("Moves", MovesMenager.Value.ToString());
            writer.WriteElementString("Points", PointsMenager.Value.ToString());
            writer.WriteElementString("Time", TimeMenager.GetTimer().ToString());
            writer.WriteElementString("AdditionalCardsCounter", AddCards.AdditionalCardsCounter().ToString());
            writer.WriteElementString("GatherCounter", PlayingCard.GatherCounter.ToString());

            writer.WriteStartElement("Cards");
            foreach (PlayingCard card in Cards)
                card.Save(writer);
            writer.WriteEndElement();

            History.Save(writer);
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }

    /// <summary>
    /// Makes the cards of the saved game, loads them, and sorts them back into the deal's order by
    /// their loaded ShuffleIDs. The cards are placed when the game is continued.
    /// </summary>
    static void LoadGame()
    {
        XElement game = XElement.Load(GamePath);
        int Game = (int)game.Element("ChosenGame");
        CreateCards(Game);
        foreach (PlayingCard card in Cards)
            card.Load(game.Element("Cards"));
        Cards.Sort();

        foreach (PlayingCard card in Cards)
        {
            if (card.Value < 0)
            {
                PlayingCard top = card;
                while (top.next != null)
                    top = top.next;
                Board[card.TableNumber()] = top;
            }
        }
        AddCards.LoadAdditionalCardsCounter((int)game.Element("AdditionalCardsCounter"));
        PlayingCard.GatherCounter = (int)game.Element("GatherCounter");
        MovesMenager.Load((int)game.Element("Moves"));
        PointsMenager.Load((int)game.Element("Points"));
        TimeMenager.Load(TimeSpan.Parse(game.Element("Time").Value, CultureInfo.InvariantCulture));
        History.Load(game.Element("History"));

        ChosenGame = Game;
        GameWasLoaded = true;
    }
    #endregion
}
