/*
 * Persists and applies the player's card back, board background and sound setting. Load reads
 * settings.xml at startup and applies each stored value; on any failure it falls back to the
 * Biscuit board and back with sound on, and writes those to the file. InitWindow opens the
 * settings panel. The change methods swap resources and keep the chosen option's button disabled
 * while the panel exists. CloseWindow saves, closes the panel and refreshes displayed cards if a
 * back was applied. Load must run before InitWindow or Save, since both read the current
 * background object's name.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public static class Settings
{ 
    /// <summary>
    /// The settings panel instance; button and sprite updates run only while this is non-null.
    /// </summary>
    private static GameObject _SettingsWindowObject;
    private static GameObject _BackgroundObject;   // With table
    /// <summary>
    /// Sound on or off. It is false until Load reads it or falls back to true, and ChangeVolume
    /// flips it without saving until CloseWindow.
    /// </summary>
    private static bool Volume;

    private static string SettingsPath = Application.persistentDataPath + "/settings.xml";
    /// <summary>
    /// Set whenever a card back is applied, including during Load, and cleared only after
    /// CloseWindow refreshes the displayed cards.
    /// </summary>
    private static bool BackOfCardsWasChanged = false;


    /// <summary>
    /// Zobrazi na 3D vrstve stare nastavenia. Po stlaceni tlacidla OK sa pouziju.
    /// </summary>
    public static void InitWindow()
    {
        if (_SettingsWindowObject == null)
        {
            _SettingsWindowObject = UnityEngine.Object.Instantiate(Resources.Load("Settings", typeof(GameObject)), new Vector3(0, 0, -1), Quaternion.identity) as GameObject;
            // Option buttons share names with the resources they select, so the current card
            // back's button is disabled by that name.
            Button_Deactivate(PlayingCard.CardBackName);
            // Unity adds a "(Clone)" suffix to instantiated copies, so "BoardPink(Clone)" becomes
            // the resource and button name "BoardPink".
            Button_Deactivate(RemoveWord(_BackgroundObject.name, "(Clone)"));

            VolumeButtonInitState(Volume);
        }
      
    }

    /// <summary>
    /// Nacita a nastavi Pozadie herného plochy, rub kariet a stav volume z xml súboru .
    /// </summary>
    public static void Load()
    {
        try
        {            
            // A missing or malformed file throws here or while reading, and control goes to the
            // catch below.
            using (XmlReader reader = XmlReader.Create(SettingsPath)) 
            {                
                while (reader.Read())
                {
                    if (reader.IsStartElement()) 
                    {
                        switch (reader.Name)
                        {
                            case "CardBackName":
                                // Moves from the start tag to its text node, whose Value is the
                                // stored resource name.
                                if (reader.Read())
                                {
                                    ChangeBackTo(reader.Value);
                                }
                                break;
                            case "BackgroundName":
                                if (reader.Read())
                                {
                                    ChangeBackgroudTo(reader.Value);
                                }
                                break;
                            case "Volume":
                                if (reader.Read())
                                {
                                    // The text comes from bool.ToString, "True" or "False"; text
                                    // that cannot be parsed leaves Volume false.
                                    Boolean.TryParse(reader.Value, out Volume);
                                    if (Volume)
                                        AudioMenager.VolumeON();
                                    else
                                        AudioMenager.VolumeOFF();
                                }
                                break;
                            default:
                                break;
                        }  
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Falls back to the Biscuit board and card back with sound on, then writes these as a
            // new settings file.
            ChangeBackgroud_Biscuit();
            ChangeBack_Biscuit();
            Volume = true;
            Save();
            Debug.LogError(e.ToString());
        }
     
    }

    //odstrahuje slovo z retazca
    private static string RemoveWord(string From, string unwanted)
    {
        string result = From;
        // When unwanted occurs anywhere in From, that many characters are cut from the end, so
        // "Back3(Clone)" minus "(Clone)" gives "Back3"; otherwise From is returned as is.
        if (From.Contains(unwanted))
        {
            result = From.Remove(From.Length - unwanted.Length, unwanted.Length);
        }
        return result;
    }

    private static void Save()
    {
        string _CardBackName = PlayingCard.CardBackName;

        // Reads the live background instance, so a background must already exist from Load.
        string _BackgroundName = _BackgroundObject.name;
        _BackgroundName = RemoveWord(_BackgroundName, "(Clone)");
      
        // Overwrites settings.xml with one Settings root holding CardBackName, BackgroundName and
        // Volume, the element names Load looks for.
        using (XmlWriter writer = XmlWriter.Create(SettingsPath))
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("Settings");

            writer.WriteElementString("CardBackName", _CardBackName);
            writer.WriteElementString("BackgroundName", _BackgroundName);
            writer.WriteElementString("Volume", Volume.ToString());

            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }

    private static void ChangeBackTo(string name)
    {
        BackOfCardsWasChanged = true;
        // Only loads the prefab into PlayingCard.ChangeBack; cards already on screen are refreshed
        // later by CloseWindow.
        PlayingCard.ChangeBack = Resources.Load(name, typeof(GameObject)) as GameObject;
        // Re-enables all six back buttons, then disables the chosen one, so only the current back
        // stays unclickable.
        AllButtonsActivateForBack();
        Button_Deactivate(name);
    }

    public static void ChangeVolume()
    {
        if (Volume) //was on
        {
            Volume = false;
            AudioMenager.VolumeOFF();
        }
        else       //was off
        {           
            Volume = true;
            AudioMenager.VolumeON();
        }
    }

    /// <summary>
    /// Each back wrapper maps a menu option to its resource name; Biscuit, for example, is Back2.
    /// </summary>
    public static void ChangeBack_Biscuit()
    {
        ChangeBackTo("Back2");
    }

    public static void ChangeBack_Chocolate()
    {
        ChangeBackTo("Back1");
    }

    public static void ChangeBack_Stripes()
    {
        ChangeBackTo("Back3");
    }
    public static void ChangeBack_PinkCake()
    {
        ChangeBackTo("Back4");
    }
    public static void ChangeBack_BlueCake()
    {
        ChangeBackTo("Back5");
    }
    public static void ChangeBack_BlueDots()
    {
        ChangeBackTo("Back6");
    }
    

    private static void DestroyCurrentBackground()
    {
        if (_BackgroundObject != null)
            UnityEngine.Object.Destroy(_BackgroundObject);
    }

    private static void ChangeBackgroudTo(string name)
    {
        // The old board object is destroyed before the reference is replaced, so one background
        // instance is kept.
        DestroyCurrentBackground();

        //Instantiate new background
        _BackgroundObject = UnityEngine.Object.Instantiate(Resources.Load(name, typeof(GameObject)), new Vector3(0, 0, 10), Quaternion.identity) as GameObject;

        // Uses the same pattern as the card back buttons: enable all board buttons, then disable
        // the chosen one.
        AllButtonsActivateForBoard();
        Button_Deactivate(name);
    }

    /// <summary>
    /// Board wrappers pass the prefab name of each colour, matching the names that
    /// AllButtonsActivateForBoard enables.
    /// </summary>
    public static void ChangeBackgroud_Biscuit()
    {
        ChangeBackgroudTo("BoardBiscuit");
    }

    public static void ChangeBackgroud_Chocolate()
    {
        ChangeBackgroudTo("BoardChocolate");
    }    

    public static void ChangeBackgroud_LightBlue()
    {
        ChangeBackgroudTo("BoardLightBlue");
    }

    public static void ChangeBackgroud_LightPink()
    {
        ChangeBackgroudTo("BoardLightPink");
    }

    public static void ChangeBackgroud_Pink()
    {
        ChangeBackgroudTo("BoardPink");
    }

    public static void ChangeBackgroud_Violet()
    {
        ChangeBackgroudTo("BoardViolet");
    }


    /// <summary>
    /// Aktivuje vsetky tlacidla zobrazujuce zadnu stranu kariet.
    /// </summary>
    private static void AllButtonsActivateForBack()
    {
        Button_Activate("Back1");
        Button_Activate("Back2");
        Button_Activate("Back3");
        Button_Activate("Back4");
        Button_Activate("Back5");
        Button_Activate("Back6");
    }

    /// <summary>
    /// Aktivuje vsetky tlacidla zobrazujuce pozadie kariet.
    /// </summary>
    private static void AllButtonsActivateForBoard()
    {        
        Button_Activate("BoardViolet");
        Button_Activate("BoardPink");
        Button_Activate("BoardLightPink");
        Button_Activate("BoardLightBlue");
        Button_Activate("BoardChocolate");
        Button_Activate("BoardBiscuit");
    }


    private static void Button_Activate(string name)
    {
        if (_SettingsWindowObject != null)
        {
            // Looks the button up by GameObject name in the scene, so it needs the panel to be
            // open.
            GameObject gameobj = GameObject.Find(name);
            Button tlac = gameobj.GetComponent<Button>();
            tlac.interactable = true;
        }
    }

    public static void VolumeButtonUpdateImage()
    {
        VolumeButtonInitState(Volume);
    }

    /// <summary>
    /// Puts the soundon or soundoff sprite resource on the VolumeButton image; it does nothing
    /// while the panel is closed.
    /// </summary>
    private static void VolumeButtonInitState(bool State)
    {
        if (_SettingsWindowObject != null)
        {
            GameObject gameobj = GameObject.Find("VolumeButton");
            Sprite sprite;

            if (State)
            {
                sprite = Resources.Load<Sprite>("soundon");
            }
            else
            {
                sprite = Resources.Load<Sprite>("soundoff");
            }
            gameobj.GetComponent<Image>().sprite = sprite;
        }
    }   

    private static void Button_Deactivate(string name)
    {
        if (_SettingsWindowObject != null)
        {
            GameObject gameobj = GameObject.Find(name);
            Button tlac = gameobj.GetComponent<Button>();
            tlac.interactable = false;
        }
    }

    public static bool OpenedWindow()
    {
        if (_SettingsWindowObject == null)
        {
            return false;
        }
        return true;
    }

    // Ze hry to ulozi
    public static void CloseWindow()
    {
        // Settings are saved before the panel is destroyed. Cards on screen are refreshed only if
        // a back was applied since the last close.
        if (_SettingsWindowObject != null)
        {
            Save();
            UnityEngine.Object.Destroy(_SettingsWindowObject);
            if (BackOfCardsWasChanged)
            {
                General.RefreshBackCardsGraphicsInDiesplayedCards();
                BackOfCardsWasChanged = false;
            }
        }
    }

}
