using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Receives ShowInstruction, StopInstructions and GamePaused on GHQCommunication's parent and shows
/// the queued instruction texts one after another, showTime seconds each.
/// </summary>
public class InstructionQueue : MonoBehaviour {

	public Instruction[] instructions;
	public Text messageText;
	public float showTime = 4.0f;
	Queue<string> queue = new Queue<string>();
	float shownFor;
	bool paused;

	void ShowInstruction (string id)
	{
		foreach(Instruction instruction in instructions)
		{
			if(instruction.instructionID == id)
				queue.Enqueue(instruction.text);
		}
	}

	void StopInstructions ()
	{
		queue.Clear();
		messageText.text = string.Empty;
	}

	void GamePaused (bool pause)
	{
		paused = pause;
	}

	void Update ()
	{
		if(paused)
			return;
		shownFor += Time.deltaTime;
		if(messageText.text != string.Empty && shownFor < showTime)
			return;
		messageText.text = queue.Count > 0 ? queue.Dequeue() : string.Empty;
		shownFor = 0;
	}
}
