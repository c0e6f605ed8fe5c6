using UnityEngine;

/// <summary>
/// Chase camera that orbits the target by yaw only, at a fixed distance and a damped height.
/// LateUpdate runs after the target has moved this frame.
/// </summary>
public class SmoothFightCamera : MonoBehaviour
{
	public Transform target;

	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	public float rotationAngle = 180f;
	
	void LateUpdate ()
	{
		if (!target)
			return;

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y + rotationAngle;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height
		Vector3 filteredHeight = new Vector3(transform.position.x, currentHeight, transform.position.z);
		// Only height is damped; x and z snap to the orbit every frame.
		transform.position = filteredHeight;
		
		// Always look at the target
		transform.LookAt (target);
	}
	
	public void ChangeHeightParameter(float _height)
	{
		height = _height;
	}
	
	public void ChangeRotationParameter(float _rotation)
	{
		rotationAngle = _rotation;
	}	
}
