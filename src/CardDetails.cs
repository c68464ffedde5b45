/*
 * Fills a card detail view: SetCard looks up the card by index, shows its name with the localized
 * level, loads its picture from Resources, turns each side's number into a sprite, and shows the
 * star and rule panel only for cards with a special feature.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays details about a given card.
/// </summary>
public class CardDetails : MonoBehaviour 
{
	public Image cardImage;
	public Image leftValue;
	public Image topValue;
	public Image rightValue;
	public Image bottomValue;
	public Image star;
	public Text cardName;
	public GameObject specialRulePanel;
	public Text specialRule;
	// Use this for initialization
	void Start () {
	}

	
	// Update is called once per frame
	void Update () {
	}

	public void SetCard(int a_cardIndex)
	{
		CardData card = CardManager.instance.getCard (a_cardIndex);
		cardName.text = card.name + " (" + I18nFinder.GetLocalizedString("Level") + " " + card.level + ")";
		// If no sprite exists at this Resources path, the as-cast leaves cardImage.sprite null.
		string imgPath = "Sprites/Cards/" + card.image;
		cardImage.sprite = Resources.Load (imgPath, typeof(Sprite)) as Sprite;
		topValue.sprite = CardManager.instance.GetSpriteValue (card.top);
		rightValue.sprite = CardManager.instance.GetSpriteValue (card.right);
		bottomValue.sprite = CardManager.instance.GetSpriteValue (card.bottom);
		leftValue.sprite = CardManager.instance.GetSpriteValue (card.left);

		// Both branches set the star and panel, so a view reused for another card never keeps the
		// previous card's state.
		if (card.specialFeature == CardGameTypes.SpecialFeature.NONE) 
		{
			star.gameObject.SetActive(false);
			specialRulePanel.SetActive(false);
		} 
		else
		{
			star.gameObject.SetActive(true);
			specialRulePanel.SetActive (true);
			specialRule.text = Constants.GetSpecialRulesDescription(card.specialFeature);
		}
	}
}
