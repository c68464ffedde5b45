/*
 * Represents one card on screen. SetCardData takes the base side values and artwork from
 * CardManager and keeps copies of the four side values that other methods change. IsStronger
 * settles a fight by comparing one side with the facing side of another card through the Get*
 * accessors. Powerfull mode makes sides read 10 and unbeatable mode makes them read 0, and
 * IsStronger checks those values before any comparison. Every value change ends in
 * cardValues.UpdateValues, so the numbers on screen follow the accessors.
 */
using UnityEngine;

using CardGameTypes;

public class CG_Card : MonoBehaviour {
	
	/// <summary>
	/// Catalog entry set by SetCardData; OnMouseUp, GetLevel, GetIndex, GetSpecialFeature and Copy
	/// read it, so SetCardData has to run before any of them.
	/// </summary>
	private CardData data;
	
	// Game Value
	private int topValue;
	/// <summary>
	/// These four values start as the catalog values and change in place through IncreaseValues,
	/// TurnValues and InvertValues. The modes never write them; they only mask them in the Get*
	/// accessors.
	/// </summary>
	private int rightValue;
	private int bottomValue;
	private int leftValue;
	
	// Utility attributes
	public CardGameTypes.PlayerId owner { get; private set; }
	/// <summary>
	/// Only DisplaySpecialFeature reads this here, for the combo-breaker feedback, so it must be
	/// set before that call.
	/// </summary>
	public CardGameTypes.Direction takenDirection { get; set; }
	
	// Visual attributes
	public GameObject background;
	public GameObject frame;
	
	public GameObject topValueSprite;
	public GameObject rightValueSprite;
	public GameObject bottomValueSprite;
	public GameObject leftValueSprite;
	
	public GameObject specialFeatureIndicator;
	
	public CG_CardValues cardValues;
	public CG_CardFeedbacks cardFeedbacks;

	// Audio
	public AudioClip capacitySound;
	public AudioClip flipSound;

	// Other option
	public bool isHighDefMode = false;
	
	/// <summary>
	/// While true, every side except the one named by powerfullConfiguration reads 10.
	/// </summary>
	bool isPowerfullModeEnabled = false;
	/// <summary>
	/// Names the single side left out of powerfull mode; its four members line up with
	/// Random.Range(0, 4) in SetPowerfull.
	/// </summary>
	enum PowerfullConfiguration {
		ALL_BUT_TOP,
		ALL_BUT_RIGHT,
		ALL_BUT_BOTTOM,
		ALL_BUT_LEFT
	}
	PowerfullConfiguration powerfullConfiguration;

	/// <summary>
	/// While true, every side not forced to 10 reads 0, which IsStronger treats as unbeatable.
	/// </summary>
	bool isUnbeatableModeEnabled = false;


	private OnCardTouched onCardTouchedDelegate;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// CG_Deck passes CG_GameManager.instance.DisplayCardDetails here; with no delegate set,
	/// OnMouseUp does nothing.
	/// </summary>
	public void SetCardTouchedDelegate(OnCardTouched a_delegate) {
		onCardTouchedDelegate = a_delegate;
	}
	public delegate void OnCardTouched(int a_index);

	public void OnMouseUp() {
		if (onCardTouchedDelegate != null) {
			onCardTouchedDelegate(data.index);
		}
	}

	/// <summary>
	/// With the BoxCollider2D off, Unity sends no mouse events to this card, so OnMouseUp stays
	/// silent.
	/// </summary>
	public void EnableCardZoom(bool a_value) {
		this.gameObject.GetComponent<BoxCollider2D>().enabled = a_value;
	}

	/// <summary>
	/// Resets all four side values to the catalog and drops earlier changes; the mode flags keep
	/// their state.
	/// </summary>
	public void SetCardData(int a_cardId) {
		data = CardManager.instance.getCard(a_cardId);

		this.topValue = data.top;
		this.rightValue = data.right;
		this.bottomValue = data.bottom;
		this.leftValue = data.left;
		
		string fileName;
		// High-def mode uses the full image with the background scaled to 0.666; otherwise it
		// loads the file with the "_tb" suffix at the default scale.
		if (isHighDefMode) {
			background.transform.localScale = new Vector2(0.666f, 0.666f);
			fileName = "Sprites/Cards/" + data.image;
		} else {
			fileName = "Sprites/Cards/" + data.image + "_tb";
		}
		Sprite cardSprite = (Sprite)Resources.Load(fileName, typeof(Sprite));
		background.GetComponent<SpriteRenderer>().sprite = cardSprite;

		// Passing false skips the fade, so the value sprites are set at once.
		cardValues.UpdateValues(false);

		if (data.specialFeature == SpecialFeature.NONE) {
			specialFeatureIndicator.SetActive(false);
		} else {
			specialFeatureIndicator.SetActive(true);
		}
	}

	/// <summary>
	/// Compares this card's side facing a_direction with the opposite side of a_card; for example
	/// RIGHT pits GetRight() against a_card.GetLeft().
	/// </summary>
	public bool IsStronger(CG_Card a_card, Direction a_direction) {
		int myValue;
		int hisValue;
		switch (a_direction) {
			case Direction.TOP: {
					myValue = GetTop();
					hisValue = a_card.GetBottom();
					break;
				}
			case Direction.RIGHT: {
					myValue = GetRight();
					hisValue = a_card.GetLeft();
					break;
				}
			case Direction.BOTTOM: {
					myValue = GetBottom();
					hisValue = a_card.GetTop();
					break;
				}
			case Direction.LEFT: {
					myValue = GetLeft();
					hisValue = a_card.GetRight();
					break;
				}
			default: {
					myValue = -1;
					hisValue = -1;
					break;
				}
		}
		// The opponent's value is checked first: 0 is never beaten and 10 is always beaten.
		// Otherwise only a strictly greater value wins, so 7 against 7 gives false and 8 against 7
		// gives true.
		if (hisValue == 0) {
			return false;
		} else if (hisValue == 10) {
			return true;
		} else {
			return myValue > hisValue;
		}
	}

	/// <summary>
	/// The excluded side falls through to the unbeatable check and then to its stored value. With
	/// ALL_BUT_TOP, GetTop returns topValue, or 0 if unbeatable, while the other three sides return
	/// 10.
	/// </summary>
	public int GetTop() {
		if (isPowerfullModeEnabled && powerfullConfiguration != PowerfullConfiguration.ALL_BUT_TOP) {
			return 10;
		} else if (isUnbeatableModeEnabled) {
			return 0;
		} else {
			return this.topValue; 
		}
	}
	public int GetRight() {
		if (isPowerfullModeEnabled && powerfullConfiguration != PowerfullConfiguration.ALL_BUT_RIGHT) {
			return 10;
		} else if (isUnbeatableModeEnabled) {
			return 0;
		} else {
			return this.rightValue; 
		}
	}
	public int GetBottom() {
		if (isPowerfullModeEnabled && powerfullConfiguration != PowerfullConfiguration.ALL_BUT_BOTTOM) {
			return 10;
		} else if (isUnbeatableModeEnabled) {
			return 0;
		} else {
			return this.bottomValue; 
		}
	}
	public int GetLeft() {
		if (isPowerfullModeEnabled && powerfullConfiguration != PowerfullConfiguration.ALL_BUT_LEFT) {
			return 10;
		} else if (isUnbeatableModeEnabled) {
			return 0;
		} else {
			return this.leftValue; 
		}
	}
	/// <summary>
	/// An unknown direction asserts and yields 0.
	/// </summary>
	public int GetValue(Direction a_direction) {
		switch (a_direction) {
		case Direction.TOP:
			return GetTop();
		case Direction.RIGHT:
			return GetRight();
		case Direction.BOTTOM:
			return GetBottom();
		case Direction.LEFT:
			return GetLeft();
		default:
			DebugUtils.AssertFailed("Invalid direction");
			return 0;
		}
	}

	public int GetLevel() {
		return data.level;
	}

	public int GetIndex() {
		return data.index;
	}
	
	public SpecialFeature GetSpecialFeature() {
		return data.specialFeature;
	}

	/// <summary>
	/// Features with no case here, NONE included, play nothing.
	/// </summary>
	public void DisplaySpecialFeature() {
		switch (GetSpecialFeature()) {
			case SpecialFeature.COMBO_BREAKER : {
					SoundManager.instance.PlaySFX(capacitySound);
					cardFeedbacks.ShowComboBreaker(takenDirection);
					break;
				} 
			case SpecialFeature.CRAZY: {
					SoundManager.instance.PlaySFX(capacitySound);
					cardFeedbacks.ShowCrazyFeedback();
					break;
				}
			case SpecialFeature.CONFUSE:
			case SpecialFeature.FRIENDLY:
			case SpecialFeature.HATE:
			case SpecialFeature.CORRUPTION: {
					SoundManager.instance.PlaySFX(capacitySound);
					cardFeedbacks.ShowSimpleFeedback();
					break;
				}
		}
	}

	/// <summary>
	/// Only sides strictly between 0 and 10 change, so 0 and 10 stay as they are. Results are
	/// clamped to 1..9: 8 + 3 gives 9 and 2 - 3 gives 1.
	/// </summary>
	public void IncreaseValues(int a_amount) {
		if (leftValue > 0 && leftValue < 10) {
			leftValue = Mathf.Clamp(leftValue + a_amount, 1, 9);
		}
		if (rightValue > 0 && rightValue < 10) {
			rightValue = Mathf.Clamp(rightValue + a_amount, 1, 9);
		}
		if (topValue > 0 && topValue < 10) {
			topValue = Mathf.Clamp(topValue + a_amount, 1, 9);
		}
		if (bottomValue > 0 && bottomValue < 10) {
			bottomValue = Mathf.Clamp(bottomValue + a_amount, 1, 9);
		}

		cardFeedbacks.ShowModificator(a_amount);
		cardValues.UpdateValues(true);
	}

	/// <summary>
	/// An owner other than the two players asserts and leaves the load path empty.
	/// </summary>
	public void SetOwner(PlayerId a_owner) {
		owner = a_owner;

		string fileName = string.Empty;
		switch (a_owner) {
			case PlayerId.PLAYER1 : {
					fileName = "Sprites/card_frame_player_g1@2x";
					break;
				}
			case PlayerId.PLAYER2 : {
					fileName = "Sprites/card_frame_ennemi_g1@2x";
					break;
				}
			default: {
					DebugUtils.AssertFailed("Invalid player Id");
					break;
				}
		}
		Sprite frameSprite = (Sprite)Resources.Load(fileName, typeof(Sprite));
		frame.GetComponent<SpriteRenderer>().sprite = frameSprite;
	}
	/// <summary>
	/// Swaps between the two players through SetOwner, which also swaps the frame. Any other owner
	/// value only gets the sound and the ComboStep parameter.
	/// </summary>
	public void ChangeOwner(int a_comboStep) {
		SoundManager.instance.PlaySFX(flipSound);
		gameObject.GetComponent<Animator>().SetInteger("ComboStep", a_comboStep);
		switch (owner) {
			case PlayerId.PLAYER1 : {
					gameObject.GetComponent<Animator>().SetBool("Taken", true);
					SetOwner(PlayerId.PLAYER2);
					break;
				}
			case PlayerId.PLAYER2: {
					gameObject.GetComponent<Animator>().SetBool("Taken", true);
					SetOwner(PlayerId.PLAYER1);
					break;
				}
		}
	}

	public void Invocate() {
		gameObject.GetComponent<Animator>().Play("CardInvocation");
		cardValues.StartAppearAnimation();
	}
	
	/// <summary>
	/// A new card made from the card template, with this card's data and its base values.
	/// </summary>
	public CG_Card Copy() {
		// SetCardData gives the copy fresh values, so changes made by IncreaseValues, TurnValues
		// or InvertValues, the mode flags and the owner are not carried over.
		CG_Card newCard = GOFactory.instance.MakeACard().GetComponent<CG_Card>();
		newCard.SetCardData(data.index);
		return newCard;
	}

	/// <summary>
	/// Acts only when the flag changes, and plays sound only when turning the mode on. Each time it
	/// turns on, it picks a new excluded side; the int form of Random.Range leaves out 4, so it
	/// yields 0 to 3.
	/// </summary>
	public void SetPowerfull(bool a_value, bool a_enableSound) {
		if (isPowerfullModeEnabled != a_value) {
			if (a_value && a_enableSound) {
				SoundManager.instance.PlaySFX(capacitySound);
			}
			isPowerfullModeEnabled = a_value;
			if (isPowerfullModeEnabled) {
				cardFeedbacks.ShowPowerfull();
				powerfullConfiguration = (PowerfullConfiguration)Random.Range(0, 4);
			} else {
				cardFeedbacks.ShowSimpleFeedback();
			}
			cardValues.UpdateValues(true);
		}
	}

	/// <summary>
	/// Acts only while the mode is off; once it is on, later calls change nothing. The 0
	/// modificator shows only when a_value is true.
	/// </summary>
	public void SetUnbeatable(bool a_value, bool a_enableSound) {
		if (!isUnbeatableModeEnabled) {
			if (a_enableSound) {
				SoundManager.instance.PlaySFX(capacitySound);
			}
			if (a_value) {
				cardFeedbacks.ShowModificator(0);
			}
			isUnbeatableModeEnabled = a_value;
			cardValues.UpdateValues(true);
		}
	}

	/// <summary>
	/// Rotates the values one side clockwise: top 1, right 2, bottom 3, left 4 become top 4, right
	/// 1, bottom 2, left 3.
	/// </summary>
	public void TurnValues() {
		int buffer = leftValue;
		leftValue = bottomValue;
		bottomValue = rightValue;
		rightValue = topValue;
		topValue = buffer;
		cardValues.UpdateValues(true);
		cardFeedbacks.ShowConfusionFeedback();
	}

	/// <summary>
	/// Mirrors each side around 5, so 3 becomes 7 and 5 stays 5; 0 and 10 are skipped.
	/// </summary>
	public void InvertValues() {
		if (leftValue > 0 && leftValue < 10) {
			leftValue = 10 - leftValue;
		}
		if (bottomValue > 0 && bottomValue < 10) {
			bottomValue = 10 - bottomValue;
		}
		if (rightValue > 0 && rightValue < 10) {
			rightValue = 10 - rightValue;
		}
		if (topValue > 0 && topValue < 10) {
			topValue = 10 - topValue;
		}
		cardValues.UpdateValues(true);
		cardFeedbacks.ShowCrazyFeedback();
	}
}
