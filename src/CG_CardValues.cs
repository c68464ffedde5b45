/*
 * Draws a card's four side values as sprites, either at once or by way of an Animator state. The
 * values come from the linked card's Get* accessors, so mode overrides show instead of the stored
 * numbers.
 */
using UnityEngine;

public class CG_CardValues : MonoBehaviour {

	public CG_Card card;

	public SpriteRenderer topValueSprite;
	public SpriteRenderer rightValueSprite;
	public SpriteRenderer bottomValueSprite;
	public SpriteRenderer leftValueSprite;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// With fade, only the Animator changes here: any pending "Appear" trigger is cleared, so it
	/// cannot fire after "Update". Without fade, the sprites are swapped at once.
	/// </summary>
	public void UpdateValues(bool a_withFade) {
		if (a_withFade) {
			gameObject.GetComponent<Animator>().ResetTrigger("Appear");
			gameObject.GetComponent<Animator>().SetTrigger("Update");
		} else {
			OnValuesHidden();
		}
	}

	/// <summary>
	/// Takes each sprite from CardManager.GetSpriteValue, keyed by the value the card reports now.
	/// </summary>
	public void OnValuesHidden() {
		topValueSprite.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSpriteValue(card.GetTop());
		rightValueSprite.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSpriteValue(card.GetRight());
		bottomValueSprite.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSpriteValue(card.GetBottom());
		leftValueSprite.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSpriteValue(card.GetLeft());
	}

	/// <summary>
	/// CG_Card.Invocate calls this when the card first appears.
	/// </summary>
	public void StartAppearAnimation() {
		gameObject.GetComponent<Animator>().SetTrigger("Appear");
	}
}
