using UnityEngine;
using System.Collections.Generic;

public class DM_CardListScroll : ScrollWithDragAndDrop
{
    /// <summary>
    /// Adds a tick sound on index change and drags copies of thumbs out of the list.
    /// </summary>
    public AudioClip tickSound;       // The audioclip played when scrolling the cardList to the next/previous index

    private DM_CardListScroll()
    {
        currentIndex = -1;
    }

    // Get the current index in the List
    public int currentIndex { get; private set; }

    // Update is called once per frame
    void Update()
    {
        base.Update();

        // If the current index changed...
        if (currentIndex != this.GetCurrentItemIndex())
        {
            // Skips the tick for the first change away from -1 so the initial layout stays silent.
            if (currentIndex != -1)
            {
                SoundManager.instance.PlaySFX(tickSound);
            }

            // ... update the current card index
            currentIndex = this.GetCurrentItemIndex();
            OnCurrentItemChanged();
        }
    }

    // Return if the scroll is started
    public bool isScrollStarted()
    {
        return currentState != ScrollState.IDLE;
    }

    protected override void PopCard()
    {
        GameObject touchedElement = this.GetTouchedElement();
        if (touchedElement != null)
        {
            // A copy is dragged, so the thumb stays in the list while dragging.
            GameObject obj = Instantiate(touchedElement, touchedElement.transform.position, touchedElement.transform.rotation) as GameObject;
            obj.name = touchedElement.name;
            currentCardDragged = obj;

            currentDraggedCardPosition = touchedElement.transform.GetSiblingIndex();

            // Detaching keeps the dragged copy from moving with the scroll.
            currentCardDragged.transform.SetParent(null);

            //Keep high sorting layer for next selected cards
            GameObjectUtils.ChangeSortingLayerRecursively(currentCardDragged, "DraggedCardLayer");
            currentState = ScrollState.DRAG_CARD;
        }
    }

    protected override void PushCard()
    {
        Destroy(currentCardDragged);
    }

    protected override void DropCard(Vector3 position)
    {
        // The receiver handles the copy before it is destroyed, so it must not keep a reference to
        // it.
        cardReceiver.ReceiveCard(currentCardDragged, position);

        // sortingLayer = 0 on new cardSelected
        GameObjectUtils.ChangeSortingLayerRecursively(currentCardDragged, "Default");
        Destroy(currentCardDragged);
        currentCardDragged = null;
    }

    protected void OnCurrentItemChanged()
    {
        // This event is caught by DeckManager to update the card quantity of the current card
        DeckManager.instance.UpdateCardQuantity();
    }
}
