/*
 * Holds the weapons object; Scenes sets it to the player's Weapons.
 */
using UnityEngine;

public class CameraKick : MonoBehaviour {

	public GameObject weaponObj;
}
