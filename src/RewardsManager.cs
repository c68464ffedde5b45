/*
 * Shows one card picked from all cards on Start, shows the Collect button once the appear
 * animation event arrives, stores the card on Collect, then fades to the main menu after the
 * disappear event.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rewards screen: a card drawn at random appears, Collect adds it to the player's cards.
/// </summary>
public class RewardsManager : MonoBehaviour {

	public static RewardsManager instance { get; private set; }

	public CardDetails rewardCard;
	public GameObject collectButton;

	private int cardId;

	void Awake () {
		instance = this;
	}

	void Start () {
		collectButton.SetActive(false);
		List<CardData> cards = CardManager.instance.GetCards();
		// The integer Range excludes its upper bound, so every index from 0 to Count - 1 can come
		// up.
		cardId = cards[Random.Range(0, cards.Count)].index;
		rewardCard.SetCard(cardId);
		rewardCard.GetComponent<Animator>().SetTrigger("Appear");
	}

	public void OnCardAppearAnimationFinished() {
		collectButton.SetActive(true);
	}

	public void Collect() {
		collectButton.SetActive(false);
		UserCards.instance.AddCard(cardId);
		rewardCard.GetComponent<Animator>().SetTrigger("Disappear");
	}

	public void OnCardDisappearAnimationFinished() {
		ScreenFader.GetInstance().EndScene("MainMenu");
	}
}
