/*
 * Checks the start, pause, confirmation and settings windows, the statistics and settings kept in
 * the data folder, the time, move and point labels, the camera letterbox and debug logging. Each
 * test drives the game through Play's commands and checks what the game printed or what the look
 * dump shows. A fresh Start deletes the shared data folder, while Start(fresh: false) keeps it so
 * that saved settings can be checked at the next start.
 */
using System.Linq;
using Xunit;

/// <summary>The start, the windows and their buttons, the settings, the labels and the screen.</summary>
public class WindowsTests
{
    [Fact]
    public void Start_opens_the_start_window_with_statistics_and_Continue_disabled()
    {
        // A fresh start has no data folder, so both statistics read zero and there is no saved
        // game for Continue to resume.
        string start = Play.Start();

        Assert.Contains("banner: hidden", start);
        string look = Play.Look();
        Assert.Contains("button Continue (disabled)", look);
        Assert.Contains("text GamePlayedValue: \"0\"", look);
        Assert.Contains("text PercentWonValue: \"0%\"", look);
        // A disabled Continue does nothing.
        Play.Do("click Continue");
        Assert.Contains("button Continue (disabled)", Play.Look());
    }

    [Fact]
    public void Reset_statistics_asks_first_and_Yes_resets_them()
    {
        // Starting the game already counts it as played, before the player makes any move.
        Play.NewGame(1);
        Play.Do("click Pause", "click Menu");
        Assert.Contains("text GamePlayedValue: \"1\"", Play.Look());

        // Answering No leaves the statistic untouched.
        Play.Do("click ResetStatistics", "click No");
        Assert.Contains("text GamePlayedValue: \"1\"", Play.Look());
        Assert.Equal(1, Statistics.GamesPlayedForColors(1));

        // Yes clears the count and also closes the question, so no Yes button is left.
        Play.Do("click ResetStatistics", "click Yes");
        Assert.Equal(0, Statistics.GamesPlayedForColors(1));
        Assert.DoesNotContain("text GamePlayedValue: \"1\"", Play.Look());
        Assert.DoesNotContain("button Yes", Play.Look());
    }

    [Fact]
    public void New_game_while_one_runs_asks_first_and_Back_goes_to_the_window_before()
    {
        Play.NewGame(2);
        Play.Do("click Pause", "click NewGame");
        Assert.Contains("button Yes", Play.Look());
        Play.Do("click No");
        // No returns to the pause window, which is the window that has GiveUp.
        Assert.Contains("button GiveUp", Play.Look());

        Play.Do("click NewGame", "click Yes");
        Assert.Contains("button FourSuits", Play.Look());
        // Back from the suit choice returns to the confirmation, not to the pause window.
        Play.Do("click Back");
        Assert.Contains("button Yes", Play.Look());
        Play.Do("click Yes", "click FourSuits", "wait 6");
        Assert.Equal(4, General.ChosenGame);
        // Only the four-suit game was started after the fresh start in NewGame(2), so its count is
        // one.
        Assert.Equal(1, Statistics.GamesPlayedForColors(4));
    }

    [Fact]
    public void Pause_window_continues_goes_to_the_menu_and_gives_up()
    {
        Play.NewGame(1);
        string pause = Play.Do("click Pause");
        Assert.Contains("banner: hidden", pause);
        // Pausing stops the game clock by setting the time scale to zero, and Continue sets it
        // back to one.
        Assert.Equal(0, UnityEngine.Time.timeScale);

        string resume = Play.Do("click Continue");
        Assert.Contains("banner: shown", resume);
        Assert.Equal(1, UnityEngine.Time.timeScale);
        Assert.DoesNotContain("button GiveUp", Play.Look());

        Play.Do("click Pause", "click Menu");
        // Once a game is running, the start window's Continue is enabled and its look line ends
        // without "(disabled)".
        Assert.Contains("button Continue\n", Play.Look());
        Play.Do("click Continue");
        Assert.Equal(1, UnityEngine.Time.timeScale);

        Play.Do("click Pause", "click GiveUp");
        // Giving up leaves no chosen game, which disables Continue again.
        Assert.Equal(-1, General.ChosenGame);
        Assert.Contains("button Continue (disabled)", Play.Look());
        // With no game running a new game needs no confirmation.
        Play.Do("click NewGame");
        Assert.Contains("button OneSuit", Play.Look());
    }

    [Fact]
    public void Settings_chosen_in_the_settings_window_are_there_at_the_next_start()
    {
        Play.Start();
        Play.Do("click Settings");
        string look = Play.Look();
        // The chosen option shows as a disabled button, so the defaults are back 2, the biscuit
        // board and sound on.
        Assert.Contains("button Back2 (disabled)", look);
        Assert.Contains("button BoardBiscuit (disabled)", look);
        Assert.Contains("image VolumeButton: soundon", look);

        string chosen = Play.Do("click Back4", "click BoardViolet", "click VolumeButton", "look");
        Assert.Contains("button Back4 (disabled)", chosen);
        Assert.Contains("button Back2\n", chosen);
        Assert.Contains("BoardViolet(Clone) [BoardViolet]", chosen);
        Assert.Contains("image VolumeButton: soundoff", chosen);
        Play.Do("click Menu");

        // The data folder is kept, so the settings chosen above load again. With the sound off, no
        // sound lines are printed.
        Play.Start(fresh: false);
        Assert.Contains("BoardViolet(Clone)", Play.Look());
        string game = Play.Do("click NewGame", "click OneSuit", "wait 6", "look");
        Assert.DoesNotContain("sound:", game);
        Assert.Contains("[Back4]", game);
        Assert.DoesNotContain("[Back2]", game);
    }

    [Fact]
    public void A_new_card_back_shows_on_the_cards_of_the_running_game()
    {
        Play.NewGame(1);
        Play.Do("click Pause", "click Menu", "click Settings", "click Back1", "click Menu");
        string look = Play.Look();
        Assert.Contains("[Back1]", look);
        Assert.DoesNotContain("[Back2]", look);
    }

    [Fact]
    public void Labels_show_time_moves_and_points()
    {
        Play.NewGame(1);
        // A single move of the 6 onto the 7 is made, the same as in the undo tests.
        Play.Arrange(0, new[] { -3, 6 }, new[] { 7 }, new[] { 4 }, new[] { 9 }, new[] { 9 }, new[] { 9 }, new[] { 9 }, new[] { 9 }, new[] { 9 }, new[] { 9 });
        Play.Do("click " + Play.Top(0).ID, "click " + Play.Top(1).ID, "wait 2");
        string look = Play.Look();
        Assert.Contains("text Moves: \"1 moves\"", look);
        Assert.Contains("text Points: \"999 points\"", look);
        // The six, one and two seconds of waiting in NewGame, Arrange and this test add up to the
        // nine on the clock.
        Assert.Contains("text Time: \"00:00:09\"", look);
    }

    [Fact]
    public void The_camera_is_letterboxed_to_16_by_9_and_the_debug_label_shows_the_screen()
    {
        Play.Start(width: 1024, height: 768);
        string look = Play.Look();
        // A 1024 by 768 screen at 16:9 gives 1024 × 9 / 16 = 576 rows, which is 0.75 of the
        // height. That leaves 0.125 above and below.
        Assert.Contains("camera (x:0.000, y:0.125, width:1.000, height:0.750)", look);
        Assert.Contains("text ScreenSize: \"H:768 W:1024", look);

        Play.Start(width: 1920, height: 900);
        // A 900-pixel height at 16:9 is 1600 wide, which is 0.833 of 1920. That leaves 0.083 on
        // each side.
        Assert.Contains("camera (x:0.083, y:0.000, width:0.833, height:1.000)", Play.Look());
    }

    [Fact]
    public void Debug_logging_is_silent_until_isDebugBuild_is_set()
    {
        Play.Start();
        Assert.DoesNotContain("Instantiate:", Play.Do("click NewGame", "click OneSuit"));
        Debug.isDebugBuild = true;
        try
        {
            Assert.Contains("Instantiate:", Play.Do("click Pause", "click NewGame", "click Yes", "click OneSuit"));
        }
        finally
        {
            // The flag is static, so it is reset here to keep the tests that run after this one
            // silent.
            Debug.isDebugBuild = false;
        }
    }
}
