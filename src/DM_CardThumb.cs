/*
 * Shows one card thumbnail and loads its sprites only while its x position is inside a screen
 * band. SetCardData stores the card and enables clicks. Load copies the index and draws the
 * background, border, special-rule marker and lock state. Update calls Load or Unload as the
 * thumbnail moves in or out of the band.
 */
using UnityEngine;

public class DM_CardThumb : MonoBehaviour {

	public GameObject background;
	public GameObject cadre;
	public GameObject specialRule;
	public GameObject lockImage;

    private bool isCardDetailsEnabled;
    private CardData data = null;
    private bool isLoaded;
    private int index=-1;

    void Start() {
        isLoaded = false;
		EnableCardDetails(true);
	}

    /// <summary>
    /// The band excludes its ends, so a thumbnail at x of -200 or 1280 counts as outside.
    /// </summary>
    void Update() {
        if (transform.position.x > -200f && transform.position.x < 1280f)
        {
            if (data!=null && !isLoaded)
            {
                Load();
            }
        } else if (isLoaded)
        {
            Unload();
        }
    }


	public void OnMouseUp() {
		if (isCardDetailsEnabled)
        {
            // index is set only in Load, so a thumbnail whose data is not yet loaded passes -1.
            DeckManager.instance.showSelectedCard(index);
        }

    }

	public void SetCardData(int a_cardIndex, bool autoload = true) {
		// Zero or a negative index clears the thumbnail and disables clicks.
		if(a_cardIndex>0)
        {
            SetCardData(CardManager.instance.getCard(a_cardIndex));
            EnableCardDetails(true);
            if (autoload)
                Load();
        }
		else
        {
            index = -1;
            data = null;
            EnableCardDetails(false);
            background.GetComponent<SpriteRenderer>().sprite = null;

            specialRule.SetActive(false);
		}
	}

	private void SetCardData(CardData a_data)
    {
        data = a_data;
    }

	private void Load()
    {
        index = data.index;

        background.GetComponent<SpriteRenderer>().enabled = true;
        background.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSprite(data.index, true);
        
        cadre.SetActive(true);
        cadre.GetComponent<SpriteRenderer>().sprite = CardManager.GetBorderSprite(data.level);
        

        specialRule.SetActive(true);
        if (data.specialFeature == CardGameTypes.SpecialFeature.NONE)
        {
            specialRule.SetActive(false);
        }

        // The card is shown locked when the user holds zero copies.
        if (UserCards.instance.GetCardQuantity(data.index) == 0)
            Lock();
        else
            Unlock();
        isLoaded = true;
	}

	/// <summary>
	/// Data is kept so Update can reload, and the lock image and special-rule marker keep their
	/// state.
	/// </summary>
	public void Unload() {
        isLoaded = false;
        background.GetComponent<SpriteRenderer>().sprite = null;
        background.GetComponent<SpriteRenderer>().enabled = false;
        cadre.SetActive(false);
	}

	public void EnableCardDetails(bool a_enabled) {
		isCardDetailsEnabled = a_enabled;
	}

	public int GetIndex() {
		return index;
	}

	public void Lock(){
		lockImage.SetActive(true);
	}
	public void Unlock()
	{
		lockImage.SetActive(false);
	}
}
