/*
 * Holds movement, joystick, target and facing vectors in public fields hidden from the inspector.
 * It has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class MovementMotor : MonoBehaviour {
	[HideInInspector]
	public Vector3 movementDirection;
	
	[HideInInspector]
	public Vector2 movementJoystickDirection = Vector2.zero;
	
	[HideInInspector]
	public Vector3 movementTarget;
	
	[HideInInspector]
	public Vector3 facingDirection;
	
	public void Main () {}
}
