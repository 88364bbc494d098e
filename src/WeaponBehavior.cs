using UnityEngine;

public class WeaponBehavior : MonoBehaviour {

	public bool haveWeapon;
	public int ammo;
	public int bulletsLeft;
	public int bulletsPerClip;
	public int bulletsToReload;
	public float damage = 10;

	/// <summary>
	/// One shot along the main camera's view; only a collider whose object or a parent holds
	/// CharacterDamage counts as a hit, and a collider named "Head" as a headshot.
	/// </summary>
	public void Fire ()
	{
		if(bulletsLeft <= 0)
			return;
		bulletsLeft--;
		GameScores.instance.fired++;
		Transform view = Camera.main.transform;
		RaycastHit hit;
		if(!Physics.Raycast(view.position, view.forward, out hit))
			return;
		for(Transform t = hit.collider.transform; t != null; t = t.parent)
		{
			if(t.GetComponent<CharacterDamage>())
			{
				GameScores.instance.hits++;
				if(hit.collider.name == "Head")
					GameScores.instance.headshots++;
				hit.collider.gameObject.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
	}
}
