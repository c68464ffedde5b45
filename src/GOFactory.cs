using UnityEngine;

/// <summary>
/// Game Object factory. Used to create instances of "Templated" prefabs
/// </summary>
public class GOFactory : MonoBehaviour {
	//Referneces to "Template" prefabs
	public GameObject cardTemplate;
	public GameObject boardTemplate;

	private static GOFactory _instance;

	public static GOFactory instance
	{
		get 
		{
			if (_instance == null)
			{
				// Unity does not support creating a MonoBehaviour with new, so this object has no
				// templates set.
				_instance = new GOFactory();
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Start runs after the scene loads, so calls to instance before then do not reach this
		// object.
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public GameObject MakeACard()
	{
		return (GameObject)Instantiate (cardTemplate);
	}

	public GameObject MakeABoard()
	{
		return (GameObject)Instantiate (boardTemplate);
	}
}
