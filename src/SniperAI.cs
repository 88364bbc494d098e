/*
 * Drives an enemy that stays idle until a 20-unit forward raycast from its parent hits an object
 * tagged Player. After that, on each frame while the game is playing or resumed, it either walks
 * toward the player or stands and fires. GotActive sets isActive only while the enemy is alive,
 * and Die clears isActive and sets isDead, so a dead enemy never reactivates. Once the enemy
 * reaches attack range it stops chasing for good. It then turns toward a point 1.5 units below the
 * player and calls Fire on its EnemyAttack component.
 */
using UnityEngine;

public class SniperAI : MonoBehaviour {

	public Transform Player;
	CharacterController controller;
	AnimationController anim;
	NavMeshAgent navMeshAgent;

	/// <summary>
	/// Becomes false the first time the enemy reaches attack range and is never set back to true,
	/// so the enemy keeps firing even if the player retreats past attackDistance.
	/// </summary>
	bool canChase = true;

	[SerializeField] bool isActive;
	[SerializeField] bool isDead;

	public float chaseSpeed = 2f;
	/// <summary>
	/// Both limits are compared with the straight 3D distance from GetDistance. With the defaults,
	/// the enemy chases between 10 and 20 units, fires at 10 or less, and does nothing at 20 or
	/// more.
	/// </summary>
	public float attackDistance = 10f; 
	public float listenDistance = 20f; 
	// Use this for initialization
	void Start () {
	
		// Keeps a player assigned in the inspector, otherwise looks one up by tag; if no object is
		// tagged Player, reading transform throws.
		Player = Player == null ? GameObject.FindGameObjectWithTag("Player").transform : Player;
		controller = GetComponent<CharacterController>();
		anim = GetComponent<AnimationController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		var gameStatus = LevelControl.instance.gameStatus;
		// Any other game status freezes the enemy in place.
		if(gameStatus == GameStatus.Resume || gameStatus == GameStatus.Playing)
		{
			if(isActive){
		
				float distance = GetDistance();
				// Example with defaults: at 15 units the enemy chases; at 8 units it fires, and it
				// also fires at 15 once it has been within 10.
				if(distance < listenDistance && !isDead ){
					if(distance > attackDistance && canChase){
						chase();
					} else {
						canChase = false;
							
						// Whichever of the two is higher, the aim point ends 1.5 units below the
						// player's transform position.
						Vector3 aimPoint = Player.position;
						if(transform.position.y - aimPoint.y > 0){
							aimPoint.y -= 1.5f;
						} else if (transform.position.y - aimPoint.y <= 0){
								aimPoint.y -= 1.5f;
						}

						// Uses horizontal distance only, measured with the player moved to the
						// enemy's height, against a fixed 10. When closer, the enemy turns
						// smoothly with yaw only and calls Fire(true); when farther, LookAt tilts
						// it fully toward the aim point and it calls Fire(false).
						if(Vector3.Distance(transform.position, new Vector3(Player.position.x,transform.position.y,Player.position.z)) < 10) {
							RotateTowards(aimPoint);
							GetComponent<EnemyAttack>().Fire(true);
						} else {
							transform.LookAt(aimPoint);
							GetComponent<EnemyAttack>().Fire(false);
						}
						
					}
				}
			} else if (CanSeePlayer() && !isDead) {
				GotActive();
			}
		}
	}
	public void GotActive()
	{
		if(!isDead)	isActive = true;
	}

	public void GotDeactive()
	{
		isActive = false;
	}
	
	/// <summary>
	/// Clearing isActive and setting isDead together stops both the attack branch and reactivation
	/// through CanSeePlayer.
	/// </summary>
	void Die()
	{
		GotDeactive();
		isDead = true;
	}
	void chase() {
		// Lerping by deltaTime turns the enemy gradually toward the player. SimpleMove takes a
		// speed per second and applies gravity itself.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Player.position - transform.position), Time.deltaTime);
		controller.SimpleMove(transform.forward * chaseSpeed);
	}


	/*Nav position*/
	void chase_Nav() 
	{
		//**If the soldier can not reach the character**//
		if (Vector3.Distance(Player.position, transform.position) > navMeshAgent.remainingDistance) {
			return;
		}

		//**If the distance is in between the attack**//
		if (navMeshAgent.remainingDistance > attackDistance && navMeshAgent.remainingDistance < listenDistance) {
			navMeshAgent.destination = Player.position;	
			anim.UpdateAnimation(AnimationType.walk);

		} else {
			navMeshAgent.destination = Player.position;	
			navMeshAgent.Stop();
			listenDistance *= 3;
			RotateTowards(Player.position);
			GetComponent<EnemyAttack>().Fire(false); 
		}

		if ((navMeshAgent.remainingDistance == Mathf.Infinity || navMeshAgent.remainingDistance <= 0.03f || navMeshAgent.pathStatus != NavMeshPathStatus.PathComplete)) {
			navMeshAgent.destination = Player.position;
			navMeshAgent.ResetPath ();
		}
	}


	void GoOutOfSight(){}	
	float GetDistance() {
		return Vector3.Distance(Player.position, transform.position);
	}
	/// <summary>
	/// Returns true only when the first collider hit within 20 units is tagged Player, so anything
	/// in between blocks the sighting. The ray is cast from the parent transform, which therefore
	/// must exist.
	/// </summary>
	public bool CanSeePlayer(){
		RaycastHit hit;
		
		if (Physics.Raycast(transform.parent.position, transform.parent.forward, out hit, 20)) {
			if (hit.collider.tag == "Player") {
				return true;
			}   
		}
		return false;
	}

	bool MoveTowards (Vector3 position) {
		Vector3 dir = position - transform.position;
		dir.y = 0.0f;
		if (dir.magnitude < 0.5f) {
			return true;
		}
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 3.0f * Time.deltaTime);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// Get a value based on how parallel the two vectors are
		float forwardAmount = Vector3.Dot(forward, dir.normalized);
		forwardAmount = Mathf.Clamp01(forwardAmount);
		
		dir = forward * chaseSpeed * forwardAmount;
		
		controller.SimpleMove(dir);
		
		return false;
	}

	/// <summary>
	/// Skips targets closer than 0.1 units so that LookRotation never receives a near-zero vector.
	/// The blend factor is 20 × deltaTime, about 0.33 per frame at 60 fps, and the pitch and roll
	/// are then zeroed so that only yaw remains.
	/// </summary>
	void RotateTowards (Vector3 position) {
		Vector3 delta = position - transform.position;
		if (delta.magnitude < 0.1f) {
			return;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(delta), 2.0f * Time.deltaTime * 10);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
	void OnAnimatorMoves() {
		if (navMeshAgent.desiredVelocity.magnitude > 3.0f) {
			anim.UpdateAnimation(AnimationType.run);
		} else if (navMeshAgent.desiredVelocity.magnitude > 0.2f) {
			anim.UpdateAnimation(AnimationType.walk);
		}
	}
}
