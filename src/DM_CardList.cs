/*
 * Builds a horizontal row of card thumbs from card ids and keeps the matching card data in the
 * same order, so a scroll index can be mapped back to a card. AddCard places each new thumb one
 * card width plus gap further right, and Clear destroys the thumbs and resets the count. A click
 * that is not part of a scroll opens the touched card, but only if the user owns at least one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DM_CardList : MonoBehaviour
{
    public GameObject cardThumb;            // Prefab of a card thumb

    List<CardData> cards;                  // Container of all the cards
    int cardsTotal;                      // Total number of cards (graphics included)

    public DM_CardList()
    {
        cards = new List<CardData>();
    }

    public DM_CardListScroll scroll { get; private set; }
    
    // Use this for initialization
    void Start()
    {
        scroll = GetComponent<DM_CardListScroll>();
        scroll.SetReceiver(DeckManager.instance);
        scroll.SetOnScrollDelegate(DeckManager.instance.OnScroll);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnMouseDown()
    {
    }

    public void OnMouseUp()
    {
        // Here we dispatch the touch event
        if (!scroll.isScrollStarted())
        {
            GameObject touchedElement = scroll.GetTouchedElement();
            if (touchedElement != null)
            {
                // AddCard names each thumb with its card index, which is parsed back here.
                int index = int.Parse(touchedElement.name);
                if (UserCards.instance.GetCardQuantity(index) > 0)
                {
                    DeckManager.instance.showSelectedCard(index);
                }
            }
        }
    }

    public void AddCard(int cardId)
    {
        CardData card = CardManager.instance.getCard(cardId);

        if (card == null)
            return;

        GameObject cardUIObj = (GameObject)Instantiate(cardThumb);
        DM_CardThumb cardUI = cardUIObj.GetComponent<DM_CardThumb>();
        cardUI.SetCardData(card.index, false);
        cardUIObj.transform.SetParent(this.gameObject.transform);
        cardUIObj.name = card.index.ToString();

        Vector3 pos = this.gameObject.transform.position;
        // With cardsTotal = 2, the third thumb sits 2 × (cardSize + cardSpace) to the right of the
        // list's own position.
        pos.x += cardsTotal * (scroll.cardSize + scroll.cardSpace);
        cardUIObj.transform.position = pos;
        cardsTotal++;

        cards.Add(card);
    }


    public void SortByLevel()
    {
        // Swaps whenever the card at i has a lower level than an earlier one, leaving levels
        // ascending: [3,1,2] becomes [1,3,2] at i = 1, then [1,2,3] at i = 2. Only the data list
        // is reordered, not the thumbs.
        for (int i = 1; i < cards.Count; i++)
        {
            for (int j = 0; j < i; j++)
            {
                // Check the previous Card, swap if its level lower
                if (cards[i].level < cards[j].level)
                {
                    CardData swap = cards[i];
                    cards[i] = cards[j];
                    cards[j] = swap;
                }
            }
        }
    }

    // Destroy all the Thumb Cards
    public void Clear()
    {
        while (scroll.gameObject.transform.childCount > 0)
        {
            GameObject obj = scroll.gameObject.transform.GetChild(0).gameObject;
            // Detaching first matters because Destroy is deferred to the end of the frame; without
            // it childCount would not drop and the loop would not end.
            obj.transform.SetParent(null);
            Destroy(obj);
        }

        cardsTotal = 0;
        cards.Clear();
    }

    public void LockScroll(bool isLock)
    {
        scroll.isScrollEnabled = !isLock;
    }

    public void Resize()
    {
        scroll.Layout(false);
    }

    public bool isScrolling()
    {
        return scroll.isScrollStarted();
    }

    public int GetCurrentCardIndex()
    {
        // If the next index is out of bounds just return -1
        if (scroll.currentIndex < 0 || scroll.currentIndex >= cards.Count)
        {
            return -1;
        }

        return cards[scroll.currentIndex].index;
    }

}
