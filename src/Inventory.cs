/*
 * Keeps the last awoken instance and its bomb count.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {

	public static Inventory instance;
	public int bombs;

	void Awake ()
	{
		instance = this;
	}
}
