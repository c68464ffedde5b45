/*
 * Holds one player's hand. It keeps a list of catalog entries alongside one card GameObject per
 * entry, laid out as children of the deck. Awake registers the deck with CG_GameManager and Start
 * marks it ready once its ScrollWithDragAndDrop component is set up. AddCard and RemoveCard keep
 * the list and the children in step, and touching a card opens its details through the game
 * manager.
 */
using UnityEngine;

using System.Collections.Generic;

public class CG_Deck : MonoBehaviour {

	/// <summary>
	/// Runs parallel to the card children; GetNbOfCards and getCard depend on that.
	/// </summary>
	private List<CardData> cards;

	public GameObject cardTemplate;

	// Utility attributes
	public CardGameTypes.PlayerId owner;

	public CG_Deck() {
		cards = new List<CardData>();
	}
	
	// Use this for initialization
	void Awake () {

		//Appel obligé, car on peut être apres le start du gamemanager ou avant (start des scènes)
		//Cela permet de verifier qu'on ne passe pas avant notre start a nous...
		CG_GameManager.instance.WaitForObject(gameObject);
	}
	
	// Use this for initialization
	void Start () {
	
		GetComponent<ScrollWithDragAndDrop>().SetOnSimpleTouchCallback(OnElementTouched);
		GetComponent<ScrollWithDragAndDrop>().SetReceiver(CG_Board.instance);
		GetComponent<ScrollWithDragAndDrop>().SetDragNDropMode(ScrollWithDragAndDrop.DragNDropMode.ALWAYS_ENABLED);

		//On préviens le game manager qu'on a fini notre taff
		CG_GameManager.instance.SetObjectAsReady(gameObject);

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void SetPopableElementIndex(int a_value) {
		GetComponent<ScrollWithDragAndDrop>().firstPopableElementIndex = a_value;
	}

	public int GetNbOfCards() {
		return cards.Count;
	}

	/// <summary>
	/// Returns the list itself, so changes made by callers change the deck.
	/// </summary>
	public List<CardData> GetCards() {
		return cards;
	}
	/// <summary>
	/// Asserts that the position is in range before indexing.
	/// </summary>
	public CardData getCard(int a_deckPosition) {
		DebugUtils.Assert(a_deckPosition >= 0 && a_deckPosition < cards.Count);
		return cards [a_deckPosition];
	}

	/// <summary>
	/// Each card is placed right of the deck origin by its order: the third card (count 2) sits at
	/// 2 * (200 + 7) + 100 = 514 units. The card shows its details through both its own OnMouseUp
	/// delegate and the scroll component's touch callback.
	/// </summary>
	public void AddCard(int a_cardId) {
		CardData card = CardManager.instance.getCard(a_cardId);
		GameObject newCardGO = (GameObject) Instantiate(cardTemplate);
		newCardGO.GetComponent<CG_Card>().SetCardData(a_cardId);
		newCardGO.GetComponent<CG_Card>().SetCardTouchedDelegate(CG_GameManager.instance.DisplayCardDetails);
		newCardGO.transform.SetParent(gameObject.transform);
		newCardGO.name = "Deck_card_" + cards.Count;
		Vector3 newPosition = gameObject.transform.position;
		newPosition.x += cards.Count * (Constants.CARD_SIZE + Constants.SPACE_BETWEEN_CARDS_IN_DECK) + Constants.CARD_SIZE / 2; 
		newCardGO.transform.position = newPosition;
		newCardGO.GetComponent<CG_Card>().SetOwner(owner);
		cards.Add (card); // card is added to keep deck count synchro
		gameObject.GetComponent<ScrollWithDragAndDrop>().Layout(false);
	}

	/// <summary>
	/// Removes only the first child and the first list entry whose catalog index matches, so one of
	/// two duplicate cards stays.
	/// </summary>
	public void RemoveCard(int a_cardId) {
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			GameObject child = gameObject.transform.GetChild(i).gameObject;
			CG_Card childCardComponent = child.GetComponent<CG_Card>();
			if (childCardComponent != null && childCardComponent.GetIndex() == a_cardId) {
				GameObject.Destroy(child);
				gameObject.GetComponent<ScrollWithDragAndDrop>().Layout(true);
				break;
			}
		}
		foreach (CardData card in cards) {
			if (card.index == a_cardId) {
				// The break right after Remove is required, because going on with the foreach
				// after changing the list would throw.
				cards.Remove(card);
				break;
			}
		}
	}

	public void StartAppearingAnimation() {
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			GameObject child = gameObject.transform.GetChild(i).gameObject;
			CG_Card childCardComponent = child.GetComponent<CG_Card>();
			if (childCardComponent != null) {
				childCardComponent.Invocate();
			}
		}
	}

	/// <summary>
	/// Objects without a CG_Card component are ignored.
	/// </summary>
	public void OnElementTouched(GameObject a_obj) {
		CG_Card touchedCard = a_obj.GetComponent<CG_Card>();
		if (touchedCard != null) {
			int cardId = touchedCard.GetIndex();
			CG_GameManager.instance.DisplayCardDetails(cardId);
		}
	}
	

	public void DisableScrolling() {
		GetComponent<ScrollWithDragAndDrop>().isScrollEnabled = false;
	}

	public void EnableScrolling() {
		GetComponent<ScrollWithDragAndDrop>().isScrollEnabled = true;
	}
}
