/*
 * Keeps the last awoken instance, with a barrel bullet count.
 */
using UnityEngine;

public class PlayerProfile : MonoBehaviour {

	public static PlayerProfile instance;
	public int barrelBullets;
	public bool BarrelBulletsStatusProp { get; set; }

	void Awake ()
	{
		instance = this;
	}
}
