/*
 * Controls a guard each frame, but only while the level status is Playing or Resume. An inactive
 * guard becomes active when a 10-unit raycast straight ahead hits a collider tagged "Player". An
 * active guard within listenDistance walks toward the player with the CharacterController until it
 * is within attackDistance. From then on it turns its parent toward the player and fires every
 * frame. Die deactivates the guard and blocks any later activation.
 */
using UnityEngine;

public class GuardAI : MonoBehaviour {

	[SerializeField]
	private bool isActive;
	private bool isDead;
	public Transform Player;
	private CharacterController controller;
	private AnimationController anim;
	private NavMeshAgent navMeshAgent;
	private bool canChase = true;

	public float chaseSpeed = 2.0f;
	public float attackDistance = 10.0f;
	public float listenDistance=20.0f;

	void Start () 
	{
		// Looks up the object tagged "Player" only when no transform was assigned.
		Player = Player == null? GameObject.FindGameObjectWithTag("Player").transform:Player;
		controller = GetComponent<CharacterController>();
		anim = GetComponent<AnimationController>();
		navMeshAgent = GetComponent<NavMeshAgent>();
	}

	void Update () 
	{
		if(LevelControl.instance.gameStatus == GameStatus.Playing || LevelControl.instance.gameStatus ==GameStatus.Resume)
		{
			if(isActive && !isDead)
			{
				float dist = GetDistance();
				if(dist < listenDistance)
				{
					
					if(dist > attackDistance && canChase)
					{
						chase();
					}
					else
					{
						// canChase is never set back to true in this class, so once the guard
						// reaches attack range it stops chasing even if the player moves away.
						canChase = false;
						// The parent transform is rotated, not this one.
						transform.parent.LookAt(Player.position);
						GetComponent<EnemyAttack>().Fire(false);
					}

				}

			}
			else if(CanSeePlayer() && !isDead)
			{
				GotActive();
			}
		}
	
	}

	public void GotActive()
	{
		if(!isDead)
		{
			isActive = true;
		}
	}
	
	public void GotDeactive()
	{
		isActive = false;
	}
	
	void Die()
	{
		GotDeactive();
		isDead = true;
	}
	void chase()
	{

		// Lerp with a Time.deltaTime factor covers only a fraction of the turn per frame.
		// SimpleMove then moves along the current facing and applies gravity.
		transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(Player.position - transform.position),Time.deltaTime);
		controller.SimpleMove(transform.forward *chaseSpeed);

	}

	void chase_Nav()
	{

		// Skips the update when the straight-line distance to the player is greater than the
		// agent's remaining path length.
		if(Vector3.Distance(Player.position,transform.position)>navMeshAgent.remainingDistance)return;
		if(navMeshAgent.remainingDistance > attackDistance && navMeshAgent.remainingDistance < listenDistance)
		{
			navMeshAgent.destination=Player.position;
			anim.UpdateAnimation(AnimationType.walk);
		}
		else
		{
			navMeshAgent.destination=Player.position;
			navMeshAgent.Stop();
			// listenDistance triples on each pass through this branch: 20, then 60, then 180.
			listenDistance*=3;
			RotateTowards(Player.position);
			GetComponent<EnemyAttack>().Fire(false);
		}

		// Resets the path when the remaining distance is infinite, almost zero, or the path is not
		// complete.
		if(navMeshAgent.remainingDistance == Mathf.Infinity || navMeshAgent.remainingDistance  <= 0.03f || navMeshAgent.pathStatus != NavMeshPathStatus.PathComplete)
		{
			navMeshAgent.destination= Player.position;
			navMeshAgent.ResetPath();
		}

	}
	
	void GoOutOfSight()
	{
	}
	
	float GetDistance()
	{
		return Vector3.Distance(Player.position,transform.position);
	}
	public bool CanSeePlayer()
	{
		
		RaycastHit hit;
		if(Physics.Raycast(transform.position,transform.forward,out hit, 10.0f))
		{
			if(hit.collider.tag == "Player")
			{
				return true;
			}
		}
		return false;
	}



	bool MoveTowards(Vector3 position)
	{
		Vector3 dir = position - transform.position;
		dir.y=0;
		// Reports arrival within 0.5 units measured horizontally, since the height difference is
		// zeroed.
		if(dir.magnitude < .5f
		   )
		{
			return true;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(dir),3*Time.deltaTime);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		// Speed scales with how closely the facing matches the target direction: 60° off gives
		// half chaseSpeed, and 90° or more gives zero.
		float curSpeed = Vector3.Dot(forward,dir.normalized);
		curSpeed = Mathf.Clamp01(curSpeed);
		
		dir = forward*chaseSpeed * curSpeed;
		controller.SimpleMove(dir);
		return false;
	}
	
	void RotateTowards(Vector3 position)
	{
		Vector3 dir = position - transform.position;

		if(dir.magnitude < 0.01f)
		{
			return;
		}
		// The Slerp factor is 20 × deltaTime, about a third of the remaining turn per frame at 60
		// fps. Pitch and roll are then cleared.
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(dir),2*Time.deltaTime * 10);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
	}

	void OnAnimatorMoves()
	{
		// Desired speed above 3 selects the run animation and above 0.2 selects walk. Slower
		// speeds leave the animation unchanged.
		if(navMeshAgent.desiredVelocity.magnitude > 3.0f)
		{
			anim.UpdateAnimation(AnimationType.run);
		}
		else if(navMeshAgent.desiredVelocity.magnitude > 0.2f)
		{
			anim.UpdateAnimation(AnimationType.walk);
		}
	}
}
