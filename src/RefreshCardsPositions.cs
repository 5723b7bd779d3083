/*
 * Lays out one column so it fits between fixed top and bottom y limits. The constructor counts the
 * column from the top down into the top same-Color run, the face-up cards below that break it, and
 * the face-down cards. When the weighted total exceeds 8 it shrinks each group's spacing, then
 * re-places each card from the bottom up relative to the card below through CardPosition, which
 * animates the move. Out-of-order cards are dimmed and the ordered run is undimmed along the way.
 */
using UnityEngine;
using System;

public class RefreshCardsPositions{
	
    public int
    	NumberOfCardsInRightOrder,
        NumberOfMessedUpCards,
        NumberOfCoveredCards;

    bool
        FoundLastCardInRightOrder= false;
        
    /// <summary>
    /// Default spacings are the normal shifts, and they stay in use when no rescale is needed.
    /// </summary>
    float DistanceOfMessedUpCards = General.CardShift.y,
          DistanceOfCaverdCards = General.HideCardShift.y,
          DistanceOfCardsInRightOrder = General.CardShift.y;
    public RefreshCardsPositions(PlayingCard CurrentCard)
    {
		CurrentCard = CurrentCard.TopCard();
		CheckNumberOfCards( CurrentCard );
        // Face-down cards count one eighth each with integer division. A 3-card run, 4
        // out-of-order cards and 16 face-down cards give 3+4+2 = 9, which triggers a rescale; with
        // 8 face-down cards the total is 8 and the defaults stay.
        if (NumberOfMessedUpCards + NumberOfCardsInRightOrder + NumberOfCoveredCards/8 > 8)
            FindNewDistance();
        ApplyNewDistanceInAll(CurrentCard);
    }
    /// <summary>
    /// The column has to fit between y 0.9 and -2.61, a span of 3.51 that FindNewDistance shares
    /// out.
    /// </summary>
    protected static float BottomCardPositionY = 0.9f; //pierwsza karta ko³o DECKA 
    protected static float MaxTopCardPositionY = -2.61f;

    public static void AllBoard()
    {
        //tworzyæ jeszcze raz
        foreach (var card in General.Board)
        {
            // A broken link throws here; the other columns are still laid out, and the caller
            // repairs the board once anomalies is set.
            try
            {
                new RefreshCardsPositions(card);
            }
            catch (Exception exception)
            {
                Debug.LogError(exception.ToString());
            }
        }
    }
    /// <summary>
    /// Walks before links from the top down to, and including, the lowest real card. For a 7 on an
    /// 8 of the same Color on a face-up 9 of another Color on two face-down cards, it counts run 2,
    /// out-of-order 1 and covered 2. An empty column leaves all three counts at zero.
    /// </summary>
    private void CheckNumberOfCards(PlayingCard StartCountingFromThisCard)
    {
        PlayingCard Previous = StartCountingFromThisCard;
        PlayingCard Bottom = Previous.BottomCard();
        if (Bottom != null)
        {
            for (; Previous != Bottom.before; Previous = Previous.before)
            {
                if (!FoundLastCardInRightOrder)
                {
                    NumberOfCardsInRightOrder++;
                    if (!PlayingCard.CanPutWithColor(Previous, Previous.before))
                    {
                        FoundLastCardInRightOrder = true;
                    }
                }
                else if (Previous.Visible)
                    NumberOfMessedUpCards++;
                else
                    NumberOfCoveredCards++;
            }
        }
    }
    /// <summary>
    /// Places the card at the card below plus NewDistance in y and the standard z step. It only
    /// assigns when the spot differs, because every CardPosition assignment starts an animation.
    /// </summary>
    private void ChangeDistance(PlayingCard CurrentCard, float NewDistance)
    {
        try
        {
            Vector3 
                Current = CurrentCard.before.CardPosition + new Vector3(0, NewDistance, General.CardShift.z);
            if (Current != CurrentCard.CardPosition)
                CurrentCard.CardPosition = Current;
        }   
        catch (Exception exception)
        {
            Debug.LogError("ERROR: " + exception.ToString());
        }
    }
    /// <summary>
    /// With more than 8 ordered cards, out-of-order cards share 0.8 but take at most 0.22 each,
    /// face-down cards take 0.05, and the run spreads over the rest. For 10 ordered, 2 out-of-order
    /// and 4 face-down cards: -0.4 is capped to -0.22, leaving 3.51-0.2-0.44 = 2.87, which over 9
    /// gaps is about -0.319.
    /// </summary>
    private void FindNewDistance()
    {
        if (NumberOfCardsInRightOrder > 8)
        {
            DistanceOfMessedUpCards = -0.8f/NumberOfMessedUpCards;
            if (DistanceOfMessedUpCards < -0.22f)
            {
                DistanceOfMessedUpCards = -0.22f;
            }
            DistanceOfCaverdCards = -0.05f; //UWAGA karty zakryte s¹ wiêksze! zmniejszona przestrzeñ POMI
            DistanceOfCardsInRightOrder = -(Math.Abs(MaxTopCardPositionY)
                                                + Math.Abs(BottomCardPositionY)
                                                - Math.Abs(DistanceOfCaverdCards * NumberOfCoveredCards)
                                                - Math.Abs(DistanceOfMessedUpCards * NumberOfMessedUpCards))
                                                / (NumberOfCardsInRightOrder-1);
        }
        else
        {
            // Otherwise the run keeps the normal CardShift and out-of-order cards share the rest
            // of the span. If that share comes out under twice the normal face-down shift,
            // face-down spacing is squeezed to 0.02 and the share is recomputed.
            if (NumberOfCardsInRightOrder + NumberOfMessedUpCards > 9)
            {
                DistanceOfCaverdCards = -0.05f;//UWAGA karty zakryte s¹ wiêksze! zmniejszona przestrzeñ POMI
            }
            else
                DistanceOfCaverdCards = General.HideCardShift.y;
            DistanceOfCardsInRightOrder = General.CardShift.y;//karty w prawid³owej kolejnoœci, nieodkryte podpada pod nieprawid³ow¹
            DistanceOfMessedUpCards = -(Math.Abs(MaxTopCardPositionY)
                                                + Math.Abs(BottomCardPositionY)
                                                - Math.Abs(DistanceOfCardsInRightOrder * (NumberOfCardsInRightOrder-1))
                                                - Math.Abs(DistanceOfCaverdCards * NumberOfCoveredCards))
                                                / NumberOfMessedUpCards;
            if(Math.Abs(General.HideCardShift.y) > Math.Abs(DistanceOfMessedUpCards / 2))
            {
                DistanceOfCaverdCards = -0.02f;
                DistanceOfMessedUpCards = -(Math.Abs(MaxTopCardPositionY)
                                                + Math.Abs(BottomCardPositionY)
                                                - Math.Abs(DistanceOfCardsInRightOrder * (NumberOfCardsInRightOrder - 1))
                                                - Math.Abs(DistanceOfCaverdCards * NumberOfCoveredCards))
                                                / NumberOfMessedUpCards;
            }
        }
    }
    
    private void ApplyNewDistanceInAll(PlayingCard CurrentCard)
    {
        PlayingCard 
            top = CurrentCard;
        
        if (NumberOfMessedUpCards + NumberOfCoveredCards + NumberOfCardsInRightOrder > 0)
        {
            // The lowest card is handled on its own, so the loops below place exactly the
            // remaining cards: first NumberOfCoveredCards of them, then NumberOfMessedUpCards,
            // then one fewer than the run count.
            CurrentCard = CurrentCard.BottomCard(); //od do³u karty wszystko zaczynamy
            if (CurrentCard.CardPosition.x != CurrentCard.before.CardPosition.x)
                CurrentCard.CardPosition = CurrentCard.before.CardPosition + General.HideCardShift;
            CurrentCard = CurrentCard.next;
            for (int i = 0; i < NumberOfCoveredCards; i++)
            {
                ChangeDistance(CurrentCard, DistanceOfCaverdCards);
                if (i == NumberOfCoveredCards - 1)
                    CurrentCard.Shadow_ON();//jeœli ostatnia do schowek z cieniem
                CurrentCard = CurrentCard.next;
            }
            // With no face-down cards, the lowest card, which sits outside the loops, is dimmed
            // here.
            if (NumberOfCoveredCards == 0 && NumberOfMessedUpCards > 0)
                CurrentCard.before.Shadow_ON();

            for (int i = 0; i < NumberOfMessedUpCards; i++)
            {
                ChangeDistance(CurrentCard, DistanceOfMessedUpCards);
                CurrentCard.Shadow_ON();
                CurrentCard = CurrentCard.next;
            }
            if (CurrentCard != null)
            {
                CurrentCard.before.Shadow_OFF();
                for (int i = 1; i < NumberOfCardsInRightOrder; i++)
                {
                    try
                    {
                        ChangeDistance(CurrentCard, DistanceOfCardsInRightOrder);
                        CurrentCard.before.Shadow_OFF();
                        CurrentCard = CurrentCard.next;
                    }
                    catch (Exception exception)
                    {
                        Debug.LogWarning(exception);
                    }
                }
            }
            // After the loops run past the top, the top card is undimmed explicitly, since the
            // ordered loop only undims the card below the one it places.
            if (CurrentCard == null)
                top.TopCard().Shadow_OFF();
        }
    }

}
