using UnityEngine;
using UnityEngine.UI;

public class MyLogger : MonoBehaviour {

	public static string log = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the shared static log, rewritten every frame.
		GetComponent<Text>().text = log;
	}
}
