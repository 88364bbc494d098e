/*
 * Runs the win condition for the current mission. Start shows the start instruction, except for
 * scene index 2 or an empty ID, and starts the coroutine named "Mission_" plus levelCounter.
 * Missions 1, 4 and 5 poll every 0.1 seconds. Mission 1 completes directly, while missions 4 and 5
 * activate levelEnd and this object's capsule collider so the player must then reach it.
 * OnTriggerEnter completes the mission when trigger is set, or starts the end scene in mission 8.
 */
using UnityEngine;
using System.Collections;

public class MissionCompletionHandler : MonoBehaviour {

	public Instruction missionCompleteInst;
	public Instruction missionStartInst;
	public GameObject[] Enemies;
	public int levelCounter = 1;
	private int level1Index = 2, level8count = 8;
	
	public GameObject levelEnd;
	public bool trigger;
	[HideInInspector]
	public bool complete;
	public static MissionCompletionHandler instance;
	
	void Awake ()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(missionStartInst.instructionID != string.Empty && Application.loadedLevel != level1Index)
		{
			GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction", missionStartInst.instructionID, SendMessageOptions.RequireReceiver);		
		}
		// levelCounter must match an existing Mission_ method, because the coroutine is started by
		// name.
		StartCoroutine("Mission_" + levelCounter);
	}
	
	public IEnumerator Mission_1 ()
	{
		bool keepRunning = true;
		while(keepRunning)
		{
			int count = 0;
			// Destroyed enemies test false, so count holds the ones still alive; an empty array
			// completes at the first check.
			foreach (GameObject enemy in Enemies)
			{
				if(enemy)
				{
					count++;
				}
			}
			if(count <= 0)
			{
				keepRunning = false;
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
		MissionComplete();
	}
	
	public IEnumerator Mission_2 ()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	public IEnumerator Mission_3 ()
	{
		yield return new WaitForSeconds(0.1f);
	}

	public IEnumerator Mission_4 ()
	{
		GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction", "what_to_do", SendMessageOptions.DontRequireReceiver);		
		GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction", "explosive_material", SendMessageOptions.DontRequireReceiver);
		bool keepRunning = true;
		while(keepRunning)
		{
			int count = 0;
			foreach (GameObject enemy in Enemies)
			{
				if(enemy)
				{
					count++;
				}
			}
			if(count <= 0)
			{
				keepRunning = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
		levelEnd.SetActive (true);
		GetComponent<CapsuleCollider>().enabled = true;
	}

//Mission 5
	public IEnumerator Mission_5()
	{
		bool keepRunning = true;
		while(keepRunning)
		{
			// Waits until the inventory reports zero or fewer bombs.
			if(Inventory.instance.bombs <= 0)
			{
				keepRunning = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
		levelEnd.SetActive(true);
		GetComponent<CapsuleCollider>().enabled = true;
		GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction", "all_bombs_planted", SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator Mission_6 ()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	public IEnumerator Mission_7 ()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	public IEnumerator Mission_8 ()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	public void MissionComplete ()
	{
		// complete makes this run only once, even when both a coroutine and the trigger reach it.
		if(complete)
		{
		   return;	
		}
		GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction", missionCompleteInst.instructionID, SendMessageOptions.DontRequireReceiver);
		LevelControl.instance.GameStatusChange(GameStatus.Clear);
		LevelControl.instance.locked=true;
		complete = true;
	}
	
	void Mission8Complete ()
	{
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.tag=="Player" && trigger)
		{
			if(levelCounter != level8count)
			{
				MissionComplete();
			}else{
				GameEndSceneManager.instance.StartEndScene();
			}
		}
	}
}
