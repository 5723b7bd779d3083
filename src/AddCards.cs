/*
 * Manages five face-down blocks of ten extra cards, held at General.Cards indices 54 to 103.
 * DealAdditionalCards stacks them off the board. A click on the stack deals the highest remaining
 * block onto the ten board columns and records it in History. Return_additionalCards takes back
 * the block dealt most recently. The static counter licz is shared by every method here and
 * decides which block each one touches.
 */
using System;
using UnityEngine;

public class AddCards : MonoBehaviour
{
    /// <summary>
    /// Index of the next block to deal, counting down from 4 to 0, with -1 meaning all five are
    /// dealt. Block b starts at index b*10+54, so 4 selects cards 94 to 103.
    /// </summary>
    private static int licz = 4;

    /// <summary>
    /// Overwrites the counter directly, so the value passed decides which block later deals, hints
    /// and returns use.
    /// </summary>
    public static void LoadAdditionalCardsCounter(int counter)
    {
        licz = counter;
    }
    public static int AdditionalCardsCounter()
    {
        return licz;
    }

    private void OnMouseDown()
    {
       // Clicks are ignored while the time scale is zero.
       if(Time.timeScale > 0) {
            // The clicked object is matched to its card by comparing the object's name with card
            // IDs.
            PlayingCard clicked = General.Cards.Find(x => x.ID.Equals(this.name));
            General.ChosenCard_Deselect();
            Hint.Deselect();
            if (clicked.IsAdditionalCard)
            {
                AudioMenager.Put();
                MoveAdditionalCards();
            }
        }
    }

    public static void SelectForHint()
    {
        if (General.Cards.Count > 0)
        {
            // Only the first card of the next block is highlighted, for example index 94 while
            // licz is 4.
            foreach (PlayingCard i in General.Cards.GetRange(licz * 10 + 54, 1))
            {
                i.SelectWithLoopedAnimation(i);
            }
        }
    }

    public static void DeselectForHint()
    {
        if (General.Cards.Count > 0)
        {
            foreach (PlayingCard i in General.Cards.GetRange(licz * 10 + 54, 1))
            {
                if (i.selected)
                {
                    i.Deselect();
                }
            }
        }
    }
    public static void ResetCounter()
    {
        licz = 4;
    }
    public static void DealAdditionalCards()
    {
        Vector3 Shift = new Vector3(0, 0, 0.01f);
        for (int j = 0; j < 5; j++)
        {
            // Block j sits 0.07 further along x and 0.28 lower in z than block j-1. Each card adds
            // 0.01 in z before it is placed, so a block's cards run from +0.01 to +0.1.
            Vector3 CardPosition = new Vector3(3.92F + j * 0.07F, 2.66F, 1.18f - j * 0.28F);
            foreach (PlayingCard i in General.Cards.GetRange(j * 10 + 54, 10))
            {
                i.IsAdditionalCard = true;
                i.Visible = false;
                i.Instantiate((CardPosition += Shift));
            }
        }
    }

    public static bool AvailableCards()
    {
        if (licz >= 0)
        {
            return true;
        }
        return false;
    }

    private void MoveAdditionalCards()
    {
        if (licz >= 0)
        {
           
            int i = 0;
            // Jeżeli jest wybrana jakaś karta to ją odznaczam
            if (General.ChosenCard != null)
                    {
                        General.ChosenCard.Deselect();
                        General.ChosenCard = null;
                    }
            // The delay stays on while the ten cards move. Below, it is switched off and
            // ValueForDelay is reset even when no block was left.
            PlayingCard.DelayON = true;

            foreach (PlayingCard t in General.Cards.GetRange(licz * 10 + 54, 10))
            {
                // Links are cleared first so each card lands alone on top of its column. Card k of
                // the block goes to Board[k].
                t.before = null;
                t.next = null;
                t.Visible = true;
                t.MoveWithoutHistory(General.Board[i]);
                t.IsAdditionalCard = false;
                t.GatherIfCompleateColor();
                new RefreshCardsPositions(t);
                i++;
            }
            // The moves above use MoveWithoutHistory, so this single call records the whole deal
            // as one step.
            History.AddAdditionalCardsToStep();
            // The next deal then takes the block ten indices lower, for example 84 to 93 after 94
            // to 103.
            licz--;
        }
        // Wyłączam opóźnenie przy rozdawaniu dodatkowych kart
        PlayingCard.DelayON = false;
        PlayingCard.ValueForDelay = 0;


    }
      
    public static void Return_additionalCards()
     {
        int i = 0;
        // Raised first so it points back at the block dealt last, which is the one being returned.
        licz++;
        Vector3 Shift = new Vector3(0, 0, 0.01f);
        // Gives the same base position that DealAdditionalCards gave block licz, so the returned
        // cards rejoin their old place in the stack.
        Vector3 CardPosition = new Vector3(3.92F + licz * 0.07F, 2.66F, 1.18f - licz * 0.28F);
        AudioMenager.Pick();

        foreach (PlayingCard t in General.Cards.GetRange(licz * 10 + 54, 10))
        {
            t.Visible = false;
            t.IsAdditionalCard = true;
            // The card that was under each returned card becomes the column's top again. A null
            // means the column was empty before the deal.
            General.Board[i] = t.before;

            if (t.before != null) {
                t.before.next = null;
            }
            t.before = null;
            t.CardPosition = (CardPosition += Shift);
            new RefreshCardsPositions(General.Board[i]);
            i++;
        }
     }

}
