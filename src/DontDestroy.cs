using UnityEngine;
using System.Collections;

public class DontDestroy : MonoBehaviour {

	public static DontDestroy instance;
	public GameObject bootCamp, millitaryBase;
	public bool EnableEnvSwitching = true;  // if you don't wanna change ev.s between scenes, Turn it off here, or in Inspector

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject);
		instance = this;

	}

	public IEnumerator DestroyBeforeLoad(){
		DestroyImmediate(gameObject);
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Build indexes 5 and 6 use the military base, every other scene the boot camp; timeScale is
	/// also restored to 1 after each load.
	/// </summary>
	void OnLevelWasLoaded (int level){
		
		if (EnableEnvSwitching) {
			if (level == 5 || level == 6) {
				millitaryBase.SetActive (true);
				bootCamp.SetActive (false);
			} else {
				bootCamp.SetActive (true);
				millitaryBase.SetActive (false);
			}
		}
		//pause
		if (Time.timeScale < 1)
			Time.timeScale = 1;
		
	}


}
