/*
 * Drives the opening sequence. Awake plays the attached audio unless the "SFX" preference exists
 * and is not 1. Animation events hand control from this object's Animator to anim, and later
 * activate gameplay with Playing status, unlock input, restore the 750 far clip and deactivate the
 * menu and this object. sniperShowEnded resumes play after the sniper camera shot.
 */
using UnityEngine;

public class GameStartManger : MonoBehaviour {
	public Animator anim;
	public GameObject menu;
	public GameObject gamePlay;
	public Camera playerCamera;
	void Awake()
	{
		if(PlayerPrefs.HasKey("SFX"))
		{
			if(audio && PlayerPrefs.GetInt("SFX")==1)
			{
				audio.Play();
			}
		}
		else if(audio)
		{
			audio.Play();
		}
	}
	
	public void eyeSimulationEnded()
	{
		GetComponent<Animator>().enabled = false;
		anim.enabled= true;
	}
	 
	public void standupEnded()
	{
		gamePlay.SetActive(true);
		LevelControl.instance.GameStatusChange(GameStatus.Playing );
		playerCamera.farClipPlane= 750;
		GHQCommunication.instance.UnLockControls();
		menu.SetActive(false);
		gameObject.SetActive(false);
	}
	
	public void sniperShowEnded()
	{
		GHQCommunication.instance.UnLockControls();

		LevelControl.instance.GameStatusChange(GameStatus.Resume );
		GHQCommunication.instance.UnLockControls();

		gameObject.SetActive(false);
	}
}
