/*
 * Main menu button handlers that wait half a second, then fade out to the card game or deck
 * manager scene; Escape quits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {



	void Start () {
	
	}
	

	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	
	}

	public void StartCardGame()
	{
		// The half-second delay runs through Invoke by method name, so the string must match
		// StartGame exactly.
		Invoke("StartGame", 0.5f);
	}

	public void GoToDeckManager()
	{
		Invoke("StartDeck", 0.5f);
	}

	void StartGame()
	{
		ScreenFader.GetInstance().EndScene("CardGame");
	}
	
	void StartDeck()
	{
		ScreenFader.GetInstance().EndScene("DeckManager");
	}

}
