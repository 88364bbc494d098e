/*
 * Refreshes the play-mode HUD from game state every 0.3 seconds in the UpdateGUI coroutine, rather
 * than every frame. Start finds the PlayerWeapons and FPSRigidBodyWalker references when none are
 * assigned and resets the static climb flags. Start then launches the loop. OnEnable relaunches it
 * when isRunning is false, and OnDisable clears that flag because Unity stops coroutines when an
 * object is deactivated. Each pass reads weapon, stance, bomb, timer and silencer state and writes
 * it onto buttons, texts and the reload slider.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GUIUpdatePlayMode : MonoBehaviour
{
	
	public Button btn_zoom, btn_reload;
	public GameObject btn_stand, btn_crouch;
	public Button btn_climb;
	public Button btn_Silencer;
	public Color btn_Silencer_Normal;
	public Color btn_Silencer_Disabled;

	public AudioClip btn_Silencer_Sound;

	public Slider sldr_reload;
	public GameObject btn_taptopick;
	public GameObject GunsPanel;
	public Sprite[] Guns;
	public Image currentWeapon;
	
	public Text txt_ammo, txt_Timer;
	public PlayerWeapons playerWeapons;
	public FPSRigidBodyWalker fpsRigidBodyWalker;
	bool isRunning;

	public GameObject btnBomb;
	[HideInInspector]
	public bool enableBombTimer = false;
	[HideInInspector]
	public CountDown countDown;
	public static GUIUpdatePlayMode instance;
	void Awake()
	{
		instance = this;
	}
	void Start()
	{
			
		if(!playerWeapons)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("gun");
			
			if(obj) playerWeapons = obj.GetComponent<PlayerWeapons>();
			if(!playerWeapons)
			{
				// Falls back to the weapon object held by the main camera's CameraKick when no
				// object tagged "gun" has a PlayerWeapons component.
				playerWeapons = Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>();
			}

		}
		if(!fpsRigidBodyWalker)
		{
			fpsRigidBodyWalker = InputControl.instance.gameObject.GetComponent<FPSRigidBodyWalker>();
		}
		CameraClimber.canClimb = false;
		CameraClimber.climbNow = false;
		StartCoroutine("UpdateGUI");
	}
	
	
	IEnumerator UpdateGUI()
	{
		isRunning = true;
		while(true)
		{
			
			btn_climb.transform.gameObject.SetActive(CameraClimber.canClimb);
			
			btn_taptopick.SetActive(InputControl.isPickable);
			WeaponBehavior wb = playerWeapons.weaponOrder[playerWeapons.currentWeapon].GetComponent<WeaponBehavior>();
			
			// Weapon 0 shows the last sprite in Guns, a full slider and no ammo text. Weapon 1
			// shows no ammo text, and zoom and reload are disabled for it. Higher weapons show
			// "bulletsLeft/ammo", for example "15/90".
			if(playerWeapons.currentWeapon>0)
			{
				if(playerWeapons.currentWeapon != 1)
				txt_ammo.text = wb.bulletsLeft+"/"+wb.ammo;
				else
					txt_ammo.text = string.Empty;
				
			// The slider is the fraction of the clip that is loaded: 15 of 30 gives 0.5.
			sldr_reload.value = (float)wb.bulletsLeft/wb.bulletsToReload;
				
			// Guns is offset by one from weapon indices, so weapon 3 uses Guns[2].
			currentWeapon.sprite = Guns[playerWeapons.currentWeapon-1];
				
			}
			else
			{
				currentWeapon.sprite = Guns[Guns.Length-1];
				sldr_reload.value = 1;
				txt_ammo.text = string.Empty;
				
			}

			btn_stand.SetActive(fpsRigidBodyWalker.crouched);
			btn_crouch.SetActive(!fpsRigidBodyWalker.crouched);

			btn_zoom.interactable = !(playerWeapons.currentWeapon==1);

			btn_reload.interactable = !(playerWeapons.currentWeapon==1);

			if(btnBomb)
			{
				btnBomb.SetActive(DrinkPickup.canPlaceBomb);
			}
			if(enableBombTimer && countDown)
			{
				txt_Timer.gameObject.SetActive(true);
				// Converts the two clock values to seconds: 2 minutes and 5 seconds gives 125.
				txt_Timer.text = LevelControl.instance.GetTimeString(countDown.minutClock.value*60+countDown.secondClock.value);
			}


			if(btn_Silencer)
			{

				btn_Silencer.gameObject.SetActive(PlayerProfile.instance.barrelBullets>0);

				// Forces the silencer off when barrel bullets run out. The button color below then
				// shows the disabled tint.
				if(PlayerProfile.instance.barrelBullets <= 0)
				{
					PlayerProfile.instance.BarrelBulletsStatusProp = false;
				}



				btn_Silencer.gameObject.GetComponent<Image>().color = PlayerProfile.instance.BarrelBulletsStatusProp == true?btn_Silencer_Normal:btn_Silencer_Disabled;
				btn_Silencer.transform.GetChild(0).GetComponent<Text>().text = ""+PlayerProfile.instance.barrelBullets;
			}


			yield return new WaitForSeconds(0.3f);
		}

	}
	void OnEnable()
	{	
		if(!isRunning)
			StartCoroutine("UpdateGUI");
		
		
		
	}
	void OnDisable()
	{
		
		isRunning = false;
	}
	void OnPointerEnter(UnityEngine.EventSystems.PointerEventData ev)
	{
		print("hovering...");
	}
	
}
