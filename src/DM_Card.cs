/*
 * Shows one catalog card in a scrolling collection, with artwork, values, name and level, a lock
 * and a secret-file button. Update calls AutoLoad on every frame, which loads the visuals when the
 * card's x position is inside a window and unloads them outside it. This keeps only nearby cards'
 * artwork in memory. Nothing happens until SetCardData has given the card its data.
 */
using UnityEngine;

public class DM_Card : MonoBehaviour {
	
	public GameObject background;

	public GameObject topValue;
	public GameObject bottomValue;
	public GameObject leftValue;
	public GameObject rightValue;
	public GameObject specialRule;
	public GameObject secretFileButton;
	public GameObject cardName;
	public TextMesh secretLabel1;
	public TextMesh secretLabel2;

    public GameObject lockImage;

	private CardData data;

	/// <summary>
	/// Set by Load and cleared by Unload, so AutoLoad runs each of them only once per crossing of
	/// the window.
	/// </summary>
	private bool isLoaded;
	
	// Use this for initialization
	void Start () {
		isLoaded = false;
		secretLabel1.text = I18nFinder.GetLocalizedString("Secretfile1");
		secretLabel2.text = I18nFinder.GetLocalizedString("Secretfile2");
	}
	
	// Update is called once per frame
	void Update () {
		AutoLoad();
	}

	/// <summary>
	/// Only stores the data; AutoLoad on the next Update does the loading.
	/// </summary>
	public void SetCardData(CardData a_data) {
		data = a_data;
	}

	public void Load() {
		background.SetActive(true);
		background.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSprite(data.index, false);

		topValue.SetActive(true);
		rightValue.SetActive(true);
		bottomValue.SetActive(true);
		leftValue.SetActive(true);
		topValue.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSpriteValue(data.top);
		rightValue.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSpriteValue(data.right);
		bottomValue.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSpriteValue(data.bottom);
		leftValue.GetComponent<SpriteRenderer>().sprite = CardManager.instance.GetSpriteValue(data.left);

		specialRule.SetActive(true);
		// The objects are turned on first and then hidden again when there is no special feature
		// or no description, so an earlier Unload cannot leave them off.
		if (data.specialFeature == CardGameTypes.SpecialFeature.NONE) {
			specialRule.SetActive(false);
		}

		secretFileButton.SetActive(true);
		if (data.description == string.Empty) {
			secretFileButton.SetActive(false);
		}

		// Builds "name (<localized Level> n)", for example a level 3 card shows its name followed
		// by the localized word and 3.
		cardName.GetComponent<TextMesh>().text = data.name + " (" + I18nFinder.GetLocalizedString("Level") + " " + data.level + ")";
		// Cards the user owns none of are locked; Lock also hides the secret-file button turned on
		// just above.
		if (UserCards.instance.GetCardQuantity(data.index) == 0) {
			Lock ();
		} else {
			Unlock();
		}

		isLoaded = true;
	}
	
	public void Unload() {
		isLoaded = false;
		// The sprite reference is cleared before UnloadUnusedAssets, so the artwork is no longer
		// in use and can be freed.
		background.GetComponent<SpriteRenderer>().sprite = null;
		Resources.UnloadUnusedAssets ();
		background.SetActive(false);
		topValue.SetActive(false);
		rightValue.SetActive(false);
		bottomValue.SetActive(false);
		leftValue.SetActive(false);
		specialRule.SetActive(false);
		secretFileButton.SetActive(false);
	}

	public void AutoLoad() {
		if (data != null) {
			// The bounds are exclusive: a card at x = -200 or x = 1280 is unloaded.
			if (gameObject.transform.position.x > -200 && gameObject.transform.position.x < 1280) {
				if (!isLoaded) {
					Load();
				}
			} else {
				if (isLoaded) {
					Unload ();
				}
			}
		}
	}

	public void Lock() {
		lockImage.SetActive(true);
		secretFileButton.SetActive(false);
		secretLabel1.gameObject.SetActive(false);
		secretLabel2.gameObject.SetActive(false);
	}

	/// <summary>
	/// The secret-file button and labels come back only when the card has a description.
	/// </summary>
	public void Unlock() {
		lockImage.SetActive(false);
		if (data.description != string.Empty) {
			secretFileButton.SetActive(true);
            secretLabel1.gameObject.SetActive(true);
            secretLabel2.gameObject.SetActive(true);
		}
	}
}
