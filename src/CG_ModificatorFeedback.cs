/*
 * Shows a value change as a number sprite with an animation that rises or falls. SetNumber picks
 * the sprite and the direction, so it must run before Show.
 */
using UnityEngine;

public class CG_ModificatorFeedback : MonoBehaviour {
	
	public SpriteRenderer number;
	/// <summary>
	/// Set by SetNumber and read by Show; zero counts as an increase.
	/// </summary>
	private bool isIncreaseValues;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Maps each supported amount (-9, -3, -2, -1, 0, 1, 2, 3, 9) to an index into the sprites
	/// loaded from "Sprites/sp_sfx". Any other amount asserts and falls back to index 0.
	/// </summary>
	public void SetNumber(int a_number) {
		int spriteId;
		switch (a_number) {
			case -9: {
					spriteId = 15;
					break;
				}
			case -3: {
					spriteId = 8;
					break;
				}
			case -2: {
					spriteId = 2;
					break;
				}
			case -1: {
					spriteId = 6;
					break;
				}
			case 0: {
					spriteId = 1;
					break;
				}
			case 1: {
					spriteId = 7;
					break;
				}
			case 2: {
					spriteId = 3;
					break;
				}
			case 3: {
					spriteId = 4;
					break;
				}
			case 9: {
					spriteId = 12;
					break;
				}
			default: {
					spriteId = 0;
					DebugUtils.AssertFailed("Modificator not managed");
					break;
				}
		}
		if (a_number >= 0) {
			isIncreaseValues = true;
		} else {
			isIncreaseValues = false;
		}
		// The sprite sheet is loaded again on every call.
		number.sprite = (Sprite)Resources.LoadAll("Sprites/sp_sfx", typeof(Sprite))[spriteId];
	}

	public void Show() {
		if (isIncreaseValues) {
			GetComponent<Animator>().SetTrigger("Increase");
		} else {
			GetComponent<Animator>().SetTrigger("Decrease");
		}
	}
}
