/*
 * A trigger that walks the Player up stairs. On entry it saves the SmoothMouseLook vertical angle,
 * forces it to 85 and keeps moveY at 1 every frame and trigger tick. On exit it restores the angle
 * and sets moveY to 0.
 */
using UnityEngine;

public class AutoClimbStairs : MonoBehaviour {

	bool climbNow; // climb
	SmoothMouseLook sml; // smooth mouse ref
	float rotationY = 0f; // to set mouse rotation when colliding

	void Start () {
		sml = Camera.main.transform.parent.GetComponent<SmoothMouseLook>();
	}

	void  Update(){
		if(climbNow){
			InputControl.instance.moveY = 1f;
		}
	}

	void OnTriggerEnter(Collider col){

		if(col.tag == "Player"){
			climbNow = true;
			InputControl.instance.moveY = 1f;

			// rotate
			rotationY = sml.rotationY;
			sml.rotationY = 85f;
		}
	}

	void OnTriggerStay(Collider col){
		if(col.tag == "Player"){
			InputControl.instance.moveY = 1f;
		}
	}

	void OnTriggerExit(Collider col){
		if(col.tag == "Player"){
			climbNow = false;
			sml.rotationY = rotationY;
			InputControl.instance.moveY = 0f;
		}
	}
}
