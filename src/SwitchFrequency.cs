/*
 * When enabled, locks input, resets the game status, and counts a displayed frequency up from
 * startValue to finalValue every 0.01 seconds. When the count finishes, it updates the ground
 * instruction queue and hides its parent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SwitchFrequency : MonoBehaviour {

	public Text txt; 
	public Slider loading;
	public float startValue;
	public float finalValue;
	public float speed;
	public static SwitchFrequency instance;

	void OnEnable() {
		txt = GetComponent<Text>();
		instance = this;
		InputControl.instance.lockControls = true;
		LevelControl.instance.GameStatusChange(GameStatus.defaultStatus);
		StartCoroutine("UpdateFrequency");
	}
	IEnumerator UpdateFrequency() {
		// Example: startValue 80, finalValue 100 and speed 2 take 10 steps, and the slider runs
		// from 0.82 to 1.0. Speed must be positive for the loop to end. Because startValue keeps
		// its final value, enabling the object again skips straight to the finish.
		while(startValue<finalValue){
			startValue+=speed;
			txt.text = ""+startValue+".00 MHz";
			loading.value = (startValue/finalValue);
			yield return new WaitForSeconds(0.01f);
		}
		GHQCommunication.instance.UpdateGroundInstructionQueue();
		transform.parent.gameObject.SetActive(false);
	}
}
