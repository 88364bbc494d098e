/*
 * On Die, hides one object, shows others, and spawns a copy of the weapon prefab that is destroyed
 * after 30 seconds.
 */
using UnityEngine;

public class ThrowWeapon : MonoBehaviour {
	
	public GameObject weapon;
	public GameObject otherObject;
	public GameObject wireless;
	public GameObject disableWeapon;
	public Transform gunInstantiatePoint;
	public bool applyForce;
	
	void Die () {
	
		if(disableWeapon)
			disableWeapon.SetActive(false);
		if(otherObject){
			otherObject.SetActive(true);
		}
		if(wireless){
			wireless.SetActive(true);
		}
		// The copy keeps the rotation of gunInstantiatePoint, but its position is then replaced
		// with this object's position.
		GameObject obj = Instantiate(weapon,gunInstantiatePoint.position,gunInstantiatePoint.rotation) as GameObject;
		
		if(obj){
			obj.transform.position = transform.position;
			obj.SetActive(true);
			// Pushes the copy 8 units of impulse along its own forward direction, but only when it
			// has a rigidbody and applyForce is set.
			if(obj.rigidbody && applyForce)
				obj.rigidbody.AddForce(obj.transform.forward*8,ForceMode.Impulse);
		}
		
		Destroy(obj,30);
	}
}
