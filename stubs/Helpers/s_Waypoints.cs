// Stand-in for the s_Waypoints helper script: moves its object along the waypoints, round and round, while enabled.
using UnityEngine;

public class s_Waypoints : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 5;
	int current;

	void Update()
	{
		if (waypoints == null || waypoints.Length == 0) return;
		Vector3 delta = waypoints[current].position - transform.position;
		float step = speed * Time.deltaTime;
		if (delta.magnitude <= step)
		{
			transform.position = waypoints[current].position;
			current = (current + 1) % waypoints.Length;
		}
		else transform.position += delta.normalized * step;
	}
}
