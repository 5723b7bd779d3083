/*
 * Counts moves as a static total, shows it on this object's Text as "N moves", and takes one point
 * for each counted move.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovesMenager : MonoBehaviour
{
    static int Moves;
    static Text[] text = null;

    void Start ()
    {
        text = GetComponents<Text>();
        text[0].text = Moves.ToString() + " moves";        
    }

    static void RefreshDisplayedValue()
    {
        if (text!=null)
        { text[0].text = Moves.ToString() + " moves"; }
    }

    public static int Value
    {
        get{ return Moves; }
    }		

    public static int add
    {
        get { return Moves; }
        // Assigning n adds n rather than setting it, and costs one point whatever n is: add = 1
        // from 4 gives 5 moves and one point less.
        set
        {
            Moves += value;
            RefreshDisplayedValue();
            PointsMenager.AddValue(-1);
        }
    }

    internal static void Load(int moves)
    {
        Moves = moves;
        RefreshDisplayedValue();
    }

    public static void Reset()
    {        
        Moves = 0;
        RefreshDisplayedValue();
    }
}
