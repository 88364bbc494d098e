/*
 * Wraps audio playback behind the MyAudioSettings switches. Static helpers play effects only when
 * soundEffects is 1. The static audioEffect, taken from this object's AudioSource in Awake,
 * carries the background music that BgMusicCheck plays or pauses according to background. Awake
 * must have run before any static helper that uses audioEffect or instance.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public AudioClip buttonClickSound;
	public static PlaySound instance, Click;
	public static bool Done;

	public static AudioSource audioEffect = null;
	void Awake ()
	{
		audioEffect = audio;
		instance = this;
		Click = this;
		
		if(PlayerPrefs.HasKey ("BackgroundSound"))
		{
			MyAudioSettings.background = PlayerPrefs.GetInt("BackgroundSound");
		}
	}
	
	void Start ()
	{
		BgMusicCheck ();	
		AudioListener.volume = 1; 
	}
	
	public static void PlayEffect(AudioSource audioSrc, AudioClip clip, float volume = 1, bool loop = false)
	{	
		if (MyAudioSettings.soundEffects == 1)
		{
			// A looping effect plays the source's own clip and ignores clip; otherwise clip plays
			// once, and only when it is not null.
			if(loop)
			{
				audioSrc.Play();
			}
			else if (clip)
			{
				audioSrc.PlayOneShot(clip, volume);
			}
		}
	}
	
	public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1)
	{
		if (MyAudioSettings.soundEffects == 1 && clip)
		{
			AudioSource.PlayClipAtPoint(clip, position, volume);
		}
	}
	
	public static void BgMusicCheck ()
	{
		if (MyAudioSettings.background == 1) {
			audioEffect.Play ();
		} else {
			audioEffect.Pause ();
		}
	}
	
	public static void PauseBgMusic ()
	{
		audioEffect.Pause();
		// Also sends PauseBGSound to this object's scripts; no receiver is required.
		instance.SendMessage("PauseBGSound", SendMessageOptions.DontRequireReceiver);
	}

	public void PlayButtonSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && buttonClickSound != null) {
			// call play button sound function
			AudioSource.PlayClipAtPoint(buttonClickSound, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void UpdateValuesFromPrefs ()
	{
		//get values from prefs
		if(PlayerPrefs.HasKey ("BackgroundSound"))
		{
			MyAudioSettings.background = PlayerPrefs.GetInt("BackgroundSound");
		}
		if(PlayerPrefs.HasKey ("SFX"))
		{
			MyAudioSettings.soundEffects = PlayerPrefs.GetInt("SFX");
		}		
	}
}
