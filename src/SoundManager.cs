/*
 * Persistent audio singleton with separate sources for sound effects and looping music. Each new
 * effect cuts off the one before it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance = null;
	public AudioSource sfxSource;
	public AudioSource musicSource;
	public AudioSource beepSource;

	void Awake ()
	{
		// The first instance becomes the shared one and is kept across scenes. Later duplicates are
		// destroyed.
		if(instance == null)
		{
			instance = this;
			// Keeps this object alive across scene loads.
			DontDestroyOnLoad (gameObject);
		}
		else
		{
			if(instance != this)
			{
				Destroy(gameObject);
			}
		}
	}

	void Start () {

	}
	

	void Update () {
	
	}

	public void PlaySFX(AudioClip a_clip)
	{
		if(sfxSource.isPlaying)
			sfxSource.Stop();
		sfxSource.clip = a_clip;
		sfxSource.Play();
	}

	public void PlayMusic(AudioClip a_clip)
	{
		musicSource.clip = a_clip;
		musicSource.loop = true;
		musicSource.Play();
	}

	public void StopMusic()
	{
		musicSource.Stop();
	}

	public void PlayCommonBeep(){
		// Plays the AudioSource that GetComponent finds on this same object.
		GetComponent<AudioSource>().Play();
	}
}
