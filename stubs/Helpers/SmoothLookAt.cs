// Stand-in for the SmoothLookAt helper script: turns its object to look at the target.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target) transform.LookAt(target);
	}
}
