/*
 * Picks a move for the computer player by trying cards from its deck on every free slot of
 * throwaway board copies. GetBestBlows scores each try by the number of cards it takes, scales
 * that by GetCardStrength, and breaks score ties with GetCardCost. GetBestBlow then returns the
 * first blow that was kept. Before turn 5 only the card from GetWeakestCard is tried. Each try
 * builds an inactive card object and a board copy, and destroys both afterwards.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CG_AI
{
    public CG_AI()
    {
    }

    /// <summary>
    /// Adds up a value for each side whose neighbour is off the board, occupied or behind a wall:
    /// the card's value on the opposite side, with a zero value counted as 10. Example: if only the
    /// top side is blocked, a bottom value of 3 gives 3, and a bottom value of 0 gives 10.
    /// </summary>
    public int GetCardCost(CardData a_card, CG_Board a_board, CG_Slot a_slot)
    {
        int cost = 0;
        foreach (CardGameTypes.Direction dir in Enum.GetValues(typeof(CardGameTypes.Direction)))
        {
            CG_Slot neighbourSlot = a_slot.GetNeighbourSlot(dir);
            if (!neighbourSlot.IsValid() || !a_board.IsSlotEmpty(neighbourSlot) || a_board.IsThereAWall(a_slot, dir))
            {
                CardGameTypes.Direction oppositeDir = Constants.GetOppositeDirection(dir);
                if (a_card.GetValue(oppositeDir) == 0)
                {
                    cost += 10;
                }
                else
                {
                    cost += a_card.GetValue(oppositeDir);
                }
            }
        }
        return cost;
    }

    public int GetCardStrength(CardData a_card, CG_Board a_board, CG_Slot a_slot)
    {
        // The result is the lowest value facing an open side, or 10 when no open side has a
        // nonzero value. It becomes 0 as soon as an open side has value 10, and Min keeps it at 0
        // from then on. Example: open sides holding 7 and 4 give 4.
        int strength = 10;

        foreach (CardGameTypes.Direction dir in Enum.GetValues(typeof(CardGameTypes.Direction)))
        {
            CG_Slot neighbourSlot = a_slot.GetNeighbourSlot(dir);
            if (neighbourSlot.IsValid() && a_board.IsSlotEmpty(neighbourSlot) && !a_board.IsThereAWall(a_slot, dir))
            {
                switch (a_card.GetValue(dir))
                {
                    case 0:
                        break;
                    case 10:
                        strength = 0;
                        break;
                    default:
                        strength = Mathf.Min(strength, a_card.GetValue(dir));
                        break;
                }
            }
        }
        return strength;
    }

    public CG_Blow GetBestBlow(CG_Deck a_deck, CG_Board a_board, int a_turnNumber)
    {
        List<CG_Blow> bestBlows = GetBestBlows(a_deck, a_board, a_turnNumber);
        // Needs at least one free slot and one card to try, otherwise the list is empty and
        // indexing it throws. Index 0 holds a blow with the best score and, among blows with that
        // score, the lowest cost.
        return bestBlows[0];
    }

    private List<CG_Blow> GetBestBlows(CG_Deck a_deck, CG_Board a_board, int a_turnNumber)
    {
        float bestScore = -10;
        float bestCost = 1;
        List<CG_Slot> freeSlots = a_board.GetFreeSlots();
        List<CG_Blow> bestBlows = new List<CG_Blow>();

        List<CardData> cardsToSimulate = new List<CardData>();
        if (a_turnNumber < 5)
        {
            // We do not optimize the put of the first cards
            CardData weakestCard = GetWeakestCard(a_deck);
            cardsToSimulate.Add(weakestCard);
        }
        else
        {
            cardsToSimulate = a_deck.GetCards();
        }

        // We test all the cards...
        foreach (CardData card in cardsToSimulate)
        {
            // ...at a new slot. Here we know new slots are free.
            foreach (CG_Slot slot in freeSlots)
            {
                // We put the card on the board...
                CG_Board board = a_board.Copy();
                board.SetBoardForSimulation();
                GameObject realCard = GOFactory.instance.MakeACard();
                realCard.SetActive(false);
                realCard.GetComponent<CG_Card>().SetCardData(card.index);
                realCard.GetComponent<CG_Card>().SetOwner(a_deck.owner);
                board.Put(realCard, realCard.GetComponent<CG_Card>().owner, slot);

                float score = board.GetNbOfCardsTaken();
                Debug.Log("Nb of cards taken : " + score);
                // Strength is read from the unmodified a_board, where the slot is still empty, so
                // the card does not count itself as a neighbour.
                int strength = GetCardStrength(card, a_board, slot);
                // score is a float, so the division keeps fractions: 2 cards taken with a strength
                // of 4 gives 0.8.
                score = score * strength / 10;
                float cost = GetCardCost(card, a_board, slot);


                Debug.Log("Test blow : " + card.index + " at " + slot.x + ";" + slot.y);

                //... and we store the blow with the best score
                if (bestScore < score || (bestScore == score && cost < bestCost))
                {
                    Debug.Log("Best blow found : " + card.index + " at " + slot.x + ";" + slot.y + " - score = " + score + " - cost :"+cost);
                    bestScore = score;
                    bestCost = cost;
                    CG_Blow blow = new CG_Blow(card, slot);
                    bestBlows.Clear();
                    bestBlows.Add(blow);
                }
                else if (bestScore == score)
                {
                    // A blow with an equal score but an equal or higher cost is kept as an
                    // alternative without changing bestCost, so later entries never cost less than
                    // the first one.
                    CG_Blow blow = new CG_Blow(card, slot);
                    bestBlows.Add(blow);
                }

                // We destroy the boards copies
                GameObject.Destroy(realCard);
                // Both objects are destroyed on every pass so that simulated copies do not pile up
                // in the scene.
                GameObject.Destroy(board.gameObject);
            }
        }
        DebugUtils.Assert(bestBlows.Count > 0);
        return bestBlows;
    }

    private CardData GetWeakestCard(CG_Deck a_deck)
    {
        // Keeps the card whose highest side value is lowest. Starting at 11 lets any card with
        // values up to 10 qualify, and the strict comparison keeps the first of tied cards. An
        // empty deck returns null.
        int lowestHighestValue = 11;
        CardData weakestCard = null;
        for (int i = 0; i < a_deck.GetNbOfCards(); i++)
        {
            CardData card = a_deck.getCard(i);
            int highestValue = Mathf.Max(card.top, card.right);
            highestValue = Mathf.Max(highestValue, card.left);
            highestValue = Mathf.Max(highestValue, card.bottom);
            if (highestValue < lowestHighestValue)
            {
                lowestHighestValue = highestValue;
                weakestCard = card;
            }
        }
        return weakestCard;
    }
}
