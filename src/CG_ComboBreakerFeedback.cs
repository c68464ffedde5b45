/*
 * Shows the combo-breaker effect with a wall on each side of the card except the one a capture
 * came from.
 */
using UnityEngine;

using CardGameTypes;

public class CG_ComboBreakerFeedback : MonoBehaviour {
	
	/// <summary>
	/// Holds at least four walls, indexed TOP, RIGHT, BOTTOM, LEFT as 0 to 3.
	/// </summary>
	public GameObject[] walls;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// All walls are turned back on first, so a wall hidden by an earlier call returns; then only
	/// the wall on a_direction's side is hidden.
	/// </summary>
	public void SetDirection(CardGameTypes.Direction a_direction) {
		foreach(GameObject wall in walls) {
			wall.SetActive(true);
		}
		switch (a_direction) {
			case Direction.TOP: {
					walls[0].SetActive(false);
					break;
				}
			case Direction.RIGHT: {
					walls[1].SetActive(false);
					break;
				}
			case Direction.BOTTOM: {
					walls[2].SetActive(false);
					break;
				}
			case Direction.LEFT: {
					walls[3].SetActive(false);
					break;
				}
			default: {
					DebugUtils.AssertFailed("Invalid direction");
					break;
				}
		}
	}

	public void Show() {
		this.gameObject.GetComponent<Animator>().SetTrigger("Show");
	}
}
