using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A mission clock of two sliders, minutes and seconds, counting down to 0:00 while enabled.
/// </summary>
public class CountDown : MonoBehaviour {

	public Slider minutClock, secondClock;
	float elapsed;

	void OnEnable ()
	{
		GUIUpdatePlayMode.instance.countDown = this;
		GUIUpdatePlayMode.instance.enableBombTimer = true;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		while(elapsed >= 1.0f)
		{
			elapsed -= 1.0f;
			if(secondClock.value > 0)
			{
				secondClock.value--;
			}
			else if(minutClock.value > 0)
			{
				minutClock.value--;
				secondClock.value = 59;
			}
		}
	}
}
