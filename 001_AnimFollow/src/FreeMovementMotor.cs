using UnityEngine;

/// <summary>
/// Player motor: moves the rigidbody along movementDirection (set by PlayerMoveController) and turns
/// it toward facingDirection, or the movement direction when none is given. Cinematics, fights and
/// stealth actions switch it off and on through DisableMovementMotor / EnableMovementMotor; aiming
/// stops the turning through MovementMotorFaceDirectionEnabled.
/// </summary>
public class FreeMovementMotor : MovementMotor
{
	public float walkingSpeed = 5f;
	public float walkingSnappyness = 50f;
	public float turningSmoothing = 0.3f;

	private bool movementMotorEnabled = true;
	private bool faceDirectionEnabled = true;
	private Rigidbody motorRigidbody;

	void Awake()
	{
		motorRigidbody = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		if (!movementMotorEnabled)
			return;

		// Handle the movement of the character
		Vector3 targetVelocity = movementDirection * walkingSpeed;
		Vector3 deltaVelocity = targetVelocity - motorRigidbody.velocity;
		if (motorRigidbody.useGravity)
			deltaVelocity.y = 0;
		motorRigidbody.AddForce(deltaVelocity * walkingSnappyness, ForceMode.Acceleration);

		// Setup player to face facingDirection, or if that is zero, then the movementDirection
		if (!faceDirectionEnabled)
			return;
		Vector3 faceDir = facingDirection;
		if (faceDir == Vector3.zero)
			faceDir = movementDirection;
		faceDir.y = 0;
		if (faceDir != Vector3.zero)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(faceDir), turningSmoothing);
	}

	public void DisableMovementMotor()
	{
		movementMotorEnabled = false;
		movementDirection = Vector3.zero;
		motorRigidbody.velocity = Vector3.zero;
	}

	public void EnableMovementMotor()
	{
		movementMotorEnabled = true;
	}

	void MovementMotorFaceDirectionEnabled(bool _enabled)
	{
		faceDirectionEnabled = _enabled;
	}
}
