/// <summary>
/// This class is used for deselect chosen card when you click outside of cards.
/// It is needed if is a sign for chosen Card.
/// </summary>
using UnityEngine;

/// <summary>
/// Receives clicks on the board itself, which clear the chosen card and the hint mark.
/// </summary>
public class BoardMenager : MonoBehaviour
{
    void OnMouseDown()
    {
        // A zero time scale means a window is open or the game is paused, so clicks reaching the
        // board then are ignored.
        if (Time.timeScale > 0)
        {           
            General.ChosenCard_Deselect();
            Hint.Deselect();
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

}
