/*
 * Plays the end-of-mission cutscene in three timed stages. StartEndScene removes the enemies,
 * swaps to the scene camera and its audio listener, locks input, and sends the running soldier to
 * reachPoint by NavMesh. SoldierReached starts a two-second fade and, three seconds later,
 * ChangeToFollowMode places the camera at seeFromPoint and triggers the helicopter takeoff. Five
 * seconds after that, MissionEnd sets Clear status, locks the level and stops the helicopter
 * sound.
 */
using UnityEngine;

public class GameEndSceneManager : MonoBehaviour {
	public Camera playerCamera;
	public GameObject sceneCamera;
	public GameObject levelEnd;
	public GameObject radar;
	public GameObject Heli;
	public Animator Heli_Animator;
	public GameObject runningSoldier;
	public GameObject sittingSoldier;

	public Transform reachPoint;
	public Transform seeFromPoint;
	public GameObject fadeObj;
	public GameObject enemies;
	public AudioClip bgMusic;
	public AudioListener audioListener;
	public static GameEndSceneManager instance;
	void Start () 
	{
		instance = this;
	}
	
	public void StartEndScene()
	{
		// Enemies are destroyed after 0.1 s rather than immediately.
		Destroy(enemies,0.1f);
		PlaySound.audioEffect.clip = bgMusic;
		PlaySound.audioEffect.pitch = 1.5f;
		PlaySound.audioEffect.volume = 0.1f;
		// The player's listener is disabled before the scene camera's listener is enabled, keeping
		// a single active AudioListener.
		audioListener.enabled = false;
		sceneCamera.GetComponent<AudioListener>().enabled = true;
		GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction","well_done",SendMessageOptions.DontRequireReceiver);	
		LevelControl.instance.GameStatusChange(GameStatus.defaultStatus );
		// A far clip of 1 unit leaves the player camera rendering almost nothing while the scene
		// camera takes over.
		playerCamera.farClipPlane= 1;
		InputControl.instance.lockControls = true;
		Heli.SetActive(true);
		PlaySound.PlayEffect(Heli.GetComponent<AudioSource>(),Heli.GetComponent<AudioSource>().clip,2,true);
		radar.SetActive(false);
		levelEnd.SetActive(false);
		sittingSoldier.SetActive(false);
		runningSoldier.SetActive(true);
		sceneCamera.SetActive(true);
		runningSoldier.GetComponent<NavMeshAgent>().SetDestination(reachPoint.position);
		radar.SetActive(false);
	}

	public void SoldierReached()
	{
		// The GUILayer stays on only for the fade and is turned off again in ChangeToFollowMode.
		sceneCamera.GetComponent<GUILayer>().enabled = true;
		GameObject go = Instantiate(fadeObj,new Vector3(.5f,.5f,0), Quaternion.identity) as GameObject;
		go.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black,2f,false);
		Invoke("ChangeToFollowMode",3.0f);
	}

	void ChangeToFollowMode()
	{
		sittingSoldier.SetActive(true);
		runningSoldier.SetActive(false);
		sceneCamera.GetComponent<GUILayer>().enabled = false;
		sceneCamera.transform.position = seeFromPoint.position;
		// SmoothFollow is replaced by SmoothLookAt, so the camera stays fixed at seeFromPoint and
		// only turns to track the helicopter.
		sceneCamera.transform.LookAt(Heli.transform.position);
		sceneCamera.GetComponent<SmoothFollow>().enabled = false;
		sceneCamera.GetComponent<SmoothLookAt>().enabled = true;
		Heli_Animator.SetBool("land",false);
		Heli_Animator.SetBool("takoff",true);
		GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction","coming_soon",SendMessageOptions.DontRequireReceiver);	
		Invoke("MissionEnd",5.0f);
	}
	
	public void HeliDown()
	{
		print("HeliDown");
	}
	public void MissionEnd()
	{
			LevelControl.instance.GameStatusChange(GameStatus.Clear);
			LevelControl.instance.locked = true;
			Heli.GetComponent<AudioSource>().Stop();
	}

}
