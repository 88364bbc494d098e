/*
 * Relays instruction IDs from the ground and helicopter arrays to ancestor objects as
 * "ShowInstruction" messages that need no receiver. The ground sequence also locks player input,
 * enables the camera tagged "SniperCamera" at once, and sets that camera's Animator flag
 * "sniperShow" 27 seconds later through Invoke. UnLockControls is the matching release of the
 * input lock. Awake publishes the component through a static instance so other scripts can reach
 * it.
 */
using UnityEngine;
using System.Collections;

public class GHQCommunication : MonoBehaviour {

	public Instruction[] ground_instructions;
	public Instruction[] heli_instructions;

	public static GHQCommunication instance
	{
		get ;
		private set;
	}

	void Awake ()
	{
		instance = this;
	}

	public void UpdateGroundInstructionQueue () 
	{
		foreach(Instruction instruction in ground_instructions)
		{
			// The message starts at the parent and travels upward, so this object's own components
			// never receive it, and a parent transform is required here.
			transform.parent.SendMessageUpwards("ShowInstruction",instruction.instructionID, SendMessageOptions.DontRequireReceiver);
		}
		InputControl.instance.lockControls = true;
		// The Invoke is only scheduled here, so the camera is enabled on the line below well
		// before its animation flag is set.
		Invoke("SniperCamera",27.0f);
		BeforeSniperCamera();
	}

	public void UpdateHeliInstructionQueue () 
	{
		foreach(Instruction instruction in heli_instructions)
		{
			transform.parent.SendMessageUpwards("ShowInstruction",instruction.instructionID, SendMessageOptions.DontRequireReceiver);
		}
	}

	IEnumerator Delay(float d)
	{
		yield return new WaitForSeconds(d);
	}

	void SniperCamera()
	{
		GameObject go = GameObject.FindGameObjectWithTag("SniperCamera");
		go.GetComponent<Animator>().SetBool("sniperShow",true);
	}
	
	void BeforeSniperCamera()
	{
		GameObject go = GameObject.FindGameObjectWithTag("SniperCamera");
		go.GetComponent<Camera>().enabled = true;
	}
	
	public void UnLockControls()
	{
		InputControl.instance.lockControls = false;
	}

	public void PauseGHQ(bool pause)
	{
		if(transform.parent)
		transform.parent.SendMessage("GamePaused",pause,SendMessageOptions.DontRequireReceiver);	
	}
}
