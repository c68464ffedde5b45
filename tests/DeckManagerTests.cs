/*
 * Drives the deck-manager scene with simulated mouse drags, clicks and button presses, then checks
 * the saved deck, the order of cards in the rows and what the scene shows. Positions are screen
 * points: drags start on the collection row of thumbs at y = 430, and the deck's five slots lie at
 * y = 620, with s_SlotX giving their x. Deck reads the saved deck back, Row lists a row's cards by
 * name, and ThumbX finds a thumb's current x so that a drag starts on it wherever the row has
 * scrolled. Load, Shown, DragAndDrop and printed come from the Game base class.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DeckManagerTests : Game
{
	// The deck's slots, at y = 620; slot i takes cards up to level i + 1.
	static readonly float[] s_SlotX = { 240, 440, 640, 840, 1040 };

	/// <summary>
	/// Slot indices 0 to 4 in order; -1 marks an empty slot, as the tests below expect after a card
	/// leaves.
	/// </summary>
	static int[] Deck()
	{
		int[] deck = new int[5];
		for (int i = 0; i < 5; i++)
			deck[i] = UserDeck.GetInstance().GetCardIndex(i);
		return deck;
	}

	static List<string> Row(string a_row)
	{
		List<string> cards = new List<string>();
		// Children in sibling order, so the list follows the order the row shows; each child is
		// named by its card id.
		Transform row = GameObject.Find(a_row).transform;
		for (int i = 0; i < row.childCount; i++)
			cards.Add(row.GetChild(i).name);
		return cards;
	}

	/// <summary>
	/// Where a card lies in the collection row.
	/// </summary>
	static float ThumbX(int a_cardId)
	{
		// Position is the world x, which in the stub adds the row's own x, so it follows the row's
		// scroll.
		return GameObject.Find("CardList").transform.FindChild(a_cardId.ToString()).position.x;
	}

	[Fact]
	public void ACardDraggedOntoASlotJoinsTheDeck()
	{
		UserCards.instance.AddCard(1);
		Load("DeckManager");
		Assert.Equal("Canvas/Quantity (640, 510) \"x1\"", Shown("Canvas/Quantity"));
		// Card 1 goes onto slot 1 and replaces card 2, giving two copies of card 1 in the deck.
		DragAndDrop(ThumbX(1), 430, s_SlotX[1], 620);
		Assert.Equal(new[] { 1, 1, 3, 4, 5 }, Deck());
		Assert.Equal("Deck/Slot1 (440, 620) card_01_tb", Shown("Deck/Slot1"));
		Assert.Equal("Canvas/Quantity (640, 510) \"x0\"", Shown("Canvas/Quantity"));
		Assert.Contains("sound: drop", printed);
	}

	[Fact]
	public void ACardNotAllowedInASlotIsRefusedWithItsMessage()
	{
		UserCards.instance.AddCard(6);
		Load("DeckManager");
		// Each entry is card id, slot index and the expected popup: card 3 is too high a level for
		// slot 0, card 2 already sits in slot 1, and card 6 would be a second card with a
		// capacity.
		string[][] refusals = {
			new[] { "3", "0", "Canvas/MessagePopup/Message (640, 360) \"This card's level is too high for this slot.\"" },
			new[] { "2", "0", "Canvas/MessagePopup/Message (640, 360) \"You have no more copies of this card.\"" },
			new[] { "6", "1", "Canvas/MessagePopup/Message (640, 360) \"Your deck may hold only one card with a capacity.\"" },
		};
		foreach (string[] refusal in refusals)
		{
			DragAndDrop(ThumbX(int.Parse(refusal[0])), 430, s_SlotX[int.Parse(refusal[1])], 620);
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Deck());
			Assert.Equal(refusal[2], Shown("Canvas/MessagePopup/Message"));
		}
		// The same card 6 is taken in slot 2, where it replaces card 3, so the capacity refusal
		// depends on what the deck keeps, not on card 6 alone.
		DragAndDrop(ThumbX(6), 430, s_SlotX[2], 620);
		Assert.Equal(new[] { 1, 2, 6, 4, 5 }, Deck());
	}

	[Fact]
	public void ASlotsCardMovesToAnotherSlotOrLeavesTheDeck()
	{
		Load("DeckManager");
		// Moving slot 0's card onto slot 4 does not swap: card 5 leaves the deck and slot 0 is
		// empty, showing only its frame.
		DragAndDrop(s_SlotX[0], 620, s_SlotX[4], 620);
		Assert.Equal(new[] { -1, 2, 3, 4, 1 }, Deck());
		Assert.Equal("Deck/Slot0/Cadre (240, 620) card_borders_0", Shown("Deck/Slot0/Cadre"));
		Assert.Null(Shown("Deck/Slot0"));
		Assert.Equal("Deck/Slot4 (1040, 620) card_01_tb", Shown("Deck/Slot4"));
		// Dropping at (640, 300), off both rows, takes the card out of the deck; dragging from the
		// now empty slot 0 changes nothing.
		DragAndDrop(s_SlotX[4], 620, 640, 300);
		Assert.Equal(new[] { -1, 2, 3, 4, -1 }, Deck());
		DragAndDrop(s_SlotX[0], 620, s_SlotX[4], 620);
		Assert.Equal(new[] { -1, 2, 3, 4, -1 }, Deck());

		Load("CardGame");
		// The game deck holds only the three filled slots; empty slots are skipped.
		Assert.Equal(new[] { 2, 3, 4 }, CG_GameManager.instance.playerDeck.GetCards().ConvertAll(c => c.index).ToArray());
	}

	[Fact]
	public void FiltersChangeBothRows()
	{
		Load("DeckManager");
		Assert.Equal(20, Row("CardList").Count);
		Assert.Equal(new[] { "1", "2", "6", "11", "3" }, Row("CardList").GetRange(0, 5));
		Engine.Press("Filters");
		// The wait lets the filter panel slide in to x = 1150 before its buttons are pressed.
		Engine.Wait(1.1f);
		Assert.Equal(1150, GameObject.Find("FilterPanel").transform.position.x);
		Engine.Press("Level2");
		Assert.Equal(new[] { "3", "4", "7", "8", "18" }, Row("CardList"));
		Assert.Equal(Row("CardList"), Row("CardSelected"));
		Engine.Press("Capacity");
		Assert.Equal(new[] { "3", "7", "8", "18" }, Row("CardList"));
		// A second press turns Level2 off, so only Capacity still filters: 14 cards, still without
		// card 19.
		Engine.Press("Level2");
		Assert.Equal(14, Row("CardSelected").Count);
		Assert.DoesNotContain("19", Row("CardSelected"));
	}

	[Fact]
	public void AFlungRowStopsAtItsLastCardAndThePreviewsFollow()
	{
		Load("DeckManager");
		Engine.MouseDown(600, 430);
		Engine.MouseDrag(500, 430);
		Engine.MouseDrag(-490, 430);
		Engine.MouseDrag(-510, 430);
		Engine.MouseUp(-510, 430);
		Engine.Wait(2);
		// 20 thumbs of 100 and 20 between, in a row 1280 wide; previews of 300.
		Assert.Equal(-1100, GameObject.Find("CardList").transform.position.x);
		// Thumbs move 120 per card (100 wide plus 20 between) and previews 300, so the preview
		// row's x is the thumb row's x times 2.5, here -2750.
		Assert.Equal(-1100 * 300 / 120, GameObject.Find("CardSelected").transform.position.x);
	}

	[Fact]
	public void APreviewOpensItsDetailsOrItsSecretFile()
	{
		Load("DeckManager");
		Engine.Step();
		// The first click, on a preview's lower part, opens no secret file; the same height later
		// opens card 4's, whose description is not empty.
		Engine.MouseDown(150, 40);
		Engine.MouseUp(150, 40);
		Assert.Null(Shown("Canvas/SecretFile/CloseSecretFile"));
		Engine.Press("Level2");
		Engine.Step();
		Engine.MouseDown(450, 170);
		Engine.MouseUp(450, 170);
		Assert.Equal("Canvas/CardDetails/Name (640, 280) \"Salt Wraith (Level 2)\"", Shown("Canvas/CardDetails/Name"));
		Engine.Press("CloseDetails");
		Engine.MouseDown(450, 40);
		Engine.MouseUp(450, 40);
		Assert.Null(Shown("Canvas/CardDetails/Name"));
		Assert.Equal("Canvas/SecretFile/Content (640, 360) \"" + CardManager.instance.getCard(4).description + "\"", Shown("Canvas/SecretFile/Content"));
	}

	[Fact]
	public void ACardNotOwnedShowsLockedAndDoesNotOpen()
	{
		Load("DeckManager");
		Engine.Step();
		// Card 6 has no copies at the start, so its thumb carries a Lock child and clicking it
		// opens no details, unlike owned card 1.
		Assert.NotNull(Shown("CardList/6/Lock"));
		Assert.Null(Shown("CardList/1/Lock"));
		Engine.MouseDown(ThumbX(6), 430);
		Engine.MouseUp(ThumbX(6), 430);
		Assert.Null(Shown("Canvas/CardDetails/Name"));
		Engine.MouseDown(ThumbX(1), 430);
		Engine.MouseUp(ThumbX(1), 430);
		Assert.Equal("Canvas/CardDetails/Name (640, 280) \"Lantern Moth (Level 1)\"", Shown("Canvas/CardDetails/Name"));
	}
}
