using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using CardGameTypes;

/// <summary>
/// The deck manager: the collection and previews rows, the deck's five slots and the rules of what
/// a slot may take.
/// </summary>
public class DeckManager : MonoBehaviour, ICardReceiver {

	public static DeckManager instance { get; private set; }

	public AudioClip dropSound;

	public DM_CardList cardList;
	public DM_CardSelected cardSelected;
	public DM_CardFilter cardFilter;
	public DM_DeckSlot[] deckSlots;
	public CardDetails cardDetails;
	public DM_SecretFile secretFile;
	public MessagePopup messagePopup;
	public UnityEngine.UI.Text quantityText;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Runs after the rows' Start, which their objects being made first ensures.
	/// </summary>
	void Start () {
		for (int i = 0; i < deckSlots.Length; i++) {
			deckSlots[i].position = i;
			deckSlots[i].maxLevel = i + 1;
			int cardId = UserDeck.GetInstance().GetCardIndex(i);
			DM_CardThumb thumb = deckSlots[i].GetComponent<DM_CardThumb>();
			thumb.SetCardData(cardId, true);
			if (cardId <= 0) {
				thumb.cadre.GetComponent<SpriteRenderer>().sprite = CardManager.GetBorderSprite(deckSlots[i].maxLevel);
			}
		}
		OnFiltersChanged();
	}

	/// <summary>
	/// Rebuilds both rows, in level order, from the cards that pass the filters: the levels that are
	/// on, and only cards with a capacity when Capacity is on.
	/// </summary>
	public void OnFiltersChanged() {
		List<DM_CardFilter.CardFilter> filters = cardFilter.GetFilters();
		bool isLevelFiltered = filters.Exists(f => f != DM_CardFilter.CardFilter.CAPACITY);
		cardList.Clear();
		cardSelected.Clear();
		foreach (CardData card in CardManager.instance.GetCards().OrderBy(c => c.level)) {
			if ((isLevelFiltered && !filters.Contains((DM_CardFilter.CardFilter)(card.level - 1)))
				|| (filters.Contains(DM_CardFilter.CardFilter.CAPACITY) && card.specialFeature == SpecialFeature.NONE)) {
				continue;
			}
			cardList.AddCard(card.index);
			cardSelected.AddCard(card.index);
		}
		cardList.Resize();
		cardSelected.Resize();
		UpdateCardQuantity();
	}

	/// <summary>
	/// Keeps the other row on the same card.
	/// </summary>
	public void OnScroll(ScrollWithDragAndDrop a_scroll) {
		ScrollWithDragAndDrop other = a_scroll == cardList.scroll ? cardSelected.scroll : cardList.scroll;
		if (a_scroll.GetContentBlockWidth() > 0) {
			other.SetOffset(a_scroll.GetOffset() * other.GetContentBlockWidth() / a_scroll.GetContentBlockWidth());
		}
	}

	/// <summary>
	/// Shows how many copies of the collection row's current card are not in the deck.
	/// </summary>
	public void UpdateCardQuantity() {
		int cardId = cardList.GetCurrentCardIndex();
		if (cardId == -1) {
			quantityText.text = string.Empty;
			return;
		}
		int freeCopies = UserCards.instance.GetCardQuantity(cardId);
		foreach (DM_DeckSlot slot in deckSlots) {
			if (UserDeck.GetInstance().GetCardIndex(slot.position) == cardId) {
				freeCopies--;
			}
		}
		quantityText.text = "x" + freeCopies;
	}

	public void showSelectedCard(int a_cardId) {
		cardDetails.gameObject.SetActive(true);
		cardDetails.SetCard(a_cardId);
	}

	public void showSelectedCardLoreWithData(CardData a_card) {
		secretFile.gameObject.SetActive(true);
		secretFile.SetContent(a_card.description);
	}

	public bool isInside(Transform a_transform, Vector3 a_point) {
		return a_transform.GetComponent<SpriteRenderer>().bounds.Contains(a_point);
	}

	private DM_DeckSlot GetSlotAt(Vector3 a_position) {
		return deckSlots.FirstOrDefault(s => new Bounds(s.transform.position, new Vector3(200, 200, 20)).Contains(a_position));
	}

	/// <summary>
	/// Refused, with a message, when the card's level is above the slot's, when the other slots
	/// hold every copy owned, or when another slot already holds a card with a capacity.
	/// </summary>
	public bool CanReceiveACard(int a_cardIndex, Vector3 a_position) {
		DM_DeckSlot slot = GetSlotAt(a_position);
		CardData card = CardManager.instance.getCard(a_cardIndex);
		if (slot == null || card == null) {
			return false;
		}
		int copiesInDeck = 0;
		bool isCapacityInDeck = false;
		foreach (DM_DeckSlot other in deckSlots) {
			CardData otherCard = CardManager.instance.getCard(UserDeck.GetInstance().GetCardIndex(other.position));
			if (other != slot && otherCard != null) {
				copiesInDeck += otherCard.index == a_cardIndex ? 1 : 0;
				isCapacityInDeck |= otherCard.specialFeature != SpecialFeature.NONE;
			}
		}
		string error = null;
		if (card.level > slot.maxLevel) {
			error = "Cardlevelerrormessage";
		} else if (copiesInDeck >= UserCards.instance.GetCardQuantity(a_cardIndex)) {
			error = "Cardnumbererrormessage";
		} else if (isCapacityInDeck && card.specialFeature != SpecialFeature.NONE) {
			error = "Capacityerrormessage";
		}
		if (error != null) {
			messagePopup.ShowMessage(I18nFinder.GetLocalizedString(error));
		}
		return error == null;
	}

	public void ReceiveCard(GameObject a_card, Vector3 a_position) {
		GetSlotAt(a_position).PushCard(int.Parse(a_card.name));
	}

	public void RemoveSelectedCard(int a_position) {
		UserDeck.GetInstance().SetCardIndex(-1, a_position);
		UpdateCardQuantity();
	}
}
