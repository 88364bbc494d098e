using UnityEngine;

/// <summary>
/// A bomb site: while the player stands in its trigger the HUD's bomb button shows, and a tap on it
/// plants one bomb here, once.
/// </summary>
public class DrinkPickup : MonoBehaviour {

	public static bool canPlaceBomb;
	bool playerInside;
	bool used;

	void OnTriggerEnter (Collider col)
	{
		if(col.tag == "Player" && !used)
		{
			playerInside = true;
			canPlaceBomb = true;
		}
	}

	void OnTriggerExit (Collider col)
	{
		if(col.tag == "Player")
		{
			playerInside = false;
			canPlaceBomb = false;
		}
	}

	void Update ()
	{
		if(playerInside && GUIEvents.instance.place)
		{
			used = true;
			playerInside = false;
			canPlaceBomb = false;
			GUIEvents.instance.place = false;
			Inventory.instance.bombs--;
		}
	}
}
