/*
 * Measures game time from Unity's scaled Time.time, so a timeScale of 0 freezes the clock and 1
 * restarts it. Update writes the result as hh:mm:ss to this object's Text.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TimeMenager : MonoBehaviour {     
        
    static TimeSpan BeforeGamesTime = TimeSpan.Zero ;
    static TimeSpan ContinuedGameTime = TimeSpan.Zero;
    Text[] TextTime;
    static TimeSpan GameTimer;

    #region OnLoad methods
    void Awake()
    {
        TextTime = GetComponents<Text>();        
        // The game starts frozen until something calls ResumeTimer.
        Time.timeScale = 0;
        PauseTimer();
    }
    #endregion
    #region Timer methods
    static void RefreshGameTimer()
    {
        // Carried-over time plus time since Reset: after a reset at Time.time 50 and a load of 10
        // seconds, a read at 80 gives 10 + 80 - 50 = 40 seconds, shown as 00:00:40.
        GameTimer = ContinuedGameTime +
            TimeSpan.FromSeconds(Time.time) -
            BeforeGamesTime;
        
    }
    public static TimeSpan GetTimer()
    {
        RefreshGameTimer();
        return GameTimer;
    }
    public static string GetGameTime()
    {
        RefreshGameTimer();
        return string.Format("{0:D2}:{1:D2}:{2:D2}",
                GameTimer.Hours, GameTimer.Minutes, GameTimer.Seconds);
    }
    public static void PauseTimer()
    {
        Time.timeScale = 0;
    }
    public static void ResumeTimer()
    {
        Time.timeScale = 1;
    }
    public static void Reset()
    {
        ContinuedGameTime = TimeSpan.Zero;
        BeforeGamesTime = TimeSpan.FromSeconds(Time.time);
        PauseTimer();
    }
    public static void ChangeContinuedGameTime(TimeSpan ContinuedGameTime)
    {
        TimeMenager.ContinuedGameTime = ContinuedGameTime;
    }
    internal static void Load(TimeSpan LoadedGameTime)
    {
        ContinuedGameTime = LoadedGameTime;
    }
    #endregion
    void Update()
    {
        TextTime[0].text = GetGameTime(); 
    }    
}
