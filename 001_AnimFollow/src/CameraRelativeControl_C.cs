/*
 * Moves a CharacterController relative to the camera using a move joystick and turns a camera
 * pivot with a rotate joystick. Each Update builds a planar direction from the move stick, adds
 * gravity, moves the controller, faces the horizontal velocity and feeds an animator Speed value.
 * Start snaps the object to a "PlayerSpawn" object when one exists. Warning 0618 (obsolete API) is
 * suppressed for the whole file.
 */
using UnityEngine;
#pragma warning disable 0618
public class CameraRelativeControl_C : MonoBehaviour
{
		public float speed = 5.0f;
		public float jumpSpeed = 8.0f;
		public float inAirMultiplier = 0.25f;
		public Vector2 rotationSpeed = new Vector2(50, 25);
		public Joystick moveJoystick;
		public Joystick rotateJoystick;
		public Transform cameraPivot;
		public Transform cameraTransform;
		private Transform thisTransform;
		private CharacterController character;
		private Vector3 velocity;
		private bool canJump = true;
		private Animator anim;
		private SwipeRotation swipeRotation;
		private float speedDampTime = 1.0f;
	
		void Start ()
	{
				anim = GetComponent<Animator> ();
				thisTransform = GetComponent<Transform> ();
				character = GetComponent<CharacterController> ();
				swipeRotation = GetComponent<SwipeRotation> ();
				GameObject player_spawn = GameObject.Find ("PlayerSpawn");
				if (player_spawn) {
						thisTransform.position = player_spawn.transform.position;
				}
		}
	
		/// <summary>
		/// Faces horizontal velocity only above 0.1, so near-zero drift doesn't snap the facing to
		/// a noisy direction.
		/// </summary>
		void FaceMovementDirection ()
	{
				Vector3 horizontalVelocity = character.velocity;
				horizontalVelocity.y = 0;
				if (horizontalVelocity.magnitude > 0.1f)
						thisTransform.forward = horizontalVelocity.normalized;
		}
	
		void Update ()
	{
				Vector3 movement = cameraTransform.TransformDirection (new Vector3 (moveJoystick.position.x, 0, moveJoystick.position.y));
				movement.y = 0;
				movement.Normalize ();
				Vector2 maxesMove = new Vector2 (Mathf.Abs (moveJoystick.position.x), Mathf.Abs (moveJoystick.position.y));
				// Speed is scaled by the larger stick axis. For example, a stick at (0.3, 0.8)
				// gives 5 × 0.8 = 4 units per second.
				movement *= speed * (maxesMove.x > maxesMove.y ? maxesMove.x : maxesMove.y);
				if (moveJoystick.position.x != 0 || moveJoystick.position.y != 0) {
						float n_max = Mathf.Abs (moveJoystick.position.x);
						float o_max = Mathf.Abs (moveJoystick.position.y);
						// Uses absolute axes. For (0.3, 0.8) the magnitude is about 0.85, so no
						// normalizing happens and Speed becomes 1.1.
						Vector2 direction = new Vector2 (n_max, o_max) - Vector2.zero;				
						if (direction.magnitude > 1)
								direction.Normalize ();
						anim.SetFloat ("Speed", direction.x + direction.y);
				} else {		
						anim.SetFloat ("Speed", 0);
				}
		
				movement += velocity;
				// Gravity is added as a velocity and then scaled by deltaTime along with
				// everything else.
				movement += Physics.gravity;
				movement *= Time.deltaTime;
				character.Move (movement);
				if (character.isGrounded)
						velocity = Vector3.zero;
				FaceMovementDirection ();
				Vector3 rotation = (Vector3)rotateJoystick.position;
				rotation.x *= rotationSpeed.x;
				rotation.y *= rotationSpeed.y;
				rotation *= Time.deltaTime;
				// Yaw and pitch are applied in two separate local-space Rotate calls, with rates
				// in degrees per second from rotationSpeed.
				cameraPivot.Rotate (0, rotation.x, 0);
				cameraPivot.Rotate (rotation.y, 0, 0);
		}
}
