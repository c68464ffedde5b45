/*
 * Runs a horizontal row of cards, the children of this transform, that can be scrolled or have a
 * card pulled out by an upward swipe. OnMouseDown records the press, OnMouseDrag either scrolls
 * the row or moves a popped card, and OnMouseUp fires the simple-touch callback, hands off to
 * inertia, or drops or returns the card. Update then plays out the inertia, the optional snap to a
 * card, and the layout animation. All of these share currentState. Layout places the children and
 * resizes the collider, and the scroll bounds come from the position recorded in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScrollWithDragAndDrop : MonoBehaviour {

	/// <summary>
	/// DISABLED makes every drag scroll; ONLY_CURRENT_ITEM allows a pop only on the card at the
	/// current index; ALWAYS_ENABLED allows it on any card.
	/// </summary>
	public enum DragNDropMode{
		DISABLED,
		ONLY_CURRENT_ITEM,
		ALWAYS_ENABLED,
	}

	public delegate void OnScroll(ScrollWithDragAndDrop a_scroll);
	public delegate void OnSimpleTouch(GameObject a_touchedObj);

	/// <summary>
	/// Only size.x is read here, as the visible width used for the left scroll bound.
	/// </summary>
	public Vector2 size;

	public int topMargin;
	public int bottomMargin;
	public int leftMargin;
	public int rightMargin;

	/// <summary>
	/// Distance in world units the pointer must move from the first touch before a drag is
	/// classified.
	/// </summary>
	public int magnitude = 50;

	public bool isPagingEnable;
	public bool isScrollEnabled;

	/// <summary>
	/// Seconds for a layout animation, and for paging across one card pitch.
	/// </summary>
	protected float layoutDuration{ get { return 0.5f;} }

	public int cardSize = Constants.CARD_SIZE;
	public int cardSpace = Constants.SPACE_BETWEEN_CARDS_IN_DECK;

	/// <summary>
	/// Cards with a lower sibling index cannot be popped. The press stays in BEGAN, so later drag
	/// frames classify it again.
	/// </summary>
	public int firstPopableElementIndex;

	/// <summary>
	/// Press goes IDLE to BEGAN, then to STARTED or DRAG_CARD. Release goes STARTED to ENDED, then
	/// PAGING or IDLE, and DRAG_CARD to LAYOUT, then IDLE.
	/// </summary>
	protected enum ScrollState {IDLE, BEGAN, STARTED, DRAG_CARD, PAGING, LAYOUT, ENDED};
	protected ScrollState currentState;

	/// <summary>
	/// Right scroll bound and the origin for card indices and paging.
	/// </summary>
	protected Vector2 startPosition;

	/// <summary>
	/// Row position minus pointer at press, so the row follows the pointer without jumping.
	/// </summary>
	protected Vector2 scrollOffset;
	protected Vector2 firstTouchPosition;
	/// <summary>
	/// Last per-frame x displacement while dragging, reused as the per-frame step during inertia.
	/// </summary>
	protected float velocity;

	protected GameObject currentCardDragged;
	/// <summary>
	/// Sibling index before popping, restored by PushCard.
	/// </summary>
	protected int currentDraggedCardPosition;

	protected ICardReceiver cardReceiver;
	protected DragNDropMode dragNDropMode;

	/// <summary>
	/// One localPosition per child, in sibling order, filled by Layout for the layout lerp.
	/// </summary>
	protected List<Vector3> cardPositionBeforeLayout;
	protected List<Vector3> cardPositionAfterLayout;

	protected Vector3 scrollOffsetBeforeLayout;
	protected Vector3 scrollOffsetAfterLayout;

	protected float layoutTime;

	protected float pagingDuration;
	protected float pagingTime;
	protected float pagingOrigin;
	protected float pagingDestination;

	OnScroll onScrollCallback;
	OnSimpleTouch onSimpleTouchCallback;

	void Start () {
		currentState = ScrollState.IDLE;
		startPosition = transform.position;
		// A mode set through SetDragNDropMode before Start runs is replaced here.
		dragNDropMode = DragNDropMode.ALWAYS_ENABLED;
	}


	protected void Update () {
		switch(currentState)
		{
		case ScrollState.STARTED :
			if(onScrollCallback != null)
			   onScrollCallback(this);
			break;

		// Inertia: the row advances by velocity each frame and velocity loses 10% per frame; 20
		// falls below 5 after 14 frames.
		case ScrollState.ENDED :
			Vector3 position = transform.position;
			position.x += velocity;
			position.x = Mathf.Clamp(position.x, GetLeftBound(), GetRightBound());
			transform.position = position;

			velocity *= 0.9f;

			if(isPagingEnable && Mathf.Abs(velocity) < 5)
			{
				pagingOrigin = transform.position.x;
				// One card pitch is cardSize + cardSpace. With 100 and 20, x = 250 from the start
				// gives 2.08, which rounds up to 2 or 3 depending on the last drag direction.
				float exactIndex = (position.x - startPosition.x) / (cardSize + cardSpace);
				int destIndex;
				// A zero velocity, as after a release without movement, snaps to the nearest card.
				if(velocity > 0)
					destIndex = Mathf.CeilToInt(exactIndex);
				else if(velocity == 0)
					destIndex = Mathf.RoundToInt(exactIndex);
				else
					destIndex = Mathf.FloorToInt(exactIndex);
				// The snap stays within the bounds, so the row never pages past its last card.
				pagingDestination = Mathf.Clamp(startPosition.x + destIndex * (cardSize + cardSpace), GetLeftBound(), GetRightBound());
				pagingTime = 0;
				// Paging time scales with distance: 60 units at a 120 pitch takes 0.25 s.
				pagingDuration = layoutDuration * Mathf.Abs(pagingDestination - pagingOrigin) / (cardSize + cardSpace);
				currentState = ScrollState.PAGING;

			}
			else if(Mathf.Abs(velocity) < 1)
			{
				velocity = 0;
				currentState = ScrollState.IDLE;
			}
			if(onScrollCallback != null)
				onScrollCallback(this);
			break;

		case ScrollState.PAGING :
			pagingTime += Time.deltaTime;
			Vector3 currentPosition = transform.position;
			// Lerp clamps its factor at 1, so the last frame lands exactly on the destination.
			currentPosition.x = Mathf.Lerp(pagingOrigin, pagingDestination, pagingTime / pagingDuration);
			transform.position = currentPosition;
			if(pagingTime >= pagingDuration)
				currentState = ScrollState.IDLE;
			if(onScrollCallback != null)
				onScrollCallback(this);
			break;

		// The lists hold one entry per child counted at Layout time, so the child count must not
		// change until this animation ends.
		case ScrollState.LAYOUT :
			layoutTime += Time.deltaTime;
			for(int i = 0 ; i < transform.childCount ; i ++)
			{
				GameObject card = GetCard(i);
				card.transform.localPosition = Vector3.Lerp(cardPositionBeforeLayout[i], cardPositionAfterLayout[i], layoutTime / layoutDuration);
			}
			transform.position = Vector3.Lerp(scrollOffsetBeforeLayout, scrollOffsetAfterLayout, layoutTime / layoutDuration);
			if(layoutTime >= layoutDuration)
			{
				// A card returned by PushCard gets its Default sorting layer back only here; after
				// DropCard the field is already null.
				if(currentCardDragged)
				{
					GameObjectUtils.ChangeSortingLayerRecursively(currentCardDragged, "Default");
					currentCardDragged = null;
				}
				currentState = ScrollState.IDLE;
			}
			break;
	
		}
	}

	public void SetReceiver(ICardReceiver a_receiver)
	{
		this.cardReceiver = a_receiver;
	}

	void OnMouseDown()
	{
		// Presses during a layout animation are ignored. A press during inertia or paging stops
		// it, because BEGAN halts those Update branches.
		if(isScrollEnabled && currentState != ScrollState.LAYOUT)
		{
			Vector3 touchOffset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
			scrollOffset = new Vector2(touchOffset.x, touchOffset.y);
			firstTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			currentState = ScrollState.BEGAN;
			currentCardDragged = null;
		}
	}

	void OnMouseDrag()
	{

		switch(currentState)
		{
		case ScrollState.BEGAN :
			OnDragBegan();
			break;

		case ScrollState.STARTED :
			Vector3 dragPosition = transform.position;
			// The row x follows the pointer plus the press offset, clamped to the bounds.
			dragPosition.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x + scrollOffset.x;
			dragPosition.x = Mathf.Clamp(dragPosition.x, GetLeftBound(), GetRightBound());
			velocity = dragPosition.x - transform.position.x;

			transform.position = dragPosition;
			break;
		
		case ScrollState.DRAG_CARD :
			Vector3 newPosition = new Vector3();
			// The card follows the pointer in x and y; z is left at 0.
			newPosition.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			newPosition.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			currentCardDragged.transform.position = newPosition;
			break;
		default :
			break;
		}

	}

	void OnDragBegan()
	{
		switch(dragNDropMode)
		{
		case DragNDropMode.DISABLED :
			currentState = ScrollState.STARTED;
			return;

		case DragNDropMode.ONLY_CURRENT_ITEM :
			if(!IsCurrentItemTouched())
			{
				currentState = ScrollState.STARTED;
				return;
			}
			break;

		default :
			break;
		}
		Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 vector;
		vector.x = touchPosition.x - firstTouchPosition.x;
		vector.y = touchPosition.y - firstTouchPosition.y;
		// Below the threshold the gesture stays in BEGAN and is re-checked on the next drag frame.
		if(vector.magnitude < magnitude)
			return;

		// Angle to +x runs 0 to 180, and the dot product's sign tells up from down. A move of (10,
		// 60) gives about 80.5° upward and pops a card; (60, 10) gives about 9.5° and scrolls.
		// Downward vertical moves leave the state in BEGAN.
		float angle = Vector2.Angle(new Vector2(1, 0), vector);
		float sign = Vector2.Dot(new Vector2(0, 1), vector);
		if(angle > 45 && angle < 135)
		{
			if(sign > 0)
				PopCard();
		}
		else
		{
			currentState = ScrollState.STARTED;
		}
	}

	void OnMouseUp()
	{
		switch(currentState){
		// The pointer never passed the threshold, or only moved downward, so this counts as a tap
		// on the card under the first touch.
		case ScrollState.BEGAN :
			currentState = ScrollState.IDLE;
			if(onSimpleTouchCallback != null)
			{
				GameObject touchedElement = GetTouchedElement();
				if(touchedElement != null)
					onSimpleTouchCallback(touchedElement);
			}
			break;
		
		case ScrollState.STARTED :
			currentState = ScrollState.ENDED;
			break;

		case ScrollState.DRAG_CARD :
			Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			int cardIndex = -1;
			// A name that doesn't parse leaves cardIndex at 0, since TryParse writes 0 on failure.
			int.TryParse(currentCardDragged.name, out cardIndex);
			if(cardReceiver != null && cardReceiver.CanReceiveACard(cardIndex, position))
				DropCard(position);
			else
				PushCard();
			// Animates the remaining or restored cards back into their slots.
			Layout(true);
			break;
		}
	}


	protected virtual void PopCard()
	{
		GameObject touchedElement = GetTouchedElement();
		if(touchedElement != null)
		{
			currentCardDragged = touchedElement;
			currentDraggedCardPosition = touchedElement.transform.GetSiblingIndex();
			if(currentDraggedCardPosition >= firstPopableElementIndex)
			{
				// Detaching lets the card move freely and leaves the others to be relaid out; the
				// sorting layer draws it above them.
				currentCardDragged.transform.SetParent(null);
				GameObjectUtils.ChangeSortingLayerRecursively(currentCardDragged, "DraggedCardLayer");
				currentState = ScrollState.DRAG_CARD;
			}
		}

	}

	protected virtual void PushCard()
	{
		currentCardDragged.transform.SetParent(gameObject.transform);
		currentCardDragged.transform.SetSiblingIndex(currentDraggedCardPosition);
	}

	protected virtual void DropCard(Vector3 position)
	{
		cardReceiver.ReceiveCard(currentCardDragged, position);
		GameObjectUtils.ChangeSortingLayerRecursively(currentCardDragged, "Default");
		currentCardDragged = null;

	}

	/// <summary>
	/// Tests the press point, not the current pointer, against a cardSize square centred on each
	/// child. The first match in child order wins.
	/// </summary>
	public GameObject GetTouchedElement()
	{
		for(int i = 0 ; i < transform.childCount ; i ++)
		{
			GameObject card = GetCard(i);
			Rect bounds = new Rect(card.transform.position.x - cardSize / 2,
			                       card.transform.position.y - cardSize / 2,
			                       cardSize, cardSize);
			if(bounds.Contains(firstTouchPosition))
				return card;
		}
		return null;
	}

	/// <summary>
	/// Children are placed one pitch apart from leftMargin + cardSize/2; with margin 10, size 100
	/// and space 20 that is x = 60, 180, 300. A row scrolled past the new left bound is pulled back
	/// to it. The BoxCollider2D is resized to the content width.
	/// </summary>
	public void Layout(bool a_isAnimated)
	{
		cardPositionBeforeLayout = new List<Vector3>();
		cardPositionAfterLayout = new List<Vector3>();
		Vector3 pos = new Vector3(leftMargin + cardSize/2, 0);
		scrollOffsetBeforeLayout = transform.position;
		if(transform.position.x < GetLeftBound())
		{
			Vector3 endPosition = transform.position;
			endPosition.x = GetLeftBound();
			scrollOffsetAfterLayout = endPosition;
		}
		else
		{
			scrollOffsetAfterLayout = transform.position;
		}

		Vector2 colliderSize = gameObject.GetComponent<BoxCollider2D>().size;
		colliderSize.x = GetContentWidth();
		gameObject.GetComponent<BoxCollider2D>().size = colliderSize;

		Vector2 colliderCenter = gameObject.GetComponent<BoxCollider2D>().center;
		colliderCenter.x = GetContentWidth() / 2;
		gameObject.GetComponent<BoxCollider2D>().center = colliderCenter;

		//Set Card position
		for(int i = 0 ; i < transform.childCount ; i ++)
		{
			GameObject card = GetCard(i);
			cardPositionBeforeLayout.Add(card.transform.localPosition);
			cardPositionAfterLayout.Add(pos);
			pos = new Vector3(pos.x, pos.y);
			pos.x += cardSize + cardSpace;
		}

		//Apply new position
		if(a_isAnimated)
		{
			layoutTime = 0;
			currentState = ScrollState.LAYOUT;
		}
		else
		{
			for(int i = 0 ; i < transform.childCount ; i ++)
			{
				GameObject card = GetCard(i);
				card.transform.localPosition = cardPositionAfterLayout[i];
			}
			transform.position = scrollOffsetAfterLayout;
			currentState = ScrollState.IDLE;
		}
	}

	GameObject GetCard(int a_deckPosition)
	{
		return transform.GetChild(a_deckPosition).gameObject;
	}

	/// <summary>
	/// The row may scroll left by the content's overflow beyond size.x: content 500 and width 300
	/// gives start − 200. Narrower content cannot scroll.
	/// </summary>
	int GetLeftBound()
	{
		return (int)(startPosition.x - Mathf.Max(0,GetContentWidth() - size.x));
	}

	int GetRightBound()
	{
		return (int)startPosition.x;
	}
	
	int GetContentWidth()
	{
		// Three cards of 100 with space 20 and margins 10 give 10 + 300 + 40 + 10 = 360.
		return leftMargin + GetNbOfElements() * cardSize + (GetNbOfElements() - 1) * cardSpace + rightMargin;
	}

	public int GetContentBlockWidth()
	{
		// Counts a gap after every card, including the last.
		return GetNbOfElements() * (cardSize + cardSpace);
	}
	public float GetOffset()
	{
		return transform.localPosition.x;
	}

	/// <summary>
	/// Sets the local x directly, with no clamping to the scroll bounds.
	/// </summary>
	public void SetOffset(float a_xOffset)
	{
		Vector3 position = transform.localPosition;
		position.x = a_xOffset;
		transform.localPosition = position;
	}

	public int GetNbOfElements()
	{
		return transform.childCount;
	}

	public void SetOnScrollDelegate(OnScroll a_callBack)
	{
		this.onScrollCallback = a_callBack;
	}

	public void SetOnSimpleTouchCallback(OnSimpleTouch a_callback)
	{
		this.onSimpleTouchCallback = a_callback;
	}

	/// <summary>
	/// With a pitch of 120 and the row 250 left of the start, 0.5 + 2.08 gives index 2.
	/// </summary>
	public int GetCurrentItemIndex()
	{
		// Rounds the scroll position, from the start, to the nearest card index. Positions further
		// right than the start give a negative index.
		return (int)Mathf.Floor(0.5f + (startPosition.x - transform.position.x) / (cardSize + cardSpace));
	}

	public void SetDragNDropMode(DragNDropMode a_mode)
	{
		dragNDropMode = a_mode;
	}

	/// <summary>
	/// False when no card stands at the current index, as in an empty row.
	/// </summary>
	public bool IsCurrentItemTouched()
	{
		int currentItemIndex = GetCurrentItemIndex();
		// The range check comes first so GetCard is never asked for a missing child.
		return currentItemIndex >= 0 && currentItemIndex < GetNbOfElements() && GetTouchedElement() == GetCard(currentItemIndex);
	}
}
