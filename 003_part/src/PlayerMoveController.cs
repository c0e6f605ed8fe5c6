using UnityEngine;

[System.Serializable]
public class PlayerMoveController : MonoBehaviour {
	public MovementMotor motor;
	
	public Transform character;
	
	public Joystick joystickLeft;
	
	public Transform mainCameraTransform;
	
	private Quaternion screenMovementSpace;
	private Vector3 screenMovementForward;
	private Vector3 screenMovementRight;
	
	/// <summary>
	/// Needs a MovementMotor on this GameObject and a Camera tagged MainCamera, or this throws.
	/// </summary>
	public void Awake() {
		motor = (MovementMotor)GetComponent(typeof(MovementMotor));
		
		// Vector2.zero converts implicitly to a zero Vector3.
		motor.movementDirection = Vector2.zero;
		motor.facingDirection = Vector2.zero;
		
		mainCameraTransform = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform;
	}
	
	public void Start() {
		// movement of the player character is relative to the camera direction (not the player direction)

		// camera space matching
		screenMovementSpace = Quaternion.Euler(0, mainCameraTransform.eulerAngles.y, 0);

		// Only yaw is kept, so a pitched camera still gives flat forward and right axes.
		screenMovementForward = screenMovementSpace * Vector3.forward;
		screenMovementRight = screenMovementSpace * Vector3.right;
	}
	
	public void FixedUpdate() {
		// movement relative to the camera (e.g to reflect the joysticks direction)

		// camera space matching // update each frame, since the desired screenMovementSpace can change
		screenMovementSpace = Quaternion.Euler(0, mainCameraTransform.eulerAngles.y, 0);
		
		screenMovementForward = screenMovementSpace * Vector3.forward;
		screenMovementRight = screenMovementSpace * Vector3.right;
		
		// Without a joystick, movementDirection keeps its previous value.
		if(joystickLeft) {
			motor.movementDirection = (joystickLeft.position.x * screenMovementRight) // right-left joystick movement
										+ (joystickLeft.position.y * screenMovementForward); // up-down joystick movement
			
			motor.movementJoystickDirection = new Vector2(joystickLeft.position.x, joystickLeft.position.y);
		}
		
		// make sure the diagonal movement speed stays constant with the direction movement
		if( motor.movementDirection.sqrMagnitude > 1 ) {
			// Joystick (1,1) has length 1.41 and becomes (0.71,0.71); input shorter than 1 keeps
			// partial speed.
			motor.movementDirection.Normalize();
		}
		
	}
	
	/// <summary>
	/// Call after switching the main camera, so movement follows the new view.
	/// </summary>
	public void SetMainCameraForMovement() {
	    mainCameraTransform =  GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform;
	}
	
	public void Main () {}
}
