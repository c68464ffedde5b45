/*
 * Every frame, puts the source player's video texture on this object's MeshRenderer material while
 * the video is playing or paused.
 */
using UnityEngine;

public class VideoCopyTexture : MonoBehaviour {
	
	//Video source
	public MediaPlayerCtrl m_srcVideo;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_srcVideo != null)
		{
			if(m_srcVideo.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED || m_srcVideo.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
			{
				// Assigns the texture only when it is non-null and different, so a missing texture
				// never clears the current one.
				if(m_srcVideo.GetVideoTexture() != null && GetComponent<MeshRenderer>().material.mainTexture != m_srcVideo.GetVideoTexture())
				{
					GetComponent<MeshRenderer>().material.mainTexture = m_srcVideo.GetVideoTexture();
				}
			}
		}
	}
}
