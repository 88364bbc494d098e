/*
 * Plays an intro cutscene by swapping camera objects. The first GotActive switches from the start
 * camera to the chat camera. The second plays a missile hit, drops the soldier, sets the
 * helicopter spinning, and shows the blast camera 2 seconds later. HeliExplosion frees the rotors
 * and schedules EndOfIntro, which starts a fade and calls StartNow 8 seconds later to enable
 * gameplay and destroy the intro objects. The latches ending, blast and heliExplosion make each of
 * these stages run at most once.
 */
using UnityEngine;

public class StartScenceManager : MonoBehaviour {
	
	public GameObject StartCam,EnvCam,ChatCam,BlastCam;
	public GameObject SkipButton,Heli,TopHelix,BackHelix,Soldier,GameStart;
	public GameObject TailSmoke,explosion,FadeIn,mesh_terrain;
	public GameObject StartAnimationCam;
	public AudioListener audioListener;
	/// <summary>
	/// One-shot latches; once set, a repeated call to the matching stage returns immediately.
	/// </summary>
	bool ending=false, blast=false, heliExplosion=false;
	public static StartScenceManager instance;

	public AudioSource[] aSources;
	public AudioClip menuMusic, missileHitSound, heliExplosionSound;

	void Awake(){
		instance = this;
		mesh_terrain.SetActive(true);
		// Keeps the screen on during the intro; StartNow returns control to the system setting.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
	}
	void Start(){
		// Silences background music so that only the intro sources play; StartNow reloads audio
		// values from prefs and rechecks the music.
		MyAudioSettings.background = 0;		
		PlaySound.PauseBgMusic();
		OnAwakeSounds();
	}
	void OnAwakeSounds(){
		if(MyAudioSettings.soundEffects == 1){
			foreach(AudioSource x in aSources)x.Play();
		}
	}
	void NextCamera() {
		// The first call, while the start camera is still showing, only advances to the chat
		// camera.
		if(StartCam.activeInHierarchy){
			GHQCommunication.instance.UpdateHeliInstructionQueue();
			StartCam.SetActive(false);
			ChatCam.SetActive(true);
			EnvCam.SetActive(false);
			BlastCam.SetActive(false);
		} else {
			// Every call after the blast has started returns here.
			if(blast)
				return;
			blast=true;
			PlaySound.PlayClipAtPoint(missileHitSound, transform.position, 1.0f);

			Invoke("BlastCamera", 2f);
			ChatCam.GetComponent<SmoothFollow>().target = Heli.transform;
			ChatCam.GetComponent<SmoothFollow>().height = -2f;
			ChatCam.GetComponent<SmoothFollow>().distance = 20f;
			
			// Detaching the soldier and enabling gravity, its collider and a forward push lets it
			// fall free of the helicopter.
			Soldier.transform.parent = null; 
			Soldier.rigidbody.useGravity = true;
			Soldier.GetComponent<CapsuleCollider>().enabled = true;

			Soldier.rigidbody.AddForce(Soldier.transform.forward*100);
			Soldier.animation.Stop();

			BlastNow();
		}
	}
	void EndOfIntro(){
		if(ending)
			return;
		ending=true;
		
		GameObject obj = Instantiate(FadeIn, new Vector3(0.5f,0.5f,0), Quaternion.identity) as GameObject;
		obj.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 9, false);
		// StartNow runs 8 seconds after the fade is requested.
		Invoke("StartNow", 8);
	}
	public void StartNow(){
		GameStart.SetActive(true);
		ChatCam.SetActive(false);
		EnvCam.SetActive(false);
		StartCam.SetActive(false);
		SkipButton.SetActive(false);
		StartAnimationCam.SetActive(true);
		audioListener.enabled = true;
		
		Destroy(mesh_terrain);
		
		PlaySound.instance.UpdateValuesFromPrefs();
		PlaySound.BgMusicCheck();
		// The rotors and soldier are destroyed 3 seconds later, and the manager itself after 0.1
		// seconds.
		Destroy(TopHelix,3);
		Destroy(BackHelix,3);
		Destroy(Soldier,3);
		Screen.sleepTimeout=SleepTimeout.SystemSetting;
		
		Destroy(gameObject,0.1F);
    }
	void BlastNow() {
		// Turning off waypoint following and making the body non-kinematic hands the helicopter to
		// physics, and the torque sets it spinning around its vertical axis.
		Heli.GetComponent<s_Waypoints>().enabled = false;
		Heli.rigidbody.isKinematic = false;
		Heli.rigidbody.useGravity = true;
		Heli.rigidbody.AddRelativeTorque(new Vector3(0,5000,0));
		TailSmoke.SetActive(true);		
		aSources[0].clip = menuMusic;
	}
	public void GotActive() {
		NextCamera();
	}
	public void BlastCamera() {
		if(BlastCam.activeInHierarchy)
			return;
		// DontRequireReceiver keeps this message from raising an error when nothing handles
		// ShowInstruction.
		GHQCommunication.instance.transform.parent.SendMessage("ShowInstruction","heli_fired",SendMessageOptions.DontRequireReceiver);
		ChatCam.SetActive(false);
		StartCam.SetActive(false);
		EnvCam.SetActive(false);
		BlastCam.SetActive(true);
	}
	public void HeliExplosion(){
		if(heliExplosion)
			return;
		heliExplosion=true;
		PlaySound.PlayClipAtPoint(heliExplosionSound, BlastCam.transform.position + new Vector3(0,0,8), 1.0f);
		explosion.SetActive(true);
		// Each rotor gets a collider and rigidbody and is unparented so that it falls on its own;
		// its first child is hidden.
		TopHelix.AddComponent<BoxCollider>();
		TopHelix.AddComponent<Rigidbody>();
		TopHelix.transform.parent=null;
		TopHelix.transform.GetChild(0).gameObject.SetActive(false);
		BackHelix.AddComponent<BoxCollider>();
		BackHelix.AddComponent<Rigidbody>();
		BackHelix.transform.parent=null;
		BackHelix.transform.GetChild(0).gameObject.SetActive(false);
		Invoke("EndOfIntro",2);
	}
}
