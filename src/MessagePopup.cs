using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message popup.
/// Displays messages sent to it.
/// Command style. Call .ShowMessage at any time to pop it up with your message inside.
/// </summary>
public class MessagePopup : MonoBehaviour {
	
	public Text message;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowMessage(string a_message)
	{
		message.text = a_message;
		// The Animator on this object must define a "Show" trigger; text is set first so it
		// appears with the animation.
		gameObject.GetComponent<Animator> ().SetTrigger ("Show");
	}
}
