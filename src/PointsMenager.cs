/*
 * Keeps a static score that starts at 1000 and shows it on this object's Text as "N points";
 * counted moves subtract from it through AddValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsMenager : MonoBehaviour
{
    static int Points = 1000;
    static Text[] text;

    void Start()
    {
        text = GetComponents<Text>();
        text[0].text = Points.ToString() + " points";
    }
	public static int Value
    {
        get {return Points ;}
    }

    public static void AddValue(int Value)
       {
        Points += Value;
        RefreshDisplayedValue();         
    }

    private static void RefreshDisplayedValue()
    {
        // text is assigned only in Start, so this needs Start to have run first.
        text[0].text = Points.ToString() + " points";
    }

    public static void Reset()
       {
        Points = 1000;
        RefreshDisplayedValue();         
    }

    internal static void Load(int points)
    {
        Points = points;
    }
}
