/*
 * Puts wall sprites on the board from a stored configuration. SetConfiguration records the value
 * that GetConfiguration returns and adds the matching sprites as children of this object.
 */
using UnityEngine;

using CardGameTypes;

public class CG_Walls : MonoBehaviour {

	private WallsConfiguration configuration;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public WallsConfiguration GetConfiguration() {
		return configuration;
	}

	/// <summary>
	/// CONF_1 and CONF_2 add two copies of sprite 0, and CONF_3 to CONF_6 add one copy of sprite 1
	/// at different angles. Any other value adds nothing. Calling it again adds sprites next to
	/// those already present.
	/// </summary>
	public void SetConfiguration(WallsConfiguration a_configuration) {
		configuration = a_configuration;
		Debug.Log("Configuration : " + configuration);
		switch (configuration) {
			case WallsConfiguration.CONF_1 : {
					AddAWallSprite(0, new Vector2( 0, 110), 90);
					AddAWallSprite(0, new Vector2( 0, -98), 90);
					break;
				}
			case WallsConfiguration.CONF_2 : {
					AddAWallSprite(0, new Vector2( -108, 6), 0);
					AddAWallSprite(0, new Vector2( 103, 6), 0);
					break;
 				}
			case WallsConfiguration.CONF_3 : {
					AddAWallSprite(1, new Vector2(0, 10), 270);
					break;
 				}
			case WallsConfiguration.CONF_4 : {
					AddAWallSprite(1, new Vector2(0, 15), 180);
					break;
				}
			case WallsConfiguration.CONF_5 : {
					AddAWallSprite(1, Vector2.zero, 90);
					break;
				}
			case WallsConfiguration.CONF_6 : {
					AddAWallSprite(1, Vector2.zero, 0);
					break;
 				}
		}
	}

	/// <summary>
	/// The sprite comes from the "Sprites/cardgame_walls" sheet by index.
	/// </summary>
	private void AddAWallSprite(int spriteId, Vector2 a_relativePosition, float a_angle) {
		string fileName = "Sprites/cardgame_walls";
		Sprite wallSprite = (Sprite)Resources.LoadAll(fileName, typeof(Sprite))[spriteId];
		GameObject newWall = new GameObject("sprite1");
		newWall.AddComponent<SpriteRenderer>();
		newWall.GetComponent<SpriteRenderer>().sprite = wallSprite;
		newWall.transform.localPosition = new Vector3(a_relativePosition.x, a_relativePosition.y);
		newWall.transform.localRotation = Quaternion.AngleAxis(a_angle, Vector3.forward);
		// Parenting with worldPositionStays false keeps the position and rotation set above as
		// values relative to this object.
		newWall.transform.SetParent(gameObject.transform, false);
		// Sorting order 5 draws the wall over sprites with a lower order in the same layer.
		newWall.GetComponent<SpriteRenderer>().sortingOrder = 5;
	}
}
