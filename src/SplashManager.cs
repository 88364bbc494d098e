/*
 * Persists across the scene change, starts an asynchronous load of the scene at levelIndex, shows
 * its progress on a slider, and removes itself once loading is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplashManager : MonoBehaviour {

	public Slider loadingSlider;
	AsyncOperation loading;
	public float offsetMin;
	public float offsetMax = 0.5f;
    public int levelIndex=1;

	void Start () {
		DontDestroyOnLoad(gameObject);
		StartCoroutine("LoadNextLevel");
	}
	
	void Update () {
		if(loading != null){
			// Progress is clamped between offsetMin and offsetMax, so with the defaults of 0 and
			// 0.5 the slider never goes past half.
			loadingSlider.value = Mathf.Clamp(loading.progress, offsetMin, offsetMax);
			if(loading.isDone){
				// Restores normal time scale before the persistent object destroys itself.
				Time.timeScale = 1.0f;
				DestroyImmediate(gameObject);
			}
		}
	}
	IEnumerator LoadNextLevel(){
		loading = Application.LoadLevelAsync(levelIndex);
		yield return new WaitForSeconds(0.01f);
    }
}
