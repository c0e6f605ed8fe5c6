//This calculates what is the min view distance we can use so that we prevent clipping with our character and viewport issues.

using UnityEngine;

public class CalculateMaxNearClipPlane : MonoBehaviour
{
	public CharacterController controller;

	void Start ()
	{
		Vector3 s = controller.transform.localScale;
		// Near plane scales with the capsule radius times the larger horizontal scale, shrunk by
		// the Dot of a rotation built from vertical and horizontal field of view.
		GetComponent<Camera>().nearClipPlane = controller.radius * Mathf.Max (s.x, s.z) * Quaternion.Dot (Quaternion.Euler (-this.GetComponent<Camera>().fieldOfView, -2.0f * Mathf.Rad2Deg * Mathf.Atan (Mathf.Tan (GetComponent<Camera>().fieldOfView * 0.5f * Mathf.Deg2Rad) * GetComponent<Camera>().aspect), 0.0f), Quaternion.identity);
	}

}
