/*
 * Plays an intro video, then loads the MainMenu scene once the player reports END; Escape quits
 * the app.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour {

	[SerializeField]
	MediaPlayerCtrl player;


	void Start () {
	
	}
	

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();

		if (player.GetCurrentState () == MediaPlayerCtrl.MEDIAPLAYER_STATE.END)
		{
			GoToMenu();
		}
	}

	public void GoToMenu()
	{
		Application.LoadLevel("MainMenu");
	}

}
