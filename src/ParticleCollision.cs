/*
 * Sends 10 damage to whatever a particle hits. Unless that is the player, it raycasts up to 100
 * units along this object's forward and emits the hitSpark effects at the ray's hit point.
 */
using UnityEngine;

public class ParticleCollision : MonoBehaviour {
	public GameObject hitSpark;
	
	void OnParticleCollision(GameObject other) {
		other.SendMessage("ApplyDamage",10, SendMessageOptions.DontRequireReceiver);
		RaycastHit hit;
		
		if(other.tag != "Player" && Physics.Raycast(transform.position, transform.forward, out hit, 100))
		{
			ParticleEmitter[] hitsparkes = hitSpark.GetComponentsInChildren<ParticleEmitter>();
			Debug.DrawLine(transform.position, hit.point, Color.blue);
			hitSpark.transform.position = hit.point;	
			foreach(ParticleEmitter ps in hitsparkes)
			{
				ps.Emit();
			}
		}
	}
}
