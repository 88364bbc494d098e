/*
 * Moves forward at moveY × walkSpeed per second unless locked; moveY 1 gives 4 units per second.
 */
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour {

	public float walkSpeed = 4.0f;
	public bool crouched;

	void Update ()
	{
		if(!InputControl.instance.lockControls)
		{
			transform.position += transform.forward * InputControl.instance.moveY * walkSpeed * Time.deltaTime;
		}
	}
}
