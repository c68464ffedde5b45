/*
 * Makes one deck slot draggable: a press records where the pointer started, dragging past a
 * distance threshold lifts a copy of the slot's card, and release drops that copy onto whichever
 * sibling slot lies under the pointer. Lifting empties this slot at once, and release removes its
 * entry from the deck before any drop is tried, so a card let go outside every slot leaves the
 * deck. PushCard fills a slot and records the card at that slot's position in the user deck.
 */
using UnityEngine;

public class DM_DeckSlot : MonoBehaviour 
{

    protected Vector2 scrollOffset;
    protected Vector2 firstTouchPosition;

    protected GameObject currentCardDragged;        // Reference to a card the user is currently dragging in the unscrollable card list

    public int position;                         //Tells the position concerned with respect to the deck
    public int maxLevel;                        // Level required to unlock the card, setted while building the deck

    /// <summary>
    /// Drag distance, in world units, that must be exceeded before the card is lifted.
    /// </summary>
    public int magnitude = 50;
    private bool isPopped;

    // Use this for initialization
    void Start () 
	{
        isPopped = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    void OnMouseDown() 
    {
        Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
        scrollOffset = new Vector2(offset.x, offset.y);
        firstTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    void OnMouseDrag() 
    {
        if (!isPopped)
        {
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 dist;
            dist.x = touchPosition.x - firstTouchPosition.x;
            dist.y = touchPosition.y - firstTouchPosition.y;
            if (dist.magnitude > magnitude)
            {
                Debug.Log("pop");
                PopCard();
                // An empty slot has no card to pop, so nothing is dragged.
                isPopped = currentCardDragged != null;
            }
        }
        else
        {
            // Only x and y are copied from the converted pointer, so the dragged copy keeps z at
            // 0.
            Vector3 mousePosition = new Vector3();
            mousePosition.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            mousePosition.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
            currentCardDragged.transform.position = mousePosition;
        }
    }

    void OnMouseUp()
    {
        if (isPopped == true)
        {
            Vector3 dropPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            DM_CardThumb cardThumb = gameObject.GetComponent<DM_CardThumb>();
            cardThumb.gameObject.GetComponent<SpriteRenderer>().sprite = null;
            cardThumb.cadre.GetComponent<SpriteRenderer>().sprite = CardManager.GetBorderSprite(maxLevel);
            cardThumb.specialRule.SetActive(false);

            DeckManager.instance.RemoveSelectedCard(position);
            Transform parentOfDeckSlots = this.gameObject.transform.parent;
            for (int i = 0; i < parentOfDeckSlots.childCount; i++)
            {
                GameObject slot = parentOfDeckSlots.GetChild(i).gameObject;
                Bounds slotBounds = slot.GetComponent<BoxCollider2D>().bounds;
                // Each sibling's collider bounds are widened to 200 × 200 × 20 around their
                // centre, so the drop zone does not depend on the collider's size; the first slot
                // that contains the point wins.
                slotBounds.size = new Vector3(200, 200, 20);
                
                if (slotBounds.Contains(dropPosition))
                {
                    int cardIndex = this.currentCardDragged.GetComponent<DM_CardThumb>().GetIndex();
                    // If DeckManager refuses the card, nothing is pushed and the card goes away
                    // with the copy below; dropping back on this same slot refills it, since
                    // PopCard already emptied it.
                    if (DeckManager.instance.CanReceiveACard(cardIndex, dropPosition))
                        slot.GetComponent<DM_DeckSlot>().PushCard(cardIndex);
                    break;
                }
            }

            Destroy(this.currentCardDragged);
            isPopped = false;
        }
    }

    protected void PopCard() 
    {
        int cardIndex = this.GetComponent<DM_CardThumb>().GetIndex();
        // An index of -1 marks an empty slot; nothing is copied then, OnMouseDrag leaves isPopped
        // false, and the next drag frame checks the distance again.
        if (cardIndex != -1)
        {
            GameObject obj = this.gameObject;
            GameObject copy = Instantiate(obj, obj.transform.position, obj.transform.rotation) as GameObject;
            copy.name = obj.name;
            currentCardDragged = copy;
            copy.transform.SetParent(null);
            copy.GetComponent<DM_CardThumb>().EnableCardDetails(false);
            copy.GetComponent<DM_CardThumb>().SetCardData(obj.GetComponent<DM_CardThumb>().GetIndex(), true);
            GameObjectUtils.ChangeSortingLayerRecursively(copy, "DraggedCardLayer");
            // The original becomes empty while its copy keeps the index, which is why OnMouseUp
            // reads the index from the copy.
            this.GetComponent<DM_CardThumb>().SetCardData(-1, true);
            
            DeckManager.instance.UpdateCardQuantity();
        }
    }

    public void PushCard(int a_cardIndex)
    {
        gameObject.GetComponent<DM_CardThumb>().SetCardData(a_cardIndex, true);
        gameObject.GetComponent<DM_CardThumb>().EnableCardDetails(true);
        UserDeck.GetInstance().SetCardIndex(a_cardIndex, position);
        
        SoundManager.instance.PlaySFX(DeckManager.instance.dropSound);
        DeckManager.instance.UpdateCardQuantity();
    }
}
