/*
 * Data for one cover spot: its transforms and an occupied flag.
 */
using UnityEngine;

[System.Serializable]
public class CoverPoint {
	[HideInInspector]
	public bool occupied;
	public Transform Parent;
	[HideInInspector]
	public Transform firingPoint;
	[HideInInspector]
	public Transform safePoint;
}
