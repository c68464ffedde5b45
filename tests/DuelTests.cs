/*
 * Checks the card duel's rules on fresh boards, then plays the running "CardGame" scene with
 * simulated mouse and keys. NewBoard, Put and Sides build a board with a wall setup, place a card
 * by index for an owner at grid coordinates, and read its four sides, so owners and side values
 * can be compared after each put. The scene tests first wait with WaitForPlayerTurn until the
 * player's deck scroll is enabled. They then drag from (100, -40), where the deck's first card
 * lies, to a slot's position and check decks, captions, sounds and the scene reached.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

using CardGameTypes;

public class DuelTests : Game
{
	/// <summary>
	/// The duel scene, with a board of its own for the rules to be tried on.
	/// </summary>
	CG_Board NewBoard(WallsConfiguration a_walls)
	{
		Load("CardGame");
		CG_Board board = GOFactory.instance.MakeABoard().GetComponent<CG_Board>();
		// The walls are set before any card is put, because a capture is settled as the card is
		// put (see AWallStopsACapture).
		board.walls.SetConfiguration(a_walls);
		return board;
	}

	static CG_Card Put(CG_Board a_board, int a_cardId, PlayerId a_owner, int a_x, int a_y)
	{
		GameObject card = GOFactory.instance.MakeACard();
		// The data is set before the board takes the card, so any capture made by a_board.Put uses
		// this card's real sides.
		card.GetComponent<CG_Card>().SetCardData(a_cardId);
		a_board.Put(card, a_owner, new CG_Slot(a_x, a_y));
		return card.GetComponent<CG_Card>();
	}

	static int[] Sides(CG_Card a_card)
	{
		// Order is top, right, bottom, left, the same order as the side arrays in
		// CapacitiesActWhenTheirCardIsPut.
		return new[] { a_card.GetTop(), a_card.GetRight(), a_card.GetBottom(), a_card.GetLeft() };
	}

	[Fact]
	public void ACardTakesWeakerNeighboursAndCombosGoOnUntilAComboBreaker()
	{
		CG_Board board = NewBoard(WallsConfiguration.CONF_1);
		CG_Card taken = Put(board, 2, PlayerId.PLAYER2, 0, 0);
		CG_Card comboTaken = Put(board, 1, PlayerId.PLAYER2, 0, 1);
		CG_Card stronger = Put(board, 19, PlayerId.PLAYER2, 2, 0);
		// Card 20 at (1,0) beats card 2 on its left but not card 19 on its right; card 2, now the
		// player's, then takes card 1 below it as a combo.
		Put(board, 20, PlayerId.PLAYER1, 1, 0);
		Assert.Equal(new[] { PlayerId.PLAYER1, PlayerId.PLAYER1, PlayerId.PLAYER2 }, new[] { taken.owner, comboTaken.owner, stronger.owner });
		// The new card sits at the right of the taken one.
		Assert.Equal(Direction.RIGHT, taken.takenDirection);
		Assert.Equal(Sides(taken), Sides(taken.Copy()));
		Assert.Equal(2, board.GetNbOfCardsTaken());
		// Nine slots minus the four cards put leaves 5 free.
		Assert.Equal(5, board.GetFreeSlots().Count);
		Assert.False(board.IsSlotEmpty(new CG_Slot(1, 0)));

		board = NewBoard(WallsConfiguration.CONF_1);
		// Card 18 is taken, but the combo stops with it, so card 1 below stays the computer's and
		// only one capture is counted.
		CG_Card breaker = Put(board, 18, PlayerId.PLAYER2, 0, 0);
		comboTaken = Put(board, 1, PlayerId.PLAYER2, 0, 1);
		Put(board, 20, PlayerId.PLAYER1, 1, 0);
		Assert.Equal(new[] { PlayerId.PLAYER1, PlayerId.PLAYER2 }, new[] { breaker.owner, comboTaken.owner });
		Assert.Equal(1, board.GetNbOfCardsTaken());
		// The sound line is only printed after a short wait.
		Engine.Wait(0.1f);
		Assert.Contains("sound: capacity", printed);
	}

	[Fact]
	public void AWallStopsACapture()
	{
		foreach (WallsConfiguration walls in new[] { WallsConfiguration.CONF_1, WallsConfiguration.CONF_2 })
		{
			CG_Board board = NewBoard(walls);
			CG_Card card = Put(board, 2, PlayerId.PLAYER2, 0, 1);
			Put(board, 20, PlayerId.PLAYER1, 1, 1);
			// With CONF_1, card 20 at (1,1) takes card 2 at (0,1); CONF_2 puts a wall on the right
			// of (0,1), so card 2 stays the computer's.
			Assert.Equal(walls == WallsConfiguration.CONF_1 ? PlayerId.PLAYER1 : PlayerId.PLAYER2, card.owner);
			Assert.Equal(walls == WallsConfiguration.CONF_2, board.IsThereAWall(new CG_Slot(0, 1), Direction.RIGHT));
		}
	}

	[Fact]
	public void CapacitiesActWhenTheirCardIsPut()
	{
		// card, its sides, the opponent's on its left, the friend's on its right (both start as card 1: 3 2 1 4)
		object[][] cases = {
			new object[] { 3, new[] { 5, 4, 3, 4 }, new[] { 3, 2, 1, 4 }, new[] { 3, 2, 1, 4 } },
			new object[] { 6, new[] { 2, 3, 4, 3 }, new[] { 2, 1, 1, 3 }, new[] { 3, 2, 1, 4 } },
			new object[] { 9, new[] { 0, 0, 0, 0 }, new[] { 3, 2, 1, 4 }, new[] { 3, 2, 1, 4 } },
			new object[] { 8, new[] { 5, 2, 3, 5 }, new[] { 4, 3, 2, 1 }, new[] { 3, 2, 1, 4 } },
			new object[] { 10, new[] { 4, 7, 3, 5 }, new[] { 7, 8, 9, 6 }, new[] { 3, 2, 1, 4 } },
			new object[] { 11, new[] { 3, 3, 3, 3 }, new[] { 3, 2, 1, 4 }, new[] { 4, 3, 2, 5 } },
			new object[] { 12, new[] { 7, 2, 6, 4 }, new[] { 1, 1, 1, 2 }, new[] { 3, 2, 1, 4 } },
			new object[] { 13, new[] { 6, 6, 5, 7 }, new[] { 1, 1, 1, 1 }, new[] { 3, 2, 1, 4 } },
			new object[] { 14, new[] { 9, 7, 9, 6 }, new[] { 3, 2, 1, 4 }, new[] { 3, 2, 1, 4 } },
			new object[] { 15, new[] { 5, 7, 4, 6 }, new[] { 3, 2, 1, 4 }, new[] { 5, 4, 3, 6 } },
			new object[] { 16, new[] { 8, 6, 7, 8 }, new[] { 3, 2, 1, 4 }, new[] { 6, 5, 4, 7 } },
			new object[] { 17, new[] { 9, 9, 0, 9 }, new[] { 3, 2, 1, 4 }, new[] { 3, 2, 1, 4 } },
			new object[] { 18, new[] { 4, 4, 5, 2 }, new[] { 3, 2, 1, 4 }, new[] { 3, 2, 1, 4 } },
		};
		// Each case puts the opponent's card 1 at (0,0) and the friend's at (2,0), then the
		// capacity card between them at (1,0). For card 6, the opponent's 3 2 1 4 becomes 2 1 1 3:
		// each side loses one, and 1 stays at 1.
		foreach (object[] capacity in cases)
		{
			CG_Board board = NewBoard(WallsConfiguration.CONF_1);
			CG_Card opponent = Put(board, 1, PlayerId.PLAYER2, 0, 0);
			CG_Card friend = Put(board, 1, PlayerId.PLAYER1, 2, 0);
			CG_Card card = Put(board, (int)capacity[0], PlayerId.PLAYER1, 1, 0);
			Assert.Equal(new[] { capacity[1], capacity[2], capacity[3] }, new object[] { Sides(card), Sides(opponent), Sides(friend) });
		}
		// Card 7, put alone on a fresh board, turns three of its sides to 10.
		CG_Card powerfull = Put(NewBoard(WallsConfiguration.CONF_1), 7, PlayerId.PLAYER1, 1, 0);
		Assert.Equal(3, System.Array.FindAll(Sides(powerfull), v => v == 10).Length);
	}

	[Fact]
	public void TheComputerChoosesTheBlowThatTakesMost()
	{
		CG_Board board = NewBoard(WallsConfiguration.CONF_1);
		// The player's card 2 sits at (0,0), and the computer's deck is cut down to cards 1 and
		// 20.
		Put(board, 2, PlayerId.PLAYER1, 0, 0);
		CG_Deck deck = CG_GameManager.instance.computerDeck;
		// The cards are copied to a new list, as removing from the deck while looping over it
		// directly would change what is being enumerated.
		foreach (CardData card in new List<CardData>(deck.GetCards()))
			deck.RemoveCard(card.index);
		deck.AddCard(1);
		deck.AddCard(20);
		CG_Blow blow = new CG_AI().GetBestBlow(deck, board, 5);
		Assert.Equal(20, blow.card.index);
		// Both slots next to card 2, at its right and below it, let card 20 take it, so either may
		// be chosen.
		Assert.True(blow.slot.IsEqualTo(new CG_Slot(1, 0)) || blow.slot.IsEqualTo(new CG_Slot(0, 1)));
		// The search leaves the board as it was, with only the one card on it.
		Assert.Equal(8, board.GetFreeSlots().Count);

		// On an empty board no blow takes a card: the cheapest slot, where only card 1's right side (2)
		// faces the board's edge, wins the tie.
		CG_Board empty = GOFactory.instance.MakeABoard().GetComponent<CG_Board>();
		empty.walls.SetConfiguration(WallsConfiguration.CONF_1);
		deck.RemoveCard(20);
		blow = new CG_AI().GetBestBlow(deck, empty, 5);
		Assert.True(blow.slot.IsEqualTo(new CG_Slot(0, 1)));
	}

	static ScrollWithDragAndDrop PlayerScroll()
	{
		return CG_GameManager.instance.playerDeck.GetComponent<ScrollWithDragAndDrop>();
	}

	/// <summary>
	/// Until the player may drag a card, or the duel is over.
	/// </summary>
	static void WaitForPlayerTurn()
	{
		CG_GameManager manager = CG_GameManager.instance;
		// At most 200 steps, so a turn that never comes ends the wait instead of hanging the test.
		for (int i = 0; i < 200 && !PlayerScroll().isScrollEnabled && !manager.victory.activeSelf && !manager.gameOver.activeSelf; i++)
			Engine.Step();
	}

	[Fact]
	public void ACardDroppedOnATakenSlotGoesBackToTheDeck()
	{
		Load("CardGame");
		WaitForPlayerTurn();
		CG_Deck deck = CG_GameManager.instance.playerDeck;
		// The drop at (640, 400) aims at slot (1,1), which is filled here beforehand.
		Put(CG_Board.instance, 19, PlayerId.PLAYER2, 1, 1);
		int cards = deck.GetNbOfCards();
		DragAndDrop(100, -40, 640, 400);
		Assert.Equal(cards, deck.GetNbOfCards());
		Assert.Equal(cards, deck.transform.childCount);
		// The card goes back into the deck, first again at x 100, and the slot keeps card 19.
		Assert.Equal(100, deck.transform.GetChild(0).position.x);
		Assert.Equal(19, CG_Board.instance.GetCard(new CG_Slot(1, 1)).GetIndex());
	}

	[Fact]
	public void ADuelIsPlayedToItsEndWithTheSavedDeck()
	{
		// The saved deck is changed before the scene loads, so the duel starts with it.
		UserDeck.GetInstance().SetCardIndex(20, 4);
		UserDeck.GetInstance().SetCardIndex(-1, 1);
		Load("CardGame");
		CG_GameManager manager = CG_GameManager.instance;
		Assert.Equal(new[] { 1, 3, 4, 20 }, manager.playerDeck.GetCards().ConvertAll(c => c.index).ToArray());
		Assert.Equal(5, manager.computerDeck.GetNbOfCards());
		int playerCards = 0;
		int computerCards = 0;
		while (!manager.victory.activeSelf && !manager.gameOver.activeSelf)
		{
			WaitForPlayerTurn();
			// The scroll is not enabled when the wait ended because the duel is over.
			if (PlayerScroll().isScrollEnabled)
			{
				CG_Slot slot = CG_Board.instance.GetFreeSlots()[0];
				Vector3 position = CG_Board.instance.GetSlotPosition(slot);
				int cards = manager.playerDeck.GetNbOfCards();
				DragAndDrop(100, -40, position.x, position.y);
				Assert.Equal(cards - 1, manager.playerDeck.GetNbOfCards());
				Assert.False(CG_Board.instance.IsSlotEmpty(slot));
			}
			// The counts are redone from zero each round, so after the loop they hold the final
			// board.
			playerCards = computerCards = 0;
			for (int i = 0; i < 9; i++)
			{
				// i % 3 gives the column and i / 3 the row, so the nine values of i visit every
				// slot once.
				CG_Card card = CG_Board.instance.GetCard(new CG_Slot(i % 3, i / 3));
				playerCards += card != null && card.owner == PlayerId.PLAYER1 ? 1 : 0;
				computerCards += card != null && card.owner == PlayerId.PLAYER2 ? 1 : 0;
			}
		}
		// The duel ends either with a full board or with one card left across both decks.
		Assert.True(playerCards + computerCards == 9 || manager.playerDeck.GetNbOfCards() + manager.computerDeck.GetNbOfCards() == 1);
		Assert.Equal(playerCards > computerCards, manager.victory.activeSelf);
		Engine.Wait(3);
		// After 3 seconds a win leads to Rewards and anything else to the main menu.
		Assert.Equal(playerCards > computerCards ? "Rewards" : "MainMenu", Engine.sceneName);
	}

	[Fact]
	public void ATappedCardShowsItsDetails()
	{
		Load("CardGame");
		WaitForPlayerTurn();
		CG_Slot slot = CG_Board.instance.GetFreeSlots()[0];
		Vector3 position = CG_Board.instance.GetSlotPosition(slot);
		DragAndDrop(100, -40, position.x, position.y);
		CardData card = CardManager.instance.getCard(CG_Board.instance.GetCard(slot).GetIndex());
		// A tap is a press and a release at the same point.
		Engine.MouseDown(position.x, position.y);
		Engine.MouseUp(position.x, position.y);
		Assert.Equal("Canvas/CardDetails/Name (640, 280) \"" + card.name + " (Level " + card.level + ")\"", Shown("Canvas/CardDetails/Name"));
		Engine.Press("CloseDetails");
		Assert.Null(Shown("Canvas/CardDetails/Name"));
		WaitForPlayerTurn();
		CG_Slot computerSlot = null;
		// Any filled slot other than the player's holds the computer's card, and the last one
		// found is kept.
		for (int i = 0; i < 9; i++)
			if ((i % 3 != slot.x || i / 3 != slot.y) && CG_Board.instance.GetCard(new CG_Slot(i % 3, i / 3)) != null)
				computerSlot = new CG_Slot(i % 3, i / 3);
		position = CG_Board.instance.GetSlotPosition(computerSlot);
		card = CardManager.instance.getCard(CG_Board.instance.GetCard(computerSlot).GetIndex());
		Engine.MouseDown(position.x, position.y);
		Engine.MouseUp(position.x, position.y);
		Assert.Equal("Canvas/CardDetails/Name (640, 280) \"" + card.name + " (Level " + card.level + ")\"", Shown("Canvas/CardDetails/Name"));
	}

	[Fact]
	public void EscapeAsksToQuit()
	{
		Load("CardGame");
		Engine.KeyDown(KeyCode.Escape);
		// Escape pauses the game with a time scale of 0 until No is pressed.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Canvas/QuitPopup (640, 400) \"Are you sure?\"", Shown("Canvas/QuitPopup"));
		Engine.Press("No");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Shown("Canvas/QuitPopup"));
		Engine.KeyDown(KeyCode.Escape);
		Engine.Press("Yes");
		Engine.Wait(1.1f);
		Assert.Equal("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void AWonDuelLeadsToTheRewardsWhereCollectAddsTheCard()
	{
		Load("CardGame");
		// The victory object is shown directly, without a duel being played.
		CG_GameManager.instance.victory.SetActive(true);
		Engine.Wait(3);
		Assert.Equal("Rewards", Engine.sceneName);
		Assert.Contains("sound: victory", printed);
		// Collect cannot be pressed before the reward card is shown, and Press returns false.
		Assert.False(Engine.Press("Collect"));
		Engine.Wait(1.1f);
		string name = Shown("Canvas/RewardCard/Name");
		// The reward is found by the card name inside the shown caption, which is quoted and
		// followed by " (".
		CardData card = CardManager.instance.GetCards().Find(c => name.Contains("\"" + c.name + " ("));
		int owned = UserCards.instance.GetCardQuantity(card.index);
		Assert.True(Engine.Press("Collect"));
		Assert.Equal(owned + 1, UserCards.instance.GetCardQuantity(card.index));
		Engine.Wait(2);
		Assert.Equal("MainMenu", Engine.sceneName);
	}
}
