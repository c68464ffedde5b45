using UnityEngine;
using System;
using System.Collections.Generic;

using CardGameTypes;

/// <summary>
/// The 3x3 board and its rules: walls, captures, combos and the capacities of the cards put on it.
/// </summary>
public class CG_Board : MonoBehaviour, ICardReceiver {

	/// <summary>
	/// The scene's board; copies made for the AI never take its place.
	/// </summary>
	public static CG_Board instance { get; private set; }

	public CG_Walls walls;

	private CG_Card[,] cards = new CG_Card[Constants.BOARD_WIDTH, Constants.BOARD_HEIGHT];
	private bool isSimulation = false;
	private int nbOfCardsTaken;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	public Vector3 GetSlotPosition(CG_Slot a_slot) {
		int step = Constants.CARD_SIZE + Constants.SPACE_BETWEEN_CARDS_IN_BOARD;
		return transform.position + new Vector3((a_slot.x - 1) * step, (a_slot.y - 1) * step);
	}

	/// <summary>
	/// The slot whose card-sized square holds a_position, or null.
	/// </summary>
	public CG_Slot GetSlotAt(Vector3 a_position) {
		foreach (CG_Slot slot in GetSlots()) {
			Vector3 offset = a_position - GetSlotPosition(slot);
			if (Mathf.Abs(offset.x) <= Constants.CARD_SIZE / 2 && Mathf.Abs(offset.y) <= Constants.CARD_SIZE / 2) {
				return slot;
			}
		}
		return null;
	}

	private List<CG_Slot> GetSlots() {
		List<CG_Slot> slots = new List<CG_Slot>();
		for (int y = 0; y < Constants.BOARD_HEIGHT; y++) {
			for (int x = 0; x < Constants.BOARD_WIDTH; x++) {
				slots.Add(new CG_Slot(x, y));
			}
		}
		return slots;
	}

	public List<CG_Slot> GetFreeSlots() {
		return GetSlots().FindAll(IsSlotEmpty);
	}

	public bool IsSlotEmpty(CG_Slot a_slot) {
		return cards[a_slot.x, a_slot.y] == null;
	}

	public CG_Card GetCard(CG_Slot a_slot) {
		return cards[a_slot.x, a_slot.y];
	}

	/// <summary>
	/// Walls stand on two sides of the centre slot, as the walls' configuration says.
	/// </summary>
	public bool IsThereAWall(CG_Slot a_slot, Direction a_direction) {
		CG_Slot center = new CG_Slot(1, 1);
		if (a_slot.IsEqualTo(center)) {
			return IsCenterWalled(a_direction);
		}
		return a_slot.GetNeighbourSlot(a_direction).IsEqualTo(center) && IsCenterWalled(Constants.GetOppositeDirection(a_direction));
	}

	private bool IsCenterWalled(Direction a_direction) {
		switch (walls.GetConfiguration()) {
			case WallsConfiguration.CONF_1:
				return a_direction == Direction.TOP || a_direction == Direction.BOTTOM;
			case WallsConfiguration.CONF_2:
				return a_direction == Direction.LEFT || a_direction == Direction.RIGHT;
			case WallsConfiguration.CONF_3:
				return a_direction == Direction.RIGHT || a_direction == Direction.TOP;
			case WallsConfiguration.CONF_4:
				return a_direction == Direction.BOTTOM || a_direction == Direction.RIGHT;
			case WallsConfiguration.CONF_5:
				return a_direction == Direction.LEFT || a_direction == Direction.BOTTOM;
			default:
				return a_direction == Direction.TOP || a_direction == Direction.LEFT;
		}
	}

	/// <summary>
	/// The cards next to a_slot with no wall between, by the direction they lie in.
	/// </summary>
	private Dictionary<Direction, CG_Card> GetNeighbours(CG_Slot a_slot) {
		Dictionary<Direction, CG_Card> neighbours = new Dictionary<Direction, CG_Card>();
		foreach (Direction direction in Enum.GetValues(typeof(Direction))) {
			CG_Slot slot = a_slot.GetNeighbourSlot(direction);
			if (slot.IsValid() && !IsSlotEmpty(slot) && !IsThereAWall(a_slot, direction)) {
				neighbours[direction] = GetCard(slot);
			}
		}
		return neighbours;
	}

	private CG_Slot GetSlotOf(CG_Card a_card) {
		return GetSlots().Find(s => GetCard(s) == a_card);
	}

	/// <summary>
	/// The card takes the slot, its capacity acts, then it takes the weaker cards of the other
	/// player next to it, and each card taken goes on with a combo.
	/// </summary>
	public void Put(GameObject a_card, PlayerId a_owner, CG_Slot a_slot) {
		CG_Card card = a_card.GetComponent<CG_Card>();
		a_card.transform.SetParent(transform);
		a_card.transform.position = GetSlotPosition(a_slot);
		card.SetOwner(a_owner);
		cards[a_slot.x, a_slot.y] = card;
		if (!isSimulation) {
			card.Invocate();
			card.EnableCardZoom(true);
		}
		UseCapacity(card, a_slot);
		nbOfCardsTaken = 0;
		TakeNeighbours(card, a_slot, 1);
	}

	private void TakeNeighbours(CG_Card a_card, CG_Slot a_slot, int a_comboStep) {
		List<CG_Card> takenCards = new List<CG_Card>();
		foreach (KeyValuePair<Direction, CG_Card> neighbour in GetNeighbours(a_slot)) {
			if (neighbour.Value.owner != a_card.owner && a_card.IsStronger(neighbour.Value, neighbour.Key)) {
				neighbour.Value.takenDirection = Constants.GetOppositeDirection(neighbour.Key);
				neighbour.Value.ChangeOwner(a_comboStep);
				nbOfCardsTaken++;
				takenCards.Add(neighbour.Value);
			}
		}
		foreach (CG_Card takenCard in takenCards) {
			if (takenCard.GetSpecialFeature() == SpecialFeature.COMBO_BREAKER) {
				takenCard.DisplaySpecialFeature();
			} else {
				TakeNeighbours(takenCard, GetSlotOf(takenCard), a_comboStep + 1);
			}
		}
	}

	private void UseCapacity(CG_Card a_card, CG_Slot a_slot) {
		List<CG_Card> opponents = new List<CG_Card>();
		List<CG_Card> friends = new List<CG_Card>();
		foreach (CG_Card neighbour in GetNeighbours(a_slot).Values) {
			(neighbour.owner == a_card.owner ? friends : opponents).Add(neighbour);
		}
		switch (a_card.GetSpecialFeature()) {
			case SpecialFeature.CHARGE:
				a_card.IncreaseValues(1);
				break;
			case SpecialFeature.UNCHARGE:
				opponents.ForEach(c => c.IncreaseValues(-1));
				break;
			case SpecialFeature.POWERFULL:
				a_card.SetPowerfull(true, !isSimulation);
				break;
			case SpecialFeature.UNBEATABLE:
				a_card.SetUnbeatable(true, !isSimulation);
				break;
			case SpecialFeature.CONFUSE:
				opponents.ForEach(c => c.TurnValues());
				break;
			case SpecialFeature.CRAZY:
				opponents.ForEach(c => c.InvertValues());
				break;
			case SpecialFeature.FRIENDLY:
				friends.ForEach(c => c.IncreaseValues(1));
				break;
			case SpecialFeature.HATE:
				opponents.ForEach(c => c.IncreaseValues(-2));
				break;
			case SpecialFeature.CORRUPTION:
				opponents.ForEach(c => c.IncreaseValues(-3));
				break;
			case SpecialFeature.BRAVERY:
				a_card.IncreaseValues(2);
				break;
			case SpecialFeature.TREATMENT:
				friends.ForEach(c => c.IncreaseValues(2));
				break;
			case SpecialFeature.ABUNDANCE:
				friends.ForEach(c => c.IncreaseValues(3));
				break;
			case SpecialFeature.BLESSING:
				a_card.IncreaseValues(9);
				break;
		}
		switch (a_card.GetSpecialFeature()) {
			case SpecialFeature.CONFUSE:
			case SpecialFeature.CRAZY:
			case SpecialFeature.FRIENDLY:
			case SpecialFeature.HATE:
			case SpecialFeature.CORRUPTION:
				a_card.DisplaySpecialFeature();
				break;
		}
	}

	/// <summary>
	/// The cards taken by the last Put, combos included.
	/// </summary>
	public int GetNbOfCardsTaken() {
		return nbOfCardsTaken;
	}

	/// <summary>
	/// A new board with the same walls and copies of the cards, with their current values and owners.
	/// </summary>
	public CG_Board Copy() {
		CG_Board board = GOFactory.instance.MakeABoard().GetComponent<CG_Board>();
		board.walls.SetConfiguration(walls.GetConfiguration());
		foreach (CG_Slot slot in GetSlots()) {
			if (!IsSlotEmpty(slot)) {
				CG_Card card = ((GameObject)Instantiate(GetCard(slot).gameObject)).GetComponent<CG_Card>();
				card.transform.SetParent(board.transform);
				board.cards[slot.x, slot.y] = card;
			}
		}
		return board;
	}

	/// <summary>
	/// The board is hidden, and what is put on it plays no invocation and turns on no collider.
	/// </summary>
	public void SetBoardForSimulation() {
		isSimulation = true;
		gameObject.SetActive(false);
	}

	public bool CanReceiveACard(int a_cardIndex, Vector3 a_position) {
		CG_Slot slot = GetSlotAt(a_position);
		return CG_GameManager.instance.IsPlayerTurn() && slot != null && IsSlotEmpty(slot);
	}

	public void ReceiveCard(GameObject a_card, Vector3 a_position) {
		CG_GameManager.instance.PlayPlayerCard(a_card, GetSlotAt(a_position));
	}
}
