/*
 * Opens and closes the game's menu windows and pop-ups, tracking the current one of each in static
 * fields. Each Open method destroys the current window, builds a prefab from Resources at a hidden
 * depth and calls ShowWindow. ShowWindow waits for board animations to end, then moves the window
 * to its visible depth and pauses the timer. Closing a window records its prefab name so
 * OpenLastWindow can rebuild it. The static methods use the instance stored in Awake, so one
 * component must be awake first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class WindowsMenager : MonoBehaviour
{           

    static GameObject _ActiveWindow;
    static GameObject _ActivePopUp;
    static WindowsMenager instance;
    /// <summary>
    /// Counts the 0.1 second waits in the current showing cycle; it is set back to 0 when a window
    /// is shown.
    /// </summary>
    static int NumberOfPerforms ;    
    static string LastWindowName;

    /// <summary>
    /// Windows are created at z -20 and moved to -4 when shown; pop-ups go straight to -7.
    /// </summary>
    static Vector3 HidenPosition = new Vector3(0, 0, -20);
    static Vector3 VisiblePosition = new Vector3(0, 0, -4);
    static Vector3 VisiblePopUpPosition = new Vector3(0, 0, -7);

    static Color colorForNewHighScore = new Color(0.15686f, 0.352941f, 0.85882f);

    #region OnLoad methods
    void Awake()
    {
        instance = this;
        NumberOfPerforms = 0;        
    }    
    #endregion
    #region Animate and Change Active Window
    public static void ShowWindow()
    {       
        instance.StartCoroutine("PerformCoroutine");
        
    }

    /// <summary>
    /// While the game runs and iTween still has animations, it waits 0.1 s and starts itself again,
    /// up to 28 times, about 2.8 s. After that, or once animations end or time is paused, any
    /// remaining tweens are stopped and the active window is moved into view.
    /// </summary>
    IEnumerator PerformCoroutine()
    {
        int Count = iTween.Count();

        if ((Time.timeScale > 0) & (Count > 0) & (NumberOfPerforms < 28))
        {
            NumberOfPerforms += 1;
            yield return new WaitForSeconds(0.1f);
            ShowWindow();
        }
        else if (_ActiveWindow != null)
        {
            NumberOfPerforms = 0;
            if (Count > 0) { iTween.Stop(); }
            _ActiveWindow.transform.position = VisiblePosition;
            TimeMenager.PauseTimer();
        }
    }

    #endregion
    #region Methods for opening Windows
    public static void OpenStartWindow()
    {
        // Does nothing if the start window is already open; the name is matched in part because
        // instances carry "(Clone)" after the prefab name.
        if (_ActiveWindow == null || !_ActiveWindow.name.Contains("StartWindow"))
        {
            CloseActiveWindow();
            _ActiveWindow = Instantiate(Resources.Load("StartWindow", typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;
            
            // Runs after the window is created, since Button_Deactivate looks the button up by
            // name in the scene.
            if (General.ChosenGame < 1)
                         { Button_Deactivate("Continue"); }
            Statistics.All();
            ShowWindow();
        }

    }

    public static void OpenLastWindow()
    {
        // Read first because CloseActiveWindow overwrites LastWindowName with the window being
        // closed; with no earlier window nothing opens.
        string NameLastWindow = LastWindowName;
        CloseActiveWindow();

        if (NameLastWindow != null)
        {
            _ActiveWindow = Instantiate(Resources.Load(NameLastWindow, typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;
            ShowWindow();
        }
    }

    public static void OpenSelectGameWindow()
    {
        CloseActiveWindow();       
        _ActiveWindow = Instantiate(Resources.Load("SelectGame", typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;
        ShowWindow();
    }

    public static void OpenAreYouSureNewGame()
    {
        CloseActiveWindow();      
        _ActiveWindow = Instantiate(Resources.Load("AreYouSureNewGame", typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;        
        ShowWindow();
    }

    public static void OpenAreYouSureNewGameFromGameOver()
    {
        CloseActiveWindow();       
        _ActiveWindow = Instantiate(Resources.Load("AreYouSureNewGameFromGameOver", typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;
        ShowWindow();
    }

    public static void OpenSureForRestartFromPause()
    {
        CloseActiveWindow();                 
        _ActiveWindow = Instantiate(Resources.Load("SureForRestartFromPause", typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;
        ShowWindow();
    }

    public static void OpenSettingsWindow()
    {
        CloseActiveWindow();
        // Settings builds its own window, so _ActiveWindow is not set here.
        Settings.InitWindow();            
    }

    public static void OpenWinGameWindow()
    {
        CloseActiveWindow();        
        _ActiveWindow = Instantiate(Resources.Load("WinGame", typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;
        // Statistics are filled in while the window is still at the hidden depth, before it is
        // shown.
        UpdateStatistics(_ActiveWindow);           
        ShowWindow();
    }

    public static void OpenGameOverWindow()
    {
        CloseActiveWindow();          
        _ActiveWindow = Instantiate(Resources.Load("GameOver", typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;
        ShowWindow();
    }

    public static void OpenPauseWindow()
    {             
        CloseActiveWindow();             
        _ActiveWindow = Instantiate(Resources.Load("Pause", typeof(GameObject)), HidenPosition, Quaternion.identity) as GameObject;
        ShowWindow();
    }

    #endregion    
    #region PopUp Methods
    public static void PopUpResetStatistics()
    {        
        CloseActivePopUp();
        // A pop-up appears at its visible depth at once, without waiting for animations or pausing
        // the timer.
        _ActivePopUp = Instantiate(Resources.Load("AreYouSureRestartAllStatistics", typeof(GameObject)), VisiblePopUpPosition, Quaternion.identity) as GameObject;        
    }
    #endregion
    #region Methods for updating Windows Content   

    private static void UpdateStatistics(GameObject StatisticsObject)
    {                
        // Passing true includes inactive children, and the window's own transform is in the list
        // too; each element is matched by its exact name.
        Transform[] Elements = StatisticsObject.transform.GetComponentsInChildren<Transform>(true);

        foreach (Transform Element in Elements)
        {
            switch (Element.gameObject.name)
            {
                case "highscorecup":
                    if (Statistics.NewHighScoreMove || Statistics.NewHighScorePoint || Statistics.NewHighScoreTime)
                    {
                        Element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    break;

                case "ScoreValue":
                    {
                        Element.gameObject.GetComponent<Text>().text = PointsMenager.Value.ToString();
                        if 
                            (Statistics.NewHighScorePoint) 
                            {
                                ChangeTextColorForCurrentAndParent(Element,colorForNewHighScore);
                            }
                        break;
                    }
                case "TimeValue":
                    {
                        Element.gameObject.GetComponent<Text>().text = TimeMenager.GetGameTime();
                        if (Statistics.NewHighScoreTime)
                        {
                            ChangeTextColorForCurrentAndParent(Element, colorForNewHighScore);
                        }
                        break;
                    }
                case "MovesValue":
                    {
                        Element.gameObject.GetComponent<Text>().text = MovesMenager.Value.ToString();
                        if (Statistics.NewHighScoreMove) 
                            {
                                ChangeTextColorForCurrentAndParent(Element, colorForNewHighScore);
                            }
                        break;
                    }
            }
        }
    }

    static void ChangeTextColorForCurrentAndParent(Transform current, Color color)
    {
        current.gameObject.GetComponent<Text>().color = color;
        // The parent must carry a Text as well, so the label and its value change color together.
        current.parent.gameObject.GetComponent<Text>().color = color;
    }    

    static void Button_Deactivate(string name)
    {        
        if (_ActiveWindow != null)
        {
            // GameObject.Find searches the whole scene for an active object with this name, not
            // only the active window.
            GameObject ob = GameObject.Find(name);
            ob.GetComponent<Button>().interactable = false;
        }
    }
    #endregion
    #region Determines if the window is active window
    public static bool IsThisActiveWindow(string name)
    {
        if (_ActiveWindow != null && _ActiveWindow.name.Contains(name))
        { return true; }
        else return false;
    }

    #endregion
    #region Close Windows
    public static void CloseActiveWindow()
    {
        if (_ActiveWindow != null)
        {
            // Cutting at the first parenthesis keeps the prefab name: "GameOver(Clone)" becomes
            // "GameOver", which OpenLastWindow can load again.
            int index = _ActiveWindow.name.IndexOf("(");
            LastWindowName = _ActiveWindow.name.Remove(index);
            Destroy(_ActiveWindow);
            _ActiveWindow = null;
        }
    }

    public static void CloseActivePopUp()
    {
        Destroy(_ActivePopUp);
    }
    #endregion
}
