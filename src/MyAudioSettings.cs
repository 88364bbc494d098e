	/*
	 * Holds the sound-effect and background-music switches as static ints, 1 for on and 0 for off,
	 * loaded from preferences in Awake. Each Toggle method stores 1 minus the current value and
	 * returns it without changing the field: with soundEffects at 1 it stores and returns 0.
	 */
	using UnityEngine; 

	public class MyAudioSettings : MonoBehaviour 
{
	public static int background =1;
	public static int soundEffects=1;
		void Awake()
		{
		AudioListener.volume = 0;
			if(PlayerPrefs.HasKey ("SFX"))
			{
			soundEffects = PlayerPrefs.GetInt("SFX");
			}
			if(PlayerPrefs.HasKey ("BackgroundSound"))
			{
			background = PlayerPrefs.GetInt("BackgroundSound");
			}
			AudioListener.volume = 1;
		
		}

	
	public static int ToggleSaveSoundEffectsSettings ()
	{
		PlayerPrefs.SetInt("SFX", 1 - soundEffects);
		PlayerPrefs.Save();
		return PlayerPrefs.GetInt("SFX");
	}
	public static int ToggleSaveBackgroundSoundSettings ()
	{
		PlayerPrefs.SetInt("BackgroundSound", 1 - background);
		PlayerPrefs.Save();
		return PlayerPrefs.GetInt("BackgroundSound");
	}
}
