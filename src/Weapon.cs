/*
 * Holds one weapon's state, found by weaponIndex in PlayerWeapons.weaponOrder, and copies it
 * between that weapon's WeaponBehavior and PlayerPrefs. StoreFromPlayer and StoreIntoPlayer move
 * the values out of and back into the behaviour, while StoreIntoPrefs and StoreFromPrefs write and
 * read the prefs. StoreFromPrefs falls back to the live weapon when no saved entry exists.
 * haveWeapon is kept as 1 or 0 so that it fits an int pref.
 */
using UnityEngine;

public class Weapon {
	
	//Helps format prefs
	public int weaponIndex;
	
	//Important variables to track
	public int haveWeapon;
	public int ammo;
	public int bulletsLeft;			
	public int bulletsPerClip; 		
	public int bulletsToReload;  	
	public float damage;  

	//Strings
	public string haveWeaponString{
		get{
			// Example: weaponIndex 3 gives the key haveWeapon3, so each weapon needs a distinct
			// index or their prefs overwrite each other.
			return "haveWeapon"+weaponIndex;
		}
	}
	public string ammoString{
		get{
			return "ammo"+weaponIndex;
		}
	}
	public string bulletsLeftString{
		get{
			return "bulletsLeft"+weaponIndex;
		}
	}
	public string bulletsPerClipString{
		get{
			return "bulletsPerClip"+weaponIndex;
		}
	}
	public string bulletsToReloadString{
		get{
			return "bulletsToReload"+weaponIndex;
		}
	}
	public string damageString{
		get{
			return "damage"+weaponIndex;
		}
	}
	public Weapon(int wpIndex, PlayerWeapons pw){
		this.weaponIndex = wpIndex;
		// Reads the PlayerWeapons found on the main camera's CameraKick.weaponObj, so that camera
		// and component must exist when a Weapon is constructed.
		this.StoreFromPlayer(Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>());
	}
	public void StoreIntoPrefs(){
		PlayerPrefs.SetInt(haveWeaponString, haveWeapon);
		PlayerPrefs.SetInt(ammoString, ammo);
		PlayerPrefs.SetInt(bulletsLeftString, bulletsLeft);
		PlayerPrefs.SetInt(bulletsPerClipString, bulletsPerClip);
		PlayerPrefs.SetInt(bulletsToReloadString, bulletsToReload);
		PlayerPrefs.SetFloat(damageString, damage);
	}
	public void StoreFromPrefs(){
		// Only the haveWeapon key is checked; the other keys are expected to have been written
		// together with it by StoreIntoPrefs.
		if(PlayerPrefs.HasKey(haveWeaponString)){
			this.haveWeapon = PlayerPrefs.GetInt(haveWeaponString);
			this.ammo = PlayerPrefs.GetInt(ammoString);
			this.bulletsLeft = PlayerPrefs.GetInt(bulletsLeftString);
			this.bulletsPerClip = PlayerPrefs.GetInt(bulletsPerClipString);
			this.bulletsToReload = PlayerPrefs.GetInt(bulletsToReloadString);
			this.damage = PlayerPrefs.GetFloat(damageString);
		} else {
			this.StoreFromPlayer(Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>());
		}
	}
	public void StoreFromPlayer(PlayerWeapons pw){
	
		// weaponIndex must be a valid index into weaponOrder.
		WeaponBehavior weaponBehavior = pw.weaponOrder[weaponIndex].GetComponent<WeaponBehavior>();
		haveWeapon = weaponBehavior.haveWeapon ? 1 : 0;
		ammo = weaponBehavior.ammo;
		bulletsLeft = weaponBehavior.bulletsLeft;
		bulletsPerClip = weaponBehavior.bulletsPerClip;
		bulletsToReload = weaponBehavior.bulletsToReload;
		damage = weaponBehavior.damage;
	}
	public void StoreIntoPlayer(PlayerWeapons pw){
		WeaponBehavior weaponBehavior = pw.weaponOrder[weaponIndex].GetComponent<WeaponBehavior>();
		// Only a stored value of exactly 1 counts as owning the weapon.
		weaponBehavior.haveWeapon = haveWeapon==1;
		weaponBehavior.ammo = ammo;
		weaponBehavior.bulletsLeft = bulletsLeft;
		weaponBehavior.bulletsPerClip = bulletsPerClip;
		weaponBehavior.bulletsToReload = bulletsToReload;
		weaponBehavior.damage = damage;
	}
}
