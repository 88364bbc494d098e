/*
 * Lists the weapon objects by slot and the index of the weapon in use.
 */
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {

	public GameObject[] weaponOrder;
	public int currentWeapon;
}
