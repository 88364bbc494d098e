/*
 * Drives an Animator through one bool parameter per AnimationType name, setting the chosen type's
 * bool true and all others false; while locked is set, calls are ignored.
 */
using UnityEngine;


public enum AnimationType {
	idle,
	run,
	walk,
	reload,
	fire,
	strafeLeft,
	strafeRight,
	death
}


public class AnimationController : MonoBehaviour {
	
	private Animator anim;
	
	public bool locked;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}

	public void UpdateAnimation(AnimationType index) {
			
		if(locked){ return;}
		foreach (AnimationType type in System.Enum.GetValues(typeof(AnimationType))) {
			
			anim.SetBool(type.ToString(), index == type);
			
		}
	}
	
}
