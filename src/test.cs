/*
 * A debug label that puts screen height, width and width-to-height ratio before a message, in the
 * first Text on this object. Awake caches the Text components, and earlier ChangeText calls do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class test : MonoBehaviour {

    static Text[] text;

    public test()
    {
    }


    public static void ChangeText(string daj)
    {
        if (text != null)
        {
            text[0].text = DisplaySize() + daj;
        }
    }    

    static string DisplaySize()
    {
        return ("H:" + Screen.height.ToString() + " W:" + Screen.width.ToString() + " proporion:" + ((float)Screen.width/Screen.height).ToString());
    }

    // Use this for initialization
    void Awake ()
    {
        text = GetComponents<Text>();
        ChangeText("");
    } 
}
