using UnityEngine;

public class CardAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called by an animation event when the card's appear clip finishes.
	/// </summary>
	public void OnCardAppearAnimFinished()
	{
		RewardsManager.instance.OnCardAppearAnimationFinished ();
	}

	public void OnCardDisappearAnimFinished(){
		RewardsManager.instance.OnCardDisappearAnimationFinished ();
	}
}
