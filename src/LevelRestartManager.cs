/*
 * Starts a level either with an intro animation, with controls locked, or straight into play when
 * the one-shot "SkipDemo" preference is present. SkipStandupAnim ends the intro: it hides the
 * animation camera and GUI, stops instructions, resumes the game, unlocks input and restores the
 * camera's far plane.
 */
using UnityEngine;

public class LevelRestartManager : MonoBehaviour {

	public GameObject soldier;
	public GameObject knife;
	public PlayerWeapons pw;
	public SmoothMouseLook sml;
	public GameObject player;
	public Camera playerCamera;
	public GameObject SpawnPoint;
	public GameObject AnimationCamera;
	public GameObject AnimationGUI;
	public GameObject Wireless;
	
	public static LevelRestartManager instance;
	public int weaponIndex = 7;
	private float startTimeScale;

	public ThrowWeapon throwWeapon;
	void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("SkipDemo"))
		{
			SkipStandupAnim();
			PlayerPrefs.DeleteKey("SkipDemo");
			Destroy(Wireless);
		}
		else
		{
			InputControl.instance.lockControls = true;
			// Until SkipStandupAnim sets the far plane back to 750, the camera draws nothing
			// beyond 1 unit.
			playerCamera.farClipPlane = 1.0f;
		}
	}
	
	public void SkipStandupAnim ()
	{
		if(throwWeapon.otherObject == null)
		{
			throwWeapon.otherObject = Wireless;
		}
		StartScenceManager.instance.StartNow();
		playerCamera.farClipPlane = 750.0f;
		// The time scale read here is written back at the end, which undoes any change made by the
		// calls in between, such as GameStatusChange.
		startTimeScale = Time.timeScale;
		AnimationCamera.SetActive (false);
		AnimationGUI.SetActive (false);
		GHQCommunication.instance.transform.parent.SendMessage("StopInstructions", SendMessageOptions.DontRequireReceiver);
		soldier.transform.GetChild(0).GetComponent<ThrowWeapon>().otherObject = null;
		LevelControl.instance.GameStatusChange(GameStatus.Resume);
		InputControl.instance.lockControls = false;
		Time.timeScale = startTimeScale;
	}
}
