// Stand-in for the LevelLoadFade helper script: holds for the fade's length, then destroys its object, reloading the level when asked.
using System.Collections;
using UnityEngine;

public class LevelLoadFade : MonoBehaviour
{
	public void FadeAndLoadLevel(Color color, float fadeLength, bool reload)
	{
		StartCoroutine(Fade(fadeLength, reload));
	}

	IEnumerator Fade(float fadeLength, bool reload)
	{
		yield return new WaitForSeconds(fadeLength);
		if (reload) Application.LoadLevel(Application.loadedLevel);
		Destroy(gameObject);
	}
}
