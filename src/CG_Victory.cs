using UnityEngine;

public class CG_Victory : MonoBehaviour {

	public AudioClip victorySFX;

	// Use this for initialization
	void Start () {
		SoundManager.instance.PlaySFX(victorySFX);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Expected to be called by an animation event at the end of the victory animation.
	/// </summary>
	public void OnAnimationEnd() {
		ScreenFader.GetInstance().EndScene("Rewards");
	}
}
