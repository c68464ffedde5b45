/*
 * Scrolls the selected-card strip with empty drag hooks, so its cards can be scrolled but not
 * popped, dragged or dropped.
 */
using UnityEngine;

public class DM_CardSelectedScroll : ScrollWithDragAndDrop
{
    public DM_CardSelectedScroll()
    {
    }

    // Return if the scroll is started
    public bool isScrollStarted()
    {
        return currentState != ScrollState.IDLE;
    }

    protected override void PopCard()
    {
    }

    protected override void PushCard()
    {
    }

    protected override void DropCard(Vector3 position)
    {
    }

}
