using UnityEngine;

public class MenuTimeScale : MonoBehaviour {

	void Awake ()
	{
		Time.timeScale = 1;
		// Menu scenes reset time scale and physics step, as gameplay may have left them changed.
		Time.fixedDeltaTime = 0.02f; //default
	}

	// Use this for initialization
	void Start () 
	{	
	}
}
