// Stand-in for the SmoothFollow helper script: keeps its object behind and above the target, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10, height = 5;

	void LateUpdate()
	{
		if (!target) return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
