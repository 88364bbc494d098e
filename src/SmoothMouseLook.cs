using UnityEngine;

public class SmoothMouseLook : MonoBehaviour {

	/// <summary>
	/// The view's pitch in degrees; positive looks up.
	/// </summary>
	public float rotationY;

	void Update ()
	{
		transform.localRotation = Quaternion.Euler(-rotationY, 0, 0);
	}
}
