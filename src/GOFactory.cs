using UnityEngine;

/// <summary>
/// Game Object factory. Used to create instances of "Templated" prefabs
/// </summary>
public class GOFactory : MonoBehaviour {
	//References to "Template" prefabs
	public GameObject cardTemplate;
	public GameObject boardTemplate;

	private static GOFactory _instance;

	public static GOFactory instance
	{
		get 
		{
			if (_instance == null)
			{
				// Asked before this object's Start: the scene's factory is found.
				_instance = FindObjectOfType<GOFactory>();
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () 
	{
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
