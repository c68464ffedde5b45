using UnityEngine;
using System.Collections.Generic;

using CardGameTypes;

/// <summary>
/// The duel's flow: deals the decks once every object is ready, gives each player its turn, and
/// ends on victory or game over.
/// </summary>
public class CG_GameManager : MonoBehaviour {

	public static CG_GameManager instance { get; private set; }

	public CG_Deck playerDeck;
	public CG_Deck computerDeck;
	public GameObject playerTurnPanel;
	public GameObject quitPopup;
	public GameObject victory;
	public GameObject gameOver;
	public CardDetails cardDetails;
	public float computerTurnDelay = 1.0f;

	private List<GameObject> waitingObjects = new List<GameObject>();
	private PlayerId currentPlayer = PlayerId.NONE;
	private CG_AI ai = new CG_AI();

	void Awake () {
		instance = this;
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			quitPopup.SetActive(true);
		}
	}

	public void WaitForObject(GameObject a_object) {
		waitingObjects.Add(a_object);
	}

	/// <summary>
	/// The duel starts when no object is left waiting.
	/// </summary>
	public void SetObjectAsReady(GameObject a_object) {
		waitingObjects.Remove(a_object);
		if (waitingObjects.Count == 0) {
			StartDuel();
		}
	}

	private void StartDuel() {
		for (int position = 0; position < 5; position++) {
			int cardId = UserDeck.GetInstance().GetCardIndex(position);
			if (cardId > 0) {
				playerDeck.AddCard(cardId);
			}
		}
		List<CardData> cards = CardManager.instance.GetCards();
		for (int i = 0; i < 5; i++) {
			computerDeck.AddCard(cards[Random.Range(0, cards.Count)].index);
		}
		CG_Board.instance.walls.SetConfiguration((WallsConfiguration)Random.Range(0, 6));
		playerDeck.StartAppearingAnimation();
		computerDeck.StartAppearingAnimation();
		currentPlayer = Random.Range(0, 2) == 0 ? PlayerId.PLAYER1 : PlayerId.PLAYER2;
		StartTurn();
	}

	public bool IsPlayerTurn() {
		return currentPlayer == PlayerId.PLAYER1;
	}

	private void StartTurn() {
		CG_Deck deck = currentPlayer == PlayerId.PLAYER1 ? playerDeck : computerDeck;
		if (CG_Board.instance.GetFreeSlots().Count == 0 || deck.GetNbOfCards() == 0) {
			EndDuel();
		} else if (currentPlayer == PlayerId.PLAYER1) {
			playerTurnPanel.SetActive(true);
			playerTurnPanel.GetComponent<Animator>().SetTrigger("Show");
		} else {
			Invoke("PlayComputerTurn", computerTurnDelay);
		}
	}

	/// <summary>
	/// Called once the turn panel's clip is over: the player may drag a card.
	/// </summary>
	public void OnTurnPopupHidden() {
		playerTurnPanel.SetActive(false);
		playerDeck.EnableScrolling();
	}

	/// <summary>
	/// The dragged card is already out of the deck's row, so only its entry leaves the deck.
	/// </summary>
	public void PlayPlayerCard(GameObject a_card, CG_Slot a_slot) {
		playerDeck.DisableScrolling();
		CG_Card card = a_card.GetComponent<CG_Card>();
		playerDeck.GetCards().Remove(CardManager.instance.getCard(card.GetIndex()));
		CG_Board.instance.Put(a_card, PlayerId.PLAYER1, a_slot);
		EndTurn();
	}

	private void PlayComputerTurn() {
		CG_Blow blow = ai.GetBestBlow(computerDeck, CG_Board.instance, 9 - CG_Board.instance.GetFreeSlots().Count);
		computerDeck.RemoveCard(blow.card.index);
		GameObject card = GOFactory.instance.MakeACard();
		card.GetComponent<CG_Card>().SetCardData(blow.card.index);
		card.GetComponent<CG_Card>().SetCardTouchedDelegate(DisplayCardDetails);
		CG_Board.instance.Put(card, PlayerId.PLAYER2, blow.slot);
		EndTurn();
	}

	private void EndTurn() {
		currentPlayer = currentPlayer == PlayerId.PLAYER1 ? PlayerId.PLAYER2 : PlayerId.PLAYER1;
		StartTurn();
	}

	/// <summary>
	/// The player wins with more cards on the board than the computer.
	/// </summary>
	private void EndDuel() {
		currentPlayer = PlayerId.NONE;
		int playerCards = 0;
		int computerCards = 0;
		for (int x = 0; x < Constants.BOARD_WIDTH; x++) {
			for (int y = 0; y < Constants.BOARD_HEIGHT; y++) {
				CG_Card card = CG_Board.instance.GetCard(new CG_Slot(x, y));
				if (card != null && card.owner == PlayerId.PLAYER1) {
					playerCards++;
				} else if (card != null) {
					computerCards++;
				}
			}
		}
		if (playerCards > computerCards) {
			victory.SetActive(true);
		} else {
			gameOver.SetActive(true);
		}
	}

	public void DisplayCardDetails(int a_cardId) {
		cardDetails.gameObject.SetActive(true);
		cardDetails.SetCard(a_cardId);
	}

	public void HideQuitPopup() {
		quitPopup.SetActive(false);
	}
}
