using UnityEngine;

/// <summary>
/// Ends a scene: fades out for a moment, then loads the next one.
/// </summary>
public class ScreenFader : MonoBehaviour {

	private static ScreenFader instance;

	public float fadeDuration = 0.5f;

	private string nextScene;
	private float fadeTime;

	public static ScreenFader GetInstance() {
		return instance;
	}

	void Awake () {
		instance = this;
	}

	void Update () {
		if (nextScene != null) {
			fadeTime += Time.deltaTime;
			if (fadeTime >= fadeDuration) {
				Application.LoadLevel(nextScene);
				nextScene = null;
			}
		}
	}

	public void EndScene(string a_sceneName) {
		nextScene = a_sceneName;
		fadeTime = 0;
	}
}
