using UnityEngine;

public class CG_PlayerTurnPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Expected to be called from the turn popup's animation once it is hidden.
	/// </summary>
	public void GoToNextState() {
		CG_GameManager.instance.OnTurnPopupHidden();
	}
}
