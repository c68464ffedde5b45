/*
 * Slides a filter panel in and out horizontally and reports which level and capacity toggles are
 * on. Start records the panel's resting x as the hidden position and puts the shown position 230
 * units to its left. TogglePanelVisibility only starts a slide from a resting state, and Update
 * then moves the panel a fixed step each frame until it reaches the target. GetFilters reads the
 * toggles whenever it is called, whatever the panel's state.
 */
using UnityEngine;
using System.Collections.Generic;

public class DM_CardFilter : MonoBehaviour
{
    public UnityEngine.UI.Toggle[] filterLevels;
    public UnityEngine.UI.Toggle capacityFilter;
    float filterHiddenXPosition;
    float filterShownXPosition;

    public enum CardFilter
	{
		LEVEL_1,
        LEVEL_2,
        LEVEL_3,
        LEVEL_4,
        LEVEL_5,
        CAPACITY,
	}

    private enum CardFilterState
	{
		HIDDEN,
        APPEARING,
        SHOWN,
        DISAPPEARING,
	}
    CardFilterState currentState;
    
	// Use this for initialization
    void Start()
    {
        filterHiddenXPosition = gameObject.transform.localPosition.x;
        filterShownXPosition = filterHiddenXPosition - 230.0f;
        currentState = CardFilterState.HIDDEN;
        for (int i = 0; i < filterLevels.Length; i++)
        {
            //Change level filters name
            filterLevels[i].GetComponentInChildren<UnityEngine.UI.Text>().text = I18nFinder.GetLocalizedString("Level") + " " + (i + 1);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        switch (currentState)
        {
            case CardFilterState.APPEARING:
                Vector2 currentPos = gameObject.transform.localPosition;
                // Each frame adds (shown - hidden) / 30, about -7.67 units, so the slide takes
                // about 30 frames; Max stops it at the shown x so the equality check below can end
                // it.
                currentPos.x += (filterShownXPosition - filterHiddenXPosition) / 30.0f;
                currentPos.x = Mathf.Max(currentPos.x, filterShownXPosition);
                gameObject.transform.localPosition = currentPos;      
                if (currentPos.x == filterShownXPosition)
                    currentState = CardFilterState.SHOWN;
                break;
            case CardFilterState.DISAPPEARING:
                currentPos = gameObject.transform.localPosition;
                // Subtracting the same negative step moves the panel right by about 7.67 units,
                // and Min clamps at the hidden x so the state settles to HIDDEN.
                currentPos.x -= (filterShownXPosition - filterHiddenXPosition) / 30.0f;
                currentPos.x = Mathf.Min(currentPos.x, filterHiddenXPosition);
                gameObject.transform.localPosition = currentPos;
                if (currentPos.x == filterHiddenXPosition)
                    currentState = CardFilterState.HIDDEN;
                break;
            default:
                break;
        }
	}

    public List<CardFilter> GetFilters()
    {
        List<CardFilter> filters = new List<CardFilter>();
        for (int i = 0; i < filterLevels.Length; i++)
        {
            // Toggle order sets the level: the array index is cast straight to the enum, so toggle
            // 0 maps to LEVEL_1 and toggle 2 to LEVEL_3.
            if (filterLevels[i].isOn)
                filters.Add((CardFilter) i);
        }
        if (capacityFilter.isOn)
            filters.Add(CardFilter.CAPACITY);
        return filters;
    }

    // Called when a player click on the filter tab
    public void TogglePanelVisibility()
    {
        // Clicks while APPEARING or DISAPPEARING fall to default and are ignored, so a slide
        // finishes before it can be reversed.
        switch (currentState)
        {
            case CardFilterState.HIDDEN:
                currentState = CardFilterState.APPEARING;
                break;
            case CardFilterState.SHOWN:
                currentState = CardFilterState.DISAPPEARING;
                break;
            default:
                break;
        }
    }

}
