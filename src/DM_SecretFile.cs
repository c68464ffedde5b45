using UnityEngine;

/// <summary>
/// Displays the background story text of a card.
/// </summary>
public class DM_SecretFile : MonoBehaviour 
{

    // The content of the secret file
    public UnityEngine.UI.Text content;

    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}


	public void SetContent(string a_text)
	{
		content.text = a_text;
	}
}
