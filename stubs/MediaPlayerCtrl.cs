// Stand-in of the video plug-in (not the plug-in): it plays its clip for a set length of game time, then reports END.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE
	{
		NOT_READY,
		PLAYING,
		PAUSED,
		END,
	}

	public string m_strFileName;
	public float m_fLength = 3f;

	MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
	float playedTime;
	Texture videoTexture;

	void Start()
	{
		videoTexture = new Texture { name = m_strFileName };
		state = MEDIAPLAYER_STATE.PLAYING;
	}

	void Update()
	{
		if (state == MEDIAPLAYER_STATE.PLAYING)
		{
			playedTime += Time.deltaTime;
			if (playedTime >= m_fLength)
				state = MEDIAPLAYER_STATE.END;
		}
	}

	public MEDIAPLAYER_STATE GetCurrentState() { return state; }

	public Texture GetVideoTexture() { return videoTexture; }
}
