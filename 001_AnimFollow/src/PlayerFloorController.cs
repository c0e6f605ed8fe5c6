/*
 * Decides each frame, while the player's health is above zero, whether the player stands on ground
 * and which climb or vault action an obstacle in front should start. A downward sphere cast sets
 * the grounded state, the Animator's IsGrounded and HardLanding flags, the stairs flag on
 * SwipeRotation and the height used for hard landings, and starts FovChange on grounded
 * transitions. A forward ray then matches detector colliders by name and, after a speed check and
 * a wait timer, moves the player to the obstacle's start point and hands the action to
 * SwipeRotation. FovChange shares fovWorking and fovConflict with Update so a landing during a
 * running zoom still ends at the default view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerFloorController : MonoBehaviour {
	/*****************
		VARIABLES
	*****************/
	private Transform _transform;
	private Animator animator;
	private AnimatorStateInfo animinfo;
	private DonePlayerHealth donePlayerHealth;
	private SwipeRotation swipeRotation;
	private Rigidbody playerRigidbody;

	private RaycastHit hit;

	// this public variables defines the max distance between a Floor and a player to detect if is grounded
	public float maxHeightFromFloor = 0.05f;
	public float notGroundedYSpeed = -10.0f;
	public float floorRayLength = 100.0f; // this variable defines the maxDistance of the raycast for verifying if is grounded

	public float sphereCastRadius = 0.5f;
	public bool isGrounded = true;
	public string floorTag = "NULL";

	/// <summary>
	/// The grounded threshold actually used: a cast hit closer than this counts as ground, and the
	/// distance is measured from the raised cast origin, so it includes the floorDistanceOffset
	/// lift.
	/// </summary>
	public float maxHeightFromFloorCheckDistance;
	public float groundedYSpeed;

	// Forward Raycast variables
	public LayerMask forwardRayLayerMask;
	/// <summary>
	/// Height above the player's pivot from which the forward obstacle ray starts.
	/// </summary>
	public float forwardDownRayOffset = 0.1f;
	/// <summary>
	/// Length of the forward ray; detectors farther than this in front of the player are not seen.
	/// </summary>
	public float forwardRayDistance_LOW = 0.5f;

	public string colliderName = "NULL";
	public Vector3 colliderDimension = Vector3.zero;

	// This variable is only for display how much is the difference between the player feet and the collider that suposely it reaches when its grounded
	public float differencefromPLayerFeet;

	// Distance offset to correct the maxHEightFromFloor value
	public Vector3 floorDistanceOffset;

	public Camera playerCamera;
	public float defaultFov = 38.0f;
	public float fallingFov = 60.0f;
	public float fovSpeed = 10.0f;

	private bool fovWorking;
	private bool fovConflict;

	/// <summary>
	/// Direction codes passed to FovChange: fovUp widens toward fallingFov, fovDown narrows toward
	/// defaultFov.
	/// </summary>
	private int fovUp = 1;
	private int fovDown = -1;

	/// <summary>
	/// Shared by every detector type, so time spent facing one detector carries over if another is
	/// hit next frame; it resets when the forward ray hits nothing.
	/// </summary>
	private float detectActionTimer;

	public float detectAction_Climb2m_WaitTime = 0.5f;
	public float detectAction_ClimbObstacle1m_WaitTime = 0.4f;
	public float detectAction_StepUpOnObstacle_WaitTime = 0.2f;
	public float detectAction_VaultObstacle_WaitTime = 0.3f;
	public float minMovementForTriggerActions = 0.3f;

	/// <summary>
	/// When the Animator's LocomotionModeSelector equals this value, the 1m climb, step-up and
	/// vault detectors fire at once instead of waiting on detectActionTimer.
	/// </summary>
	private int locomotionIDForTriggerActionsWithDelay = 3;

	public string ColliderName_Climb2m = "ActionDetector_Climb_2mHeigth";
	public string ColliderName_ClimbObstacle1m = "ActionDetector_ClimbObstacle_1mHeigth";
	public string ColliderName_StepUpOnObstacle = "ActionDetector_StepUpOnObstacle_50cmHeigth";
	public string ColliderName_VaultObstacle = "ActionDetector_VaultObstacle_1mX50cmHeigth";


	/// <summary>
	/// Cast distance recorded on the frame the player leaves the ground, compared with
	/// distanceForHardLanding on landing and then cleared.
	/// </summary>
	public float jumpHeight;
	public float distanceForHardLanding = 2.5f;


	public float terrainAngle;
	/// <summary>
	/// Surface tilt in degrees at or above which SwipeRotation is told the player is on stairs.
	/// </summary>
	public float stairsAngleDetector = 30.0f;

	/********************
	FUNCTIONS
	*********************/
  // Use this for initialization
	void Start() {
  	_transform = transform;
  	animator = GetComponent<Animator>();
		donePlayerHealth = GetComponent<DonePlayerHealth>();
  	playerRigidbody = this.GetComponent<Rigidbody>();
		swipeRotation = GetComponent<SwipeRotation>();

		// Computed once here, so changing maxHeightFromFloor at runtime does not move the cast
		// origin.
		floorDistanceOffset = new Vector3(0, maxHeightFromFloor, 0);
	}

	// Update is called once per frame
	void Update() {
		if(donePlayerHealth.health > 0) {

			// The cast starts maxHeightFromFloor above the pivot so a sphere already touching the
			// floor still reports a hit; it uses the same layer mask as the forward ray.
			if(Physics.SphereCast(_transform.position + floorDistanceOffset, sphereCastRadius, -Vector3.up, out hit, floorRayLength, forwardRayLayerMask)) {
	      if (hit.distance < maxHeightFromFloorCheckDistance) {
	        // ACTIVATE GROUNDED MODE
	        if (!isGrounded) {
						// If a zoom is still running, no new one is started; the flag makes the
						// running coroutine snap to defaultFov when it ends.
						if(fovWorking) {
							fovConflict = true;
						}
						else {
							StartCoroutine(FovChange(fovDown));
						}
	          isGrounded = true;
						// Example: leaving a ledge with a cast distance of 3.0 against the default
						// 2.5 limit sets HardLanding to true, while a 1.0 drop sets it to false.
						if(jumpHeight > distanceForHardLanding) {
		          animator.SetBool("HardLanding", true);
						}
						else {
		          animator.SetBool("HardLanding", false);
						}
	          animator.SetBool("IsGrounded", isGrounded);

						jumpHeight = 0;
	        }

					// Angle between world up and the hit normal: 0 on flat floor, and for example
					// 35 on a steep ramp, which meets the 30 default and flags stairs.
					terrainAngle = Vector3.Angle(Vector3.up, hit.normal);
					if(terrainAngle >= stairsAngleDetector) {
						swipeRotation.playerOnStairs = true;
					}
					else {
						swipeRotation.playerOnStairs = false;
					}

	      }
	      else {
	        // TURN OFF GROUNDED MODE
	        if (isGrounded) {
						StartCoroutine(FovChange(fovUp));
	          isGrounded = false;
	          animator.SetBool("IsGrounded", isGrounded);

						// Only the distance on the first airborne frame is kept, not any greater
						// height reached later in the fall.
						jumpHeight = hit.distance;

						swipeRotation.playerOnStairs = false;
	        }
	      }
	    }
	    // TURN OFF GROUNDED MODE
	    else {
	      // Reached when nothing on the layer mask lies within floorRayLength below the cast
	      // origin.
	      if (isGrounded) {
					StartCoroutine(FovChange(fovDown));
	        isGrounded = false;
	        animator.SetBool("IsGrounded", isGrounded);

					jumpHeight = hit.distance;

					swipeRotation.playerOnStairs = false;
	      }

	    }



			// FORWARD RAYCAST TO RECONIZE OBSTACLES IN FRONT OF THE PLAYER
			Vector3 forward = _transform.TransformDirection(Vector3.forward);
			// Reuses the hit field, so after this call it holds the forward hit rather than the
			// floor hit.
			if (Physics.Raycast(_transform.position + Vector3.up * forwardDownRayOffset, forward, out hit, forwardRayDistance_LOW, forwardRayLayerMask)) {
				if(hit.collider.name == ColliderName_Climb2m) {
					ClimbWallInformation auxClimbWallInformation;
					// Example at 60 frames per second: Speed must stay above 0.3 for about 31
					// consecutive frames of contact to pass the 0.5 second wait.
					if (this.animator.GetFloat("Speed") > minMovementForTriggerActions) {
						detectActionTimer += Time.deltaTime;
						if(detectActionTimer > detectAction_Climb2m_WaitTime) {
							detectActionTimer = 0.0f;
		        		// The detector object must carry a ClimbWallInformation with its start and
		        		// end points set, or these lines throw.
		        		auxClimbWallInformation = hit.collider.GetComponent<ClimbWallInformation>();
							// The player is snapped to the start point before SwipeRotation
							// receives the end point for the action.
							_transform.position = auxClimbWallInformation.climbStartPoint.position;
							_transform.rotation = auxClimbWallInformation.climbStartPoint.rotation;
							swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.ClimbingWall_2m, auxClimbWallInformation.climbEndPoint);
						}
					}
				}
				else if(hit.collider.name == ColliderName_ClimbObstacle1m) {
					ClimbWallInformation auxClimbWallInformation;
					if (this.animator.GetFloat("Speed") > minMovementForTriggerActions) {
						if(this.animator.GetInteger("LocomotionModeSelector") == locomotionIDForTriggerActionsWithDelay) {
	        		auxClimbWallInformation = hit.collider.GetComponent<ClimbWallInformation>();
							_transform.position = auxClimbWallInformation.climbStartPoint.position;
							_transform.rotation = auxClimbWallInformation.climbStartPoint.rotation;
							swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.ClimbObstacle_1m, auxClimbWallInformation.climbEndPoint);
							detectActionTimer = 0.0f;
						}
						else {
							detectActionTimer += Time.deltaTime;
							if(detectActionTimer > detectAction_ClimbObstacle1m_WaitTime) {
								detectActionTimer = 0.0f;
			        		auxClimbWallInformation = hit.collider.GetComponent<ClimbWallInformation>();
								_transform.position = auxClimbWallInformation.climbStartPoint.position;
								_transform.rotation = auxClimbWallInformation.climbStartPoint.rotation;
								swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.ClimbObstacle_1m, auxClimbWallInformation.climbEndPoint);
							}
						}
					}
				}
				else if(hit.collider.name == ColliderName_StepUpOnObstacle) {
					if (this.animator.GetFloat("Speed") > minMovementForTriggerActions) {
						if(this.animator.GetInteger("LocomotionModeSelector") == locomotionIDForTriggerActionsWithDelay) {
							// Step-up passes no end point and leaves the player's transform where
							// it is.
							swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.StepUpOnObstacle, null);
							detectActionTimer = 0.0f;
						}
						else {
							detectActionTimer += Time.deltaTime;
							if(detectActionTimer > detectAction_StepUpOnObstacle_WaitTime) {
								detectActionTimer = 0.0f;
								swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.StepUpOnObstacle, null);
							}
						}
					}
				}
				else if(hit.collider.name == ColliderName_VaultObstacle) {
					ClimbWallInformation auxClimbWallInformation;
					if (this.animator.GetFloat("Speed") > minMovementForTriggerActions) {
						if(this.animator.GetInteger("LocomotionModeSelector") == locomotionIDForTriggerActionsWithDelay) {
	        		auxClimbWallInformation = hit.collider.GetComponent<ClimbWallInformation>();
							_transform.position = auxClimbWallInformation.climbStartPoint.position;
							_transform.rotation = auxClimbWallInformation.climbStartPoint.rotation;
							swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.Vaulting, auxClimbWallInformation.climbEndPoint);
						}
						else {
							detectActionTimer += Time.deltaTime;
							if(detectActionTimer > detectAction_VaultObstacle_WaitTime) {
								detectActionTimer = 0.0f;
			        		auxClimbWallInformation = hit.collider.GetComponent<ClimbWallInformation>();
								_transform.position = auxClimbWallInformation.climbStartPoint.position;
								_transform.rotation = auxClimbWallInformation.climbStartPoint.rotation;
								swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.Vaulting, auxClimbWallInformation.climbEndPoint);
							}
						}
					}
					else {
						// Only this branch clears the timer when the player slows to the threshold
						// or below; the other detectors keep the time already accumulated.
						detectActionTimer = 0;
					}
				}
			}
			else {
				// Facing no detector clears the wait timer and the display fields.
				detectActionTimer = 0.0f;
				colliderName = "NULL";
				colliderDimension = Vector3.zero;
				differencefromPLayerFeet = 0;
			}
		}

	}

	IEnumerator FovChange(int _mode) {
		fovWorking = true;
		// Waits one frame before touching the camera.
		yield return null;
		if(_mode == fovUp) {
			// Example: going from 38 to 60 at 10 degrees per second takes about 2.2 seconds; the
			// last step can overshoot, so the value is clamped afterwards.
			while(playerCamera.fieldOfView < fallingFov) {
				yield return null;
				playerCamera.fieldOfView += fovSpeed * Time.deltaTime;
			}
			playerCamera.fieldOfView = fallingFov;
		}
		else if(_mode == fovDown) {
			while(playerCamera.fieldOfView > defaultFov) {
				yield return null;
				playerCamera.fieldOfView -= fovSpeed * Time.deltaTime;
			}
			playerCamera.fieldOfView = defaultFov;
		}

		// Set by Update when the player lands during a zoom; the view is forced back to defaultFov
		// so that landing still restores the normal view.
		if(fovConflict) {
			playerCamera.fieldOfView = defaultFov;
			fovConflict = false;
		}
		// Clearing this lets the next landing start its own zoom instead of raising fovConflict.
		fovWorking = false;
	}
}
