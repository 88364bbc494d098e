/*
 * Walks an object around patrolPoints in order, looping, as a two-state machine stepped in
 * FixedUpdate: it moves toward the current point until within 1 unit, then waits a random time
 * between the two delay fields before targeting the next point.
 */
using UnityEngine;

public class PatrolBehavior:MonoBehaviour
{
	public Transform[] patrolPoints;
	public float patrolWalkSpeed = 2f;
	public float patrolRotationSpeed = 2f;
	public float delayAtPatrolPointMin;
	public float delayAtPatrolPointMax;

	private PatrolBehaviorState patrolBehaviorState;
	private int patrolPointIndex;
	private float timeToWaitBeforeNextMove;

	private enum PatrolBehaviorState
	{
		MovingToNextPatrolPoint,
		WaitingForNextMove
	}

	void Start ()
	{ 
		patrolPointIndex = 0;
		patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
		timeToWaitBeforeNextMove = UnityEngine.Random.Range(delayAtPatrolPointMin, delayAtPatrolPointMax);
	}

	void FixedUpdate ()
	{
		switch (patrolBehaviorState)
		{
			case PatrolBehaviorState.MovingToNextPatrolPoint:
				UpdateMovingToNextPatrolPoint();
				break;
			case PatrolBehaviorState.WaitingForNextMove:
				UpdateWaitingForNextMove();
				break;
		}
	}
	public static bool lastState = false;

	Vector3 GetCurrentDestination ()
	{
		// patrolPoints must hold at least one point; ChooseNextDestination wraps the index to 0
		// past the last.
		return patrolPoints[patrolPointIndex].position;
	}

	void ChooseNextDestination ()
	{
		patrolPointIndex ++;
		
		if (patrolPointIndex >= patrolPoints.GetLength(0))
		{
			patrolPointIndex = 0;
		}
	}

	void UpdateMovingToNextPatrolPoint ()
	{		
		Vector3 destination = GetCurrentDestination();

		// Each step covers patrolWalkSpeed/1000 of the remaining distance, so the default 2 moves
		// 0.2% per step and slows on approach; the 1-unit check below ends the move.
		transform.position = Vector3.Lerp(transform.position, destination, patrolWalkSpeed / 1000);
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(destination - transform.position), patrolRotationSpeed / 1000);

		if ((GetCurrentDestination() - transform.position).magnitude < 1f) //its like to check if current position reaches the destination
		{
			timeToWaitBeforeNextMove = UnityEngine.Random.Range (delayAtPatrolPointMin, delayAtPatrolPointMax);						
			patrolBehaviorState = PatrolBehaviorState.WaitingForNextMove;
		}
	}

	void UpdateWaitingForNextMove ()
	{				
		// Inside FixedUpdate, Time.deltaTime returns the fixed step length.
		timeToWaitBeforeNextMove -= Time.deltaTime;

		if (timeToWaitBeforeNextMove < 0)
		{
			ChooseNextDestination();
			patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
		}
	}


}
