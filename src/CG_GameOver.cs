using UnityEngine;

public class CG_GameOver : MonoBehaviour {

	public AudioClip defeatSFX;

	// Use this for initialization
	void Start () {
		SoundManager.instance.PlaySFX(defeatSFX);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Expected to be called by an animation event at the end of the defeat animation.
	/// </summary>
	void OnAnimationEnd() {
		ScreenFader.GetInstance().EndScene("MainMenu");
	}
}
