/*
 * Keeps game records for one-, two- and four-suit play in three static instances stored in
 * statistics.xml. Load rebuilds the instances and fills each from the XML element named after its
 * type, writing a new file when the document cannot be read. NewGameStarted and Add each change
 * one instance and then save all three. Add updates wins, totals, streak and best values, and sets
 * the shared NewHighScore flags for the game just ended. All copies the values into UI texts under
 * scene objects named after each mode. Load or ResetStatistics must run before the other members,
 * since the static instances are null until then.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds game statistics for one, two and four suits.
/// </summary>
public class Statistics
{
    /// <summary>
    /// The mode name; it doubles as the XML element name and as the name of the UI GameObject
    /// showing this mode.
    /// </summary>
    private string type;
    public static Statistics OneSuit;
    public static Statistics TwoSuits;
    public static Statistics FourSuits; 

    /// <summary>
    /// Counters start at zero; a zero BestTime or FewestMoves means no record exists yet.
    /// </summary>
    private int GamesPlayed = 0;
    private int GamesWon = 0;
    private int HighScore = 0;
    private int AllScores = 0;
    private TimeSpan BestTime = new TimeSpan(0);
    private TimeSpan AllTime = new TimeSpan(0);
    private int FewestMoves = 0;
    private int AllMoves = 0;
    private int WinningStreak = 0;
    /// <summary>
    /// Length of the current run of wins; WinningStreak keeps the longest run seen.
    /// </summary>
    private int tmpStreak = 0;
    private bool LastGameWin = false;


    /// <summary>
    /// Shared by all modes; each flag holds the outcome of the latest Add.
    /// </summary>
    public static bool NewHighScorePoint = false;
    public static bool NewHighScoreTime = false;
    public static bool NewHighScoreMove = false;

    private static string StatisticsPath = Application.persistentDataPath + "/statistics.xml";   

    /// <summary>
    /// Private, so the only instances are the three static ones created by Load and
    /// ResetStatistics.
    /// </summary>
    private Statistics(string type)
    {
        this.type = type;
    }


    private static void Save()
    {
        // Rewrites statistics.xml with a Statistics root holding one element per mode.
        using (XmlWriter writer = XmlWriter.Create(StatisticsPath))
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("Statistics");

            SaveObject(writer, OneSuit);
            SaveObject(writer, TwoSuits);
            SaveObject(writer, FourSuits);

            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }

    private static void SaveObject(XmlWriter writer, Statistics StatObject)
    {
        // Values use ToString, TimeSpan as [d.]hh:mm:ss[.fffffff] and bools as True or False,
        // which are the formats the TryParse calls in LoadObject read back.
        writer.WriteStartElement(StatObject.type);

        writer.WriteElementString("GamesPlayed",	StatObject.GamesPlayed.ToString());
        writer.WriteElementString("GamesWon",		StatObject.GamesWon	.ToString());
        writer.WriteElementString("HighScore",		StatObject.HighScore.ToString());
        writer.WriteElementString("AllScores",		StatObject.AllScores.ToString());
        writer.WriteElementString("BestTime",		StatObject.BestTime.ToString());
        writer.WriteElementString("AllTime",		StatObject.AllTime	.ToString());
        writer.WriteElementString("FewestMoves",	StatObject.FewestMoves.ToString());
        writer.WriteElementString("AllMoves",		StatObject.AllMoves	.ToString());
        writer.WriteElementString("WinningStreak",	StatObject.WinningStreak.ToString());
        writer.WriteElementString("tmpStreak",		StatObject.tmpStreak.ToString());
        writer.WriteElementString("LastGameWin",	StatObject.LastGameWin.ToString());

        writer.WriteEndElement();

    }


    /// <summary>
    /// Loads the the XML file if it exists, and initializes all variables.
    /// </summary>
    public static void Load()
    {
        // Fresh zeroed instances come first, so a failed read leaves zeros rather than old values.
        OneSuit = new Statistics("OneSuit");
        TwoSuits = new Statistics("TwoSuits");
        FourSuits = new Statistics("FourSuits");


        try
        {
            XmlDocument XmlDoc = new XmlDocument();
            // A missing or unreadable file throws here; the catch then writes the zeroed
            // statistics as a new file.
            XmlDoc.Load(StatisticsPath);


            LoadObject(XmlDoc, OneSuit);
            LoadObject(XmlDoc, TwoSuits);
            LoadObject(XmlDoc, FourSuits);
        }
        catch (Exception)
        {
            Save();
            Debug.Log("CreateFile");
        }
    }

    public static void ResetStatistics()
    {
        OneSuit = new Statistics("OneSuit");
        TwoSuits = new Statistics("TwoSuits");
        FourSuits = new Statistics("FourSuits");
        // Saving the zeroed instances and reloading them leaves memory and the file in the same
        // empty state.
        Statistics.Save();
        Statistics.Load();
    }


    private static void LoadObject(XmlDocument oXmlDocument , Statistics StatObject)
    {
        try
        {
            // If the suit element or a child is missing, this throws NullReferenceException; the
            // rest of this suit stays zero and the other suits still load.
            XmlNode node = oXmlDocument.DocumentElement[StatObject.type];

            // A failed parse stores zero, or false for the bool, so bad text resets only that
            // value.
            Int32.TryParse(node["GamesPlayed"].InnerText, out StatObject.GamesPlayed);
            Int32.TryParse(node["GamesWon"].InnerText, out StatObject.GamesWon);
            Int32.TryParse(node["HighScore"].InnerText, out StatObject.HighScore);
            Int32.TryParse(node["AllScores"].InnerText, out StatObject.AllScores);
            TimeSpan.TryParse(node["BestTime"].InnerText, out StatObject.BestTime);
            TimeSpan.TryParse(node["AllTime"].InnerText, out StatObject.AllTime);
            Int32.TryParse(node["FewestMoves"].InnerText, out StatObject.FewestMoves);
            Int32.TryParse(node["AllMoves"].InnerText, out StatObject.AllMoves);
            Int32.TryParse(node["WinningStreak"].InnerText, out StatObject.WinningStreak);
            Int32.TryParse(node["tmpStreak"].InnerText, out StatObject.tmpStreak);
            Boolean.TryParse(node["LastGameWin"].InnerText, out StatObject.LastGameWin);
           
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    public static void All()
    {
        // Needs the three mode panels in the scene; each instance fills the panel named after its
        // type.
        OneSuit.ActualisationStartWindow();
        TwoSuits.ActualisationStartWindow();
        FourSuits.ActualisationStartWindow();
    }
    /// <summary>
    /// Aktualizuje hodnoty okna s rodicom Starposition.
    /// </summary>
    private void ActualisationStartWindow()
    {                    
        ActualisationSuit(type);
    }

    /// <summary>
    /// Actualizuje hodnoty pre okno 'which'
    /// </summary>
    /// <param name="which">typ: OneSuit,TwoSuits alebo FourSuits</param>
    private void ActualisationSuit(string which)
    {        
        GameObject Suit = GameObject.Find(which);
        // Passing true includes inactive children, so hidden panels are filled too.
        Transform[] all = Suit.transform.GetComponentsInChildren<Transform>(true);

        foreach (var child in all)
        {            
            switch (child.gameObject.name)
            {
                case "GamePlayedValue":
                    child.gameObject.GetComponent<Text>().text = GamesPlayed.ToString();
                    break;
                case "GamesWonValue":
                    child.gameObject.GetComponent<Text>().text = GamesWon.ToString();
                    break;
                case "HighScoreValue":
                    child.gameObject.GetComponent<Text>().text = HighScore.ToString();
                    break;
                case "BestTimeValue":
                    // Only hours, minutes and seconds are shown, so 1 h 5 min 9 s appears as
                    // 01:05:09 and whole days are not displayed.
                    child.gameObject.GetComponent<Text>().text = String.Format("{0:D2}:{1:D2}:{2:D2}", BestTime.Hours,BestTime.Minutes,BestTime.Seconds);
                    break;
                case "FewestMovesValue":
                    child.gameObject.GetComponent<Text>().text = FewestMoves.ToString();
                    break;
                case "WinningStreakValue":
                    child.gameObject.GetComponent<Text>().text = WinningStreak.ToString();
                    break;
                case "PercentWonValue":
                    child.gameObject.GetComponent<Text>().text = WinsInPercent() + "%";
                    break;

                default:
                    break;
            }            
        }        
    }

    /// <summary>
    /// Save if game was interrupted. 
    /// </summary>
    public static void BreakGame()
    {
        // ChosenGame holds the suit count 1, 2 or 4; any other value records nothing.
        switch (General.ChosenGame)
        {
            case 1:
                OneSuit.SaveBreakGame(TimeMenager.GetTimer(), MovesMenager.Value);
                break;
            case 2:
                TwoSuits.SaveBreakGame(TimeMenager.GetTimer(), MovesMenager.Value);
                break;
            case 4:
                FourSuits.SaveBreakGame(TimeMenager.GetTimer(), MovesMenager.Value);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds the unfinished game's time and moves to the totals without touching wins, streaks or
    /// records, and without saving.
    /// </summary>
    private void SaveBreakGame(TimeSpan Time, int Moves)
    {
        AllTime += Time;
        AllMoves += Moves;
    }

    public void NewGameStarted()
    {
        // The game is counted when it starts, so abandoned games still count as played, and the
        // count is saved at once.
        GamesPlayed++;
        if (General.ChosenGame > 0)
        {
            Streak(false);
        }
        Save();       
    }

    /// <summary>
    /// Saving statistic into class
    /// </summary>
    /// <param name="points">Points</param>
    /// <param name="moves">Moves</param>
    /// <param name="gameTime">Time</param>
    /// <param name="won">Won or loose</param>
    public void Add(int points, int moves, TimeSpan gameTime, bool won)
    {   
        // Add does not count the game as played; GamesPlayed grows only in NewGameStarted.
        if(won)
            GamesWon++;

        // Each of these four updates touches its own fields and flag, so their order does not
        // change the result.
        AddGameTime(gameTime, won);
        AddMoves(moves, won);
        Streak(won);
        AddPoints(points, won);
        Save();                
    }   

    /// <summary>
    /// Increment or reset streak of wonderful games
    /// </summary>
    /// <param name="won"></param>
    private void Streak(bool won)
    {
        // For a consecutive win with tmpStreak 3 and WinningStreak 3, another win makes both 4.
        if (won & LastGameWin)
        {
            tmpStreak++;
            if (tmpStreak > WinningStreak)
            {
                WinningStreak = tmpStreak;
            }
        }
        else if (won)
        {
            // The first win after a non-win, or on a fresh record, begins a run of one.
            LastGameWin = true;
            tmpStreak = 1;
            if (tmpStreak > WinningStreak)
            {
                WinningStreak = tmpStreak;
            }
        }
        else
        {
            // A non-win ends the current run but keeps WinningStreak.
            LastGameWin = false;
            tmpStreak = 0;
        }
    }


    /// <summary>
    /// Chceck if game time was highscore.
    /// </summary>
    /// <param name="gameTime"></param>
    /// <param name="won"></param>
    private void AddGameTime(TimeSpan gameTime, bool won)
    {
        // Time counts toward AllTime whether or not the game was won.
        AllTime += gameTime;
        // Only won games can set BestTime; a zero BestTime means no record yet.
        if (won & gameTime < BestTime) 
        {
            // With BestTime 00:05:00, a win in 00:04:10 records the new time.
            BestTime = gameTime;
            NewHighScoreTime = true;
        }
        else if(won & BestTime == TimeSpan.Zero)
        {
            BestTime = gameTime;
            NewHighScoreTime = true;
        }
        else
        {
            // Reset on every call, so the flag reflects only this game.
            NewHighScoreTime = false;
        }
    }

    private void AddPoints(int points, bool won)
    {
        // A lost game changes nothing here and leaves NewHighScorePoint as it was.
        if (won)
        {
            AllScores += points;
            // Points must be strictly greater; tying HighScore is not a new record.
            if (HighScore < points)
            {
                HighScore = points;
                NewHighScorePoint = true;
            }
            else
            {
                NewHighScorePoint = false;
            }

        }
    }

    private void AddMoves(int moves, bool won)
    {
        AllMoves += moves;
        // Moves from lost games count only toward AllMoves.
        if (won & FewestMoves > moves)
        {
            // With FewestMoves 120, a win in 95 moves stores 95.
            FewestMoves = moves;
            NewHighScoreMove = true;
        }
        else if(won & FewestMoves == 0)
        {
            FewestMoves = moves;
            NewHighScoreMove = true;
        }
        else
        {
            NewHighScoreMove = false;
        }
    }

    private int WinsInPercent()
    {
        float percent = 0;
        if (GamesWon > 0)
        {
            // Winning 3 of 8 played gives 37.5, truncated to 37; the division happens only once a
            // game has been won.
            percent = (float)GamesWon/GamesPlayed * 100;
        }
        
        return (int)percent;
    }

    

    /// <summary>
    /// Get first static object, who match number of colors.
    /// </summary>
    /// <param name="colors">How many colors was used in game.</param>
    /// <returns>Total played time.</returns>
    public static TimeSpan AllTimeForColors(int colors)
    {
        // Suit counts other than 1, 2 or 4 give zero.
        switch (colors)
        {
            case 1:
                return OneSuit.AllTime;                
            case 2:
                return TwoSuits.AllTime;              
            case 4:
                return FourSuits.AllTime;
            default:
                return new TimeSpan(0);
        }
    }
    /// <summary>
    /// Get first static object, who match number of colors.
    /// </summary>
    /// <param name="colors">How many colors was used in game.</param>
    /// <returns>Total games played.</returns>
    public static int GamesPlayedForColors(int colors)
    {
        switch (colors)
        {
            case 1:
                return OneSuit.GamesPlayed;
            case 2:
                return TwoSuits.GamesPlayed;
            case 4:
                return FourSuits.GamesPlayed;
            default:
                return 0;
        }
    }
   

}
