using UnityEngine;

/// <summary>
/// Only logs particle collisions on this object and changes no state.
/// </summary>
public class EnemyHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnParticleCollision () {
		print ("Collision");
	}
}
