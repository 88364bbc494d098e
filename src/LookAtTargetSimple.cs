using UnityEngine;

public class LookAtTargetSimple : MonoBehaviour {

	public Transform target;
	
	// Use this for initialization
	void Start ()
	{
		if(!target)
		{
			// Falls back to the object tagged "Player"; one must exist at Start.
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}
	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
	}
}
