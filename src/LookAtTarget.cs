/*
 * Turns this object about its vertical axis so its back (-forward) faces the current target, and
 * moves on to the next slot, wrapping, whenever that target is null or destroyed; with no targets
 * set, the Player-tagged object is used.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {

	public Transform[] target;
	int index;
	
	void Update () {
		
		if(!target[index])
		{
			index = (index + 1) % target.Length;
		}
		else
		{
			transform.rotation = Quaternion.FromToRotation(- Vector3.forward, (new Vector3(target[index].position.x, transform.position.y, target[index].position.z) - transform.position).normalized);
		}
	}
	
	void Awake ()
	{
		if(target.Length <= 0) {
			target = new Transform[1];
			target[0] = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}
}
