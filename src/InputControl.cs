/*
 * Keeps the last awoken instance, along with walk input and a controls lock.
 */
using UnityEngine;

public class InputControl : MonoBehaviour {

	public static InputControl instance;
	public static bool isPickable;
	public float moveY;
	public bool lockControls;

	void Awake ()
	{
		instance = this;
	}
}
