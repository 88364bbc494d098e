/*
 * Moves a map indicator by the player's displacement since Start, with world x mapped to indicator
 * x and world z to indicator y inverted: moving 3 on x and 2 on z shifts the indicator +3 on x and
 * -2 on y.
 */
using UnityEngine;

public class MapEnemyIndication : MonoBehaviour {

	public Transform player;
	public RectTransform playerIndicator;

	private Vector3 OriginalIndicatorPosition;
	private Vector3 OriginalPosition;
	private Vector3 offset = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		
		player = !player ? GameObject.FindGameObjectWithTag("Player").transform : player;
		OriginalPosition = player.position;
		OriginalIndicatorPosition = playerIndicator.position;
	}
	
	// Update is called once per frame
	void Update () {
		offset = player.position - OriginalPosition;
		print (offset);
		playerIndicator.position = new Vector3(OriginalIndicatorPosition.x + offset.x, OriginalIndicatorPosition.y - offset.z, OriginalIndicatorPosition.z);
	}
}
