using UnityEngine;

/// <summary>
/// Spins the object in place about the world direction its local up had at Start.
/// </summary>
public class RotateInstantiatedObject : MonoBehaviour
{
	#region VARIABLES

	public float rotationSpeed;
	private Vector3 verticalAxis;
	private Transform _transform;

	#endregion VARIABLES
	
	
	// FUNCTION TO USE FOR INITIALIZE
	private void Start ()
	{
		// The axis is captured once, so later tilting of the object does not change the spin axis.
		verticalAxis = transform.TransformDirection (Vector3.up);
		_transform = transform;
	} // END START FUNCTION


	private void LateUpdate ()
	{
		// rotationSpeed is in degrees per second.
		_transform.RotateAround (_transform.position, verticalAxis, rotationSpeed * Time.deltaTime);
	} // END LATE UPDATE
	
	
	// FUNZIONE PER RIPORTARE LA VISUALE DEL PLAYER AL CENTRO , DOVE HO BLOCCATO IL MOVIMENTO SU X E Z
	private System.Collections.IEnumerator ResetPitchRoll ()
	{
		Quaternion newRot = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
		float t = 0f;
		while (t <1f)
		{
			t += 5f * Time.deltaTime;
			transform.rotation = Quaternion.Lerp (transform.rotation, newRot, t);
			yield return 0;
		} // END WHILE
	} // END RESET PITCH ROLL FUNCTION
	
} // END CLASS ROTATE INSTANTIATED OBJECT
