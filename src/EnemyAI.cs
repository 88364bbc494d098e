using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy state machine: patrols until it sees the player, then chases, takes cover, shoots and
/// reloads. SetUpRespawn marks it offline for EnemiesController.
/// </summary>
[RequireComponent(typeof(UnityEngine.NavMeshAgent))]
public class EnemyAI : MonoBehaviour
{
		public bool debugLog = false;
		[SerializeField]
		private bool isActive = false; // is enemy active?
		private bool isDead = false;
		public Transform Player; // player ref
		private AnimationController anim;
		private NavMeshAgent navMeshAgent;
		public GameObject colliderss;
		private CoverPoint coverPoint;
		public Transform seenDetection;
		public float chaseSpeed = 2.0f;
		public float attackDistance = 10.0f;
		public float listenDistance = 20.0f;
		/// <summary>
		/// Subtracted from the player position when aiming, so the aim point is 2.9 units lower and
		/// 0.21 further along world x.
		/// </summary>
		private Vector3 eyeHeight = new Vector3 (-0.21f, 2.9f, 0);
		public float patrolSpeed = 2.0f;
		public bool patrol = false;
	
		public LayerMask mask = 1 << 9;
		public GameObject[] wayPoints;
		[HideInInspector]
		public int index = 0;
		private bool wasReloading = false; // used to reposition enemies after reload animation
		private bool findCover = false;
		[HideInInspector]
		public Vector3 postion;			// respawn position
		[HideInInspector]
		public Quaternion rotation;		// respawn rotation
		[HideInInspector]
		public bool goneOffline = false;	// is gone offline i.e. the enemy outsite the player visible range
		private EnemyAttack  enemyAttack;
		[HideInInspector]
		public bool busyInActivation = false; // dont disturb if busy to acivate nearby enemies
		private bool canChase = true; // dont chase if enemy can hit the player
				
		

	private void Start() {
				// Falls back to the object tagged FPSCamera; all distances and aiming use it.
				Player = Player == null ? GameObject.FindGameObjectWithTag ("FPSCamera").transform : Player;
				anim = GetComponent<AnimationController>();
				UpdateTransform();	// set enemy default transform as of now
				enemyAttack = GetComponent<EnemyAttack>();
				navMeshAgent = GetComponent<NavMeshAgent> ();				
				// Decisions start after 1 s and repeat each second, so reactions lag by up to a
				// second.
				InvokeRepeating("UpdateAI",1f,1f); // update to decide atomation behaviour, real time updates kills fps
	}

	
	
	
	
	private void UpdateAI ()
	{
				GameStatus st = LevelControl.instance.gameStatus; // get status
				// Outside Resume or Playing the enemy is unlocked and set idle each tick.
				if (st == GameStatus.Resume || st == GameStatus.Playing){ // is player playing
					
						float dist = GetDistance ();
						
						// first slog of code deal when the enemy is Active/Chasing the player
						
						if (isActive && !isDead) {
								
								// if player inside the c chasing distance, chase the player
								if (dist < listenDistance) {
										
										// move towards player until mellee range is reached
										if (dist > attackDistance  && canChase) {
												// Leaving to chase frees the held cover point, and
												// findCover forces a new search once back in range.
												chase ();
												findCover = true;
												if (coverPoint != null) {
														coverPoint.occupied = false;
														coverPoint = null;
												}
										} else {
												
												// canChase becomes true again only in UpdateRespawn,
												// so the enemy does not chase again before
												// respawning.
												canChase = false; // stop chaisng, teh gun range is here
												
												// Below 700 means no in-range tick since the last
												// GotActive; raising it to 700 below makes the
												// search run once.
												if(listenDistance < 700 || findCover)
												{
													FindAndHideUnderCover();
													findCover =false;

												}

												
												// meelle attack	
												Attack();
												// The enemy keeps attacking while the player stays
												// within 700.
												listenDistance = 700;
										}
										
								} 
								
								
								// else section of code deals when the enemy is Alerted
						} else if(!isDead){
							
								if (patrol) {
										DoPatrol ();
								} 
							
								// go active when the enemy sees OR comes near the player
								if(CanSeePlayer() ){
									GotActive (false);
								}
								
								// A null seenDetection makes CanSeePlayer cast from this
								// transform; within 3 units the enemy activates without sight.
								if((dist < attackDistance && CanSeePlayer(seenDetection)) || dist < 3f){
									   
									   GotActive(false);
								}
						}
				}else{
						anim.locked=false;anim.UpdateAnimation(AnimationType.idle); // if game paused, just keep the enemies idle
				}
	}

	// called when enemy loses oartol or in player sight, or sees player, or kills myself(AI) or nearby AI
	
	public void GotActive(bool nearbyOnly = false){
			// A dead enemy is not reactivated, but colliderss is still removed below.
			if (!isDead) {
				isActive = true;
				patrol = false;
				listenDistance = 200;
				if(nearbyOnly){
					// A relayed alert uses radius 5, a direct one 20, so alerts spread in short
					// hops.
					StartCoroutine("activateNeighbours",5);
				} else {
					StartCoroutine ("activateNeighbours", 20);
				}
			}

			if (colliderss) {
				// A respawning enemy hides colliderss for reuse; otherwise it is destroyed.
				if(GetComponent<CharacterDamage>().respawnObject){
					colliderss.SetActive(false);
				}else{
					Destroy (colliderss, 0);
				}
			}
	}

	// Enemeis got active when, alerted by player or killed nearby enemies

	
	// Used to disable everything but ragdolls
	public void GotDeactive(){
		
		isActive = false;
	}
	
	// Used to determine wether the enemies should start chasing player or not
	public bool amIActive(){
		return isActive;
	}
		

	
	// used to get enemies around-kills player or shoots
	public IEnumerator activateNeighbours (float radius){
		
		// ignore if bullets increased in the count
		if(busyInActivation || (PlayerProfile.instance.barrelBullets > 0 && PlayerProfile.instance.BarrelBulletsStatusProp)){
			yield break;
		}
		busyInActivation = true;
		
		Collider[] enemies =  Physics.OverlapSphere(transform.position, radius, mask);
		foreach (Collider enemy in enemies) {
			
			if(enemy != null){
				if(enemy.gameObject.layer == 9 && gameObject != enemy.gameObject){
					// Passing true keeps the neighbour's own spread at radius 5.
					enemy.gameObject.SendMessageUpwards("GotActive",true,SendMessageOptions.DontRequireReceiver); // send it
				}
			}
			// One collider per second, so n colliders take n seconds to go through.
			yield return new WaitForSeconds(1f); // 1 sec delay to decrease fps lag-do it slowly
		}
		busyInActivation = false;
		
	}
	
		
	
	public void Attack ()
	{	
				// Acts only once the agent is below 1 unit/s, so it does not fire while moving.
				if (navMeshAgent.velocity.magnitude < 1f) {
						
						// stop agent and idle
						navMeshAgent.Stop (true);
						anim.UpdateAnimation (AnimationType.idle);
						
						// okay enemy reloading?
						if (enemyAttack.reloading) {
								// Runs each tick while reloading; each run re-issues the move to
								// the safe point.
								StartCoroutine (ReloadAnims());
						}
						// reloading recently 
						else if (wasReloading) {
								// reposition enemy
								GotoFirePoint ();
								wasReloading = false;
						}
						// finally fire!
						else {
								// Turns the whole body toward the aim point, pitch included.
								transform.LookAt (Player.position - eyeHeight);
								enemyAttack.Fire ();								
						}
						
				}
	}

	/// <summary>
	/// Waits for its own search, then polls every 0.02 s while the manager's selectedPoint stays
	/// null because no point is free.
	/// </summary>
	private IEnumerator UpdateCoverPoint(){
		yield return StartCoroutine(EnemiesCoverPointsManager.instance.GetClosestCoverPoint(Player.position));
		// wait till value is set
		while(EnemiesCoverPointsManager.instance.selectedPoint == null){yield return new WaitForSeconds(0.02f);}
		
		// take the selected point
		coverPoint = EnemiesCoverPointsManager.instance.selectedPoint;
		// go behind the obstacle rather than start shooting mid-way
		HideUnderCover();
	}

	private IEnumerator ReloadAnims(){
		anim.locked = false;
		HideUnderCover(); // go behind the cover while reloading
		yield return new WaitForSeconds(1f);		
		// Still reloading after 1 s sets wasReloading, so the next tick after the reload moves to
		// the firing point.
		wasReloading = enemyAttack.reloading; // reposition when done reload
	}

	private void HideUnderCover(){

		// if cover point found
		if(coverPoint != null){
			// The run animation must show even under the reload lock, so the lock is lifted for
			// one call and then restored.
			bool lastLock = anim.locked;
			// might be locked due to reload anmiations
			
				anim.locked = false;
				anim.UpdateAnimation(AnimationType.run);
				anim.locked = lastLock;
			
			// go to hidden position and wait
			navMeshAgent.destination =	coverPoint.safePoint.position; 
			// Zero stopping distance makes the agent end on the point itself.
			navMeshAgent.stoppingDistance = 0f;
			navMeshAgent.speed = chaseSpeed;	
		}
	}

	private void GotoFirePoint(){

		// if cover point found
		if(coverPoint != null){
			bool lastLock = anim.locked;
			// might be locked due to reload anmiations
			
			
				anim.locked = false;
				anim.UpdateAnimation(AnimationType.run);
				anim.locked = lastLock;
			
			// go to firing position
			navMeshAgent.destination =	coverPoint.firingPoint.position; 
			navMeshAgent.stoppingDistance = 0f;
			navMeshAgent.speed = chaseSpeed;	
		}
	}

	private void FindAndHideUnderCover(){

		StartCoroutine(UpdateCoverPoint());
	}
	
	// Used to Setup objects to waitfor respawn
	public void SetUpRespawn(){
		// isDead is cleared before GotActive so the enemy comes back active.
		this.isDead = false;
		this.goneOffline = true;
		GotActive(false);

	}
	
	// Loading Objects from saved points
	public void UpdateRespawn(){
		// Restores the pose saved by UpdateTransform in Start.
		transform.position = postion;
		transform.rotation = rotation;
		
		this.goneOffline = false;
		anim.locked = false;
		canChase = true;
		
		anim.locked = false;anim.UpdateAnimation(AnimationType.idle);
	}
	
	// Used to save enemies objects transforms before playing the level means in scene loading time
	public void UpdateTransform(){
		this.postion = transform.position;
		this.rotation = transform.rotation;

		
	}
	
	private void DoPatrol(){
				
				// With no waypoints or a missing current one, patrolling is switched off.
				if (wayPoints == null || wayPoints.Length == 0 || !wayPoints[index]) {
			
						patrol = false;
						return;
				}
		
				anim.UpdateAnimation (AnimationType.walk);
		
				navMeshAgent.destination = wayPoints [index].transform.position;
				navMeshAgent.stoppingDistance = 0; 
				navMeshAgent.speed = patrolSpeed;
		
				// Compared on the horizontal plane at the waypoint's height; within 0.1 units the
				// index wraps forward, e.g. 2 to 0 with three waypoints.
				if (Vector3.Distance (wayPoints [index].transform.position, new Vector3 (transform.position.x, wayPoints [index].transform.position.y, transform.position.z)) < 0.1f) {
						index = (index + 1) % wayPoints.Length;
				}
		
	}
	
	
	
	
	
	private void Die ()		// general call since all customers(Health) call when a object haven health <=0
	{
		// Stops the agent and alerts enemies within 10 units.
		GotDeactive();
		isDead = true;
		navMeshAgent.Stop (true);
		StartCoroutine("activateNeighbours",10);
		if (colliderss) {
			Destroy (colliderss);
		}
		if (coverPoint != null) {
			coverPoint.occupied = false;
			coverPoint = null;
		}
	}
	
	private void chase ()
	{
				anim.UpdateAnimation (AnimationType.run);
				navMeshAgent.SetDestination (Player.position);
				// The agent halts at attackDistance, where the in-range branch takes over.
				navMeshAgent.stoppingDistance = attackDistance;
				navMeshAgent.speed = chaseSpeed;
	}
	
	private void GoOutOfSight ()
	{
	}
		
	private float GetDistance ()
	{
		return Vector3.Distance (Player.position, transform.position);
	}
	
	// optional, used to get distance ignoring player height
	private float GetDistanceIngnoringHeight ()
	{
		return Vector3.Distance (Player.position, new Vector3 (transform.position.x, Player.position.y, transform.position.z));
	}
	

	/// <summary>
	/// Casts 20 units along t's forward; only a first hit tagged Player counts, so anything in
	/// between blocks sight. lookBefore turns t toward the player first.
	/// </summary>
	public bool CanSeePlayer (Transform t = null, bool lookBefore = false)
	{
				if(t == null){
						t = transform;
	
				}	
	
				if (lookBefore == true) {
						t.LookAt (Player.position);
				}
		
				RaycastHit hit;
				if (Physics.Raycast(t.position,t.forward,out hit,20f)) {
						if (hit.collider.tag == "Player") {
								return true;
						}
				}
	
				return false;
	}
	

	
	private bool MoveTowards(Vector3 position)
	{
		Vector3 delta = position - transform.position;
		delta.y = 0f;

		
		// Within 0.5 horizontal units the target counts as reached and no turning happens.
		if (delta.magnitude < 0.5f)
			return true;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(delta), 3f * Time.deltaTime);
		// Keeps only yaw so the body stays upright.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		float speedModifier = Vector3.Dot(forward, delta.normalized);
		
		// Clamped so facing away from the target gives zero speed, not negative.
		speedModifier = Mathf.Clamp01(speedModifier);
		
		delta = forward * chaseSpeed * speedModifier;
		
		return false;
		
	}
	
	private void RotateTowards(Vector3 position)
	{
		Vector3 delta = position - transform.position;
		delta.y = 0f;
		if (delta.magnitude < 0.01f)
			return;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(delta), Time.deltaTime);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

	}
	
	private void OnAnimatorMoves ()
	{
	}
	
	private void OnAnimatorMove ()
	{ 
		// A patrolling enemy that stalls below 0.1 speed switches to idle.
		if (navMeshAgent.velocity.magnitude < .1f && patrol) {
			anim.UpdateAnimation (AnimationType.idle);
		}
	}
	
	
}
