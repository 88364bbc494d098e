using UnityEngine;

/// <summary>
/// Plays a climb animation on this camera, then moves the player to targetUp or targetDown.
/// climbNow is static, so one request is consumed by the first director zone holding a player.
/// </summary>
public class CameraClimber : MonoBehaviour {


	public bool goUp = true; // climb direction(up or down)

	bool isClimbing; // already climbing?
	Transform player; // reference to player
	public Transform targetUp; // positions to set when done climbin up
	public Transform targetDown; // position to set when done climbin down
	public static bool climbNow; // used to climb(up/down) flag
	public bool director  = true;

	public static bool canClimb = false; // detects if inside the climb zone

	void Start () {
		// The animator stays frozen until a climb starts; ClimbUp and ClimbDown set its speed to
		// 1.
		if(GetComponent<Animator>()){
				GetComponent<Animator>().speed = 0f;
		}
		climbNow = false;
		canClimb = false;
	}


	// player done climbing up
	void DoneClimbingUp(){

			// adjust player position
			player.position = targetUp.position;

			// disable camera
			GetComponent<Camera>().enabled = false;
			// Freezing the animator and clearing both bools leaves it ready for the next climb.
			GetComponent<Animator>().speed = 0f;
			GetComponent<Animator>().SetBool("up",false);
			GetComponent<Animator>().SetBool("down",false);
			isClimbing = false;
	}

	// player done climbing down
	void DoneClimbingDown(){

			// adjust player position
			player.position = targetDown.position;

			// disable camera
			GetComponent<Camera>().enabled = false;

			GetComponent<Animator>().speed = 0f;
			GetComponent<Animator>().SetBool("up",false);
			GetComponent<Animator>().SetBool("down",false);
			isClimbing =false;
	}


	// called from another script
	void ClimbUp(Transform plyr){
			// ignore when climbing
			isClimbing = true;

			// save player transform
			player = plyr;
		
			// enable camera animation
			GetComponent<Camera>().enabled = true;
			
			GetComponent<Animator>().speed = 1f;
			GetComponent<Animator>().SetBool("up",true);
			GetComponent<Animator>().SetBool("down",false);
		

	}

	// called from another script
	void ClimbDown(Transform plyr){
			// ignore when climbing
			isClimbing = true;

			// save player transform
			player = plyr;
		
		
			// enable camera animation
			GetComponent<Camera>().enabled = true;
		
			GetComponent<Animator>().speed = 1f;
			GetComponent<Animator>().SetBool("down",true);
			GetComponent<Animator>().SetBool("up",false);

	}

	// player got near
	void OnTriggerEnter(Collider col){

		// if player and not climbing already, save transform
		if(col.tag == "Player" && !isClimbing){
			// A player entering during a climb is not re-captured; the climb already stored it.
			player = col.transform;
			canClimb = true;
		}
	}

	// UPDATE
	void Update(){

			// player exists, user input
			if(player != null && climbNow && director){
				// Cleared before sending so one request gives one climb.
				climbNow = false;

				// go up
				if(goUp){
					// The message goes to the parent's first child, which must be the climber;
					// with DontRequireReceiver a missing handler stays silent.
					transform.parent.GetChild(0).SendMessage("ClimbUp", player, SendMessageOptions.DontRequireReceiver);
				}
				// go down
				else{
					transform.parent.GetChild(0).SendMessage("ClimbDown", player,SendMessageOptions.DontRequireReceiver);
				}
			}
	}


	// left the trigger? no data needed
	void OnTriggerExit(Collider col){
		if(col.tag == "Player"){
			canClimb = false;
			player = null;
		}
	}

	void OnTriggerStay(Collider col){
		
		if(col.tag == "Player"){canClimb=true;}
	}
		
}
