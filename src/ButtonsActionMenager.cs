/*
 * Holds the handlers that UI buttons call. Most handlers play the click sound first, then switch
 * windows through WindowsMenager and change game state through General, Statistics, TimeMenager
 * and Settings. A General.ChosenGame above zero marks a game in progress, and several handlers
 * read it to choose between resuming and starting over. The board handlers check Time.timeScale,
 * which WindowsMenager sets to 0 when it shows a window, so they do nothing behind an open window.
 */
using UnityEngine;

public class ButtonsActionMenager : MonoBehaviour {
    #region New Game related methods
    public void NewGame()
    {
        Debug.Log("New Game");
        AudioMenager.Buttons();
        General.Banner.Hide();
        // With a game in progress the player is asked to confirm first; otherwise the game
        // selection opens directly.
        if (General.ChosenGame > 0)
            { WindowsMenager.OpenAreYouSureNewGame(); }
        else
        { WindowsMenager.OpenSelectGameWindow(); }
    }
	public  void AreYouSureNewGameFromGameOverWindow()
    {
        AudioMenager.Buttons();
        WindowsMenager.OpenAreYouSureNewGameFromGameOver();
    }
	public  void RestartWindowFromPause()
    {
        AudioMenager.Buttons();
        WindowsMenager.OpenSureForRestartFromPause();
    }
    public  void GameOver()
    {
        AudioMenager.Buttons();
        WindowsMenager.OpenGameOverWindow();
    }
    public void SureForNewGame()
    {
        AudioMenager.Buttons();
        WindowsMenager.OpenSelectGameWindow();
    }
    #endregion
    #region Settings methods
    public void ChangeVolume()
    {
        Settings.ChangeVolume();
        Settings.VolumeButtonUpdateImage();
        AudioMenager.Buttons();
    }
    
    #endregion
    #region Start Menu related methods
    public void ContinueFromStartMenu()
    {
        // Without a game in progress this does nothing; OpenStartWindow also disables the button
        // when ChosenGame is below 1.
        if (General.ChosenGame >0)
        {
            Continue();
            Hint.Refresh();
        }
    }

	public  void Pause()
	{
		AudioMenager.Buttons ();
        General.Banner.Hide();
		WindowsMenager.OpenPauseWindow ();
	}
	public  void Continue()
	{
		AudioMenager.Buttons ();
		// Closing stores this window's name as the last window, and resuming sets timeScale to 1
		// so the timer and board input run again.
		WindowsMenager.CloseActiveWindow ();
		TimeMenager.ResumeTimer();
        General.Banner.Show();
        
        // The flag is cleared before the refresh, so a loaded board is repositioned only on the
        // first Continue after loading.
        if (General.GameWasLoaded)
        {
            Debug.Log("RefreshBoard");
            General.GameWasLoaded = false;
            RefreshCardsPositions.AllBoard();
        }

        if (PlayingCard.anomalies)
        {
            PlayingCard.Repairer();
        }
	}
	public  void ChoseColors(int Game)
	{		
		AudioMenager.Buttons ();
		WindowsMenager.CloseActiveWindow ();
        // The running game is ended in the statistics before General.InitGame starts the chosen
        // one.
        Statistics.BreakGame();
        General.InitGame(Game);
        General.Banner.Show();
	}
    public void ChoseBackground(int BackgroundNumber)
    {
        AudioMenager.Buttons();            
        
        // Numbers 1 to 5 pick a background; any other value, such as 0 or 6, falls to violet.
        switch (BackgroundNumber)
        {
            case 1: Settings.ChangeBackgroud_Biscuit(); break;
            case 2: Settings.ChangeBackgroud_Chocolate(); break;
            case 3: Settings.ChangeBackgroud_LightBlue(); break;
            case 4: Settings.ChangeBackgroud_LightPink(); break;
            case 5: Settings.ChangeBackgroud_Pink(); break;        
            default: Settings.ChangeBackgroud_Violet() ; break;

        }
    }
    public void ChoseBack(int BackNumber)
    {
        AudioMenager.Buttons();

        // Same scheme as backgrounds: 1 to 5 pick a back, and anything else gives blue dots.
        switch (BackNumber)
        {
            case 1: Settings.ChangeBack_Chocolate(); break;
            case 2: Settings.ChangeBack_Biscuit(); break;
            case 3: Settings.ChangeBack_Stripes(); break;
            case 4: Settings.ChangeBack_PinkCake(); break;
            case 5: Settings.ChangeBack_BlueCake(); break;
            default: Settings.ChangeBack_BlueDots(); break;

        }
    }
	public  void Abort()
	{
		AudioMenager.Buttons ();
		WindowsMenager.OpenLastWindow ();
	}

	public  void Menu()
	{
		AudioMenager.Buttons ();
		WindowsMenager.OpenStartWindow ();
        General.Banner.Hide();
	}
	public  void GiveUp()
	{
        // Setting -1 marks no game in progress, so the start window opened next disables Continue.
        General.ChosenGame = -1;
		AudioMenager.Buttons ();
        Statistics.BreakGame();
		WindowsMenager.OpenStartWindow ();
        General.Banner.Hide();
	}
	public  void Setting()
	{
		AudioMenager.Buttons ();
        WindowsMenager.OpenSettingsWindow();
	}
	public  void MenuInSettings()
	{
		AudioMenager.Buttons ();
        Settings.CloseWindow();
        WindowsMenager.OpenStartWindow();
    }
    #endregion
    #region Statistics related methods
    public void ResetStatistics()
    {
        AudioMenager.Buttons();
        WindowsMenager.PopUpResetStatistics();
    }
    public  void YesReset()
    {
        AudioMenager.Buttons();
        Statistics.ResetStatistics();
        // The start window behind the popup shows the statistics just reset.
        Statistics.All();
        WindowsMenager.CloseActivePopUp();
    }
    public  void NoReset()
    {
        AudioMenager.Buttons();
        WindowsMenager.CloseActivePopUp();
    }
    #endregion

    #region Game Board related methods
    public void HistoryBack()
	{
        if (Time.timeScale > 0)
        {
            Debug.Log("HistoryBack");
            History.Back();
        }
    }
	public  void HintShow()
	{
        if (Time.timeScale > 0)
        {
            Hint.Show();
        }
    }
	public  void Restart()
	{
		AudioMenager.Buttons ();
        Statistics.BreakGame();
        General.Restart();
        General.Banner.Show();		
	}
    #endregion

}
