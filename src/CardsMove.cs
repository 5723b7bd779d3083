using UnityEngine;


public class CardsMove : MonoBehaviour
{
    /// <summary>
    /// Set on every click while the game runs; nothing here clears it.
    /// </summary>
    internal static bool SomeCardIsDraging = false;

    private void OnMouseDown()
    {
        // Time.timeScale is 0 while paused, so clicks are ignored then.
        if (Time.timeScale > 0)
        {
            PlayingCard clicked = General.Cards.Find(x => x.ID.Equals(this.name));

            Hint.Deselect();
            SomeCardIsDraging = true;

            try
            {

                if (clicked != null)
                {
                    // Jeżeli nie ma żadnej kartu wybranej i klikam na kartę to zawsze zostaje ona wybrana
                    if (General.ChosenCard == null)
                    {

                            // Only visible cards that are not shadows and have a positive value
                            // can be selected.
                            if (clicked.Visible & !clicked.shadow & clicked.Value > 0)
                            {
                                General.ChosenCard = clicked;
                                General.ChosenCard.Select();
                            }
                     }
                    else
                    {
                        // Deselect first, because the selection is either cleared or replaced
                        // below.
                        General.ChosenCard.Deselect();


                        // Zwraca true jeżeli ruch został wykonany
                        // Jeżeli przesunięcie się nie udało, to zostaje wybrana nowa karta.
                        // W jeżeli udało się przesunic kartę lub klikniecie na tę samą kartę,
                        // lub została kliknięta karta z table poddna to po prostu odznaczane są
                        // obecne wybrana karta

                        if (General.ChosenCard.TryMove(clicked))
                        {
                            General.ChosenCard = null;
                        }
                        else
                        { 
                            // Clicking the same column, a shadow card or a card that could not be
                            // selected above just clears the selection instead of choosing a new one.
                            if (clicked.TableNumber() == General.ChosenCard.TableNumber() || clicked.shadow || !(clicked.Visible & clicked.Value > 0))
                            {
                                General.ChosenCard = null;
                            }
                            else
                            {
                                General.ChosenCard = clicked;
                                General.ChosenCard.Select();
                                Debug.Log("Wybrano " + General.ChosenCard.ToString());
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Cards.Find return null");
                }
            }
            catch (System.Exception exception)
            {
                // Any failure during a click is logged and swallowed, so the game keeps running.
                Debug.LogError(exception.ToString());
            }

        }
    }
}
