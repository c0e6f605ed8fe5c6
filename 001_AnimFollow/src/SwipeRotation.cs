/*
 * Drives a touch-controlled player: finger drags become camera and body pitch and yaw, a virtual
 * joystick is spawned on touch begin and its axes go to an Animator, and climb and vault
 * animations are sequenced. The touch callbacks (OnTouchBegan, OnTouchMovedAnywhere, OnTouchEnded,
 * ResetTouch) update the shared pitch, yaw and joystick reference. Update reads these every frame
 * to set animator Speed and Direction, move the radar marker and apply sniper sway. The clamp
 * windows are centred on startingPitch and startingYaw, which only the Set and Force methods
 * write. Climb actions start in SetActualPlayerAction and are closed by the AnimationDone_
 * methods, which restore physics and movement.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Awake fetches the CapsuleCollider, Rigidbody, Animator, TakeControlOfGuardManager and
/// PlayerMoveController from this GameObject, and Update and the climb methods use them directly.
/// </summary>
public class SwipeRotation : MonoBehaviour 
{
	/// <summary>
	/// Selects who receives drag rotation: PlayerRelative turns the camera and the body together
	/// from drags, while CameraRelative turns only the camera and lets Update face the body along
	/// the joystick direction.
	/// </summary>
	public enum PlayerControlType
	{
		PlayerRelative,
		CameraRelative
	}

	/// <summary>
	/// Any value other than Normal makes Update hold the player animator at Speed 0 in
	/// CameraRelative mode; the climb values are entered through SetActualPlayerAction.
	/// </summary>
	public enum PlayerActionStatus
	{
		Normal,
		ClimbingLadder,
		ClimbingWall_2m,
		ClimbObstacle_1m,
		StepUpOnObstacle,
		Vaulting,
		Falling
	}

	// Type of rotation mode
	public PlayerControlType playerControlType = PlayerControlType.PlayerRelative;
	// CHARACTER_CONTROLLER setup
	public float throwModePlayerRotationDifference = -40;
	/// <summary>
	/// When true, drags clamp yaw to startingYaw ±60 and OnTouchBegan will not spawn a joystick;
	/// only ShootingEnemiesMode changes it.
	/// </summary>
	private bool shootingEnemiesMode = false;

	/// <summary>
	/// Set by SetControlForPlayerHidden; while true, PlayerRelative drags lock pitch to
	/// startingPitch and keep yaw within startingYaw ±45.
	/// </summary>
	public bool playerIsHiddenMode = false;

	[Header("Camera Transform")]
	public Transform cameraOffsetTransform;
	private Vector3 startingCameraOffsetPosition;									//	camera offset position
	private Quaternion startingCameraOffsetRotation;								//	camera offset rotation

	// vars help calculate for shooting enemies
	public float cameraRelativePitch;
	/// <summary>
	/// cameraRelativePitch and cameraRelativeYaw mirror pitch and yaw in CameraRelative drags,
	/// which are the only place they are written.
	/// </summary>
	public float cameraRelativeYaw;

	/// <summary>
	/// Only the CameraRelative branch of Update uses it, to turn joystick axes into a world
	/// direction.
	/// </summary>
	public Transform cameraTransform;

	[Header("Radar Transform")]
	public Transform radarTargetTransform;											// transform for smoothly changing radar arrow position

	[Header("Touch Logic")]
	public TouchLogic touchLogic;
	
	/// <summary>
	/// True from a joystick spawn in OnTouchBegan until OnTouchEnded or ResetTouch; while it is
	/// false those two leave the joystick alone.
	/// </summary>
	public bool playerIsMoving;
	
	// vars for control
	public float minRotateSpeed;
	public float maxRotateSpeed;
	/// <summary>
	/// Base multiplier for every drag-to-angle conversion in OnTouchMovedAnywhere.
	/// </summary>
	public float rotateSpeed;
	/// <summary>
	/// Divisor for drag deltas in GetTouchLook and in the non-smooth branches, so a larger value
	/// turns slower and zero must be avoided. The SetSmoothingFor methods switch it between
	/// defaultSmoothing, aimSmoothing and aimHelperSmoothing.
	/// </summary>
	public float smoothing;
	public float defaultSmoothing;
	public float aimSmoothing;
	public float aimHelperSmoothing;

	// vars for sniper rate
	public int invertPitch = 1;
	/// <summary>
	/// Also a mode switch. At exactly 20, Update drives sniper sway and writes the sniper rotation.
	/// At exactly 2, OnTouchMovedAnywhere writes that rotation directly. Other values do neither
	/// per-frame write.
	/// </summary>
	public float sniperDivider;
	public float sniperRotateSpeedAddiction;
	public float owRotateSpeedAddiction;
	public WeaponGameObjectReference weaponGameObjectReference;

	public CameraHeightController cameraHeightController;

	[Header("PlayerControllerHeightControl")]
	public Transform playerCamera;													//	regular camera, child of player
	public Transform playerCameraCovered;											//	covered camera, child of player		
	public Transform playerRelativeControllerTransform;								//  just to group Joystick to player afte instantiate
	// leftJoystick
	private GameObject leftJoystickPrefeab;
	/// <summary>
	/// Prevents a second joystick spawn and tells Update whether to read joystick axes.
	/// </summary>
	private bool isJoystickVisible;
	public Joystick referJoystick; 
	private GameObject leftJoystickPrefab;
	public bool disableSwipeRotation;
	public bool disableJoystickMovement;
	private Animator anim;

	public bool visualizableJoystick = true;

	// anim controller
	public PlayerMoveController playerMoveController;
	public PlayerLevelManager playerLevelManager;
	
	//Sniper vars, used to rotate the sniper 
	public float pitch;
	public float yaw;
	/// <summary>
	/// Centre of the yaw windows (±45 hidden, ±60 shooting and sniper); set together with yaw by
	/// the Set and Force methods.
	/// </summary>
	private float startingYaw;
	private float startingPitch;
	public bool usingSniperZoomSlider;
	/// <summary>
	/// x is subtracted from and y added to startingPitch to bound sniper pitch: with startingPitch
	/// 0 the default allows -30 to 10.
	/// </summary>
	public Vector2 sniperPitchLimits = new Vector2( 30f, 10f);

	private Transform _transform;
	public bool useSmoothMovement;
	public GameObject sniperPlayer;
	
	// Noise
	[Header("Sniper - Noise Settings")]
	public bool noise;
	/// <summary>
	/// Indexed by playerLevelManager.playerLevel in SetActualSniperNoises, so with this default
	/// length only levels 0 to 3 are valid.
	/// </summary>
	public float[] noisesForPlayerLevel = new float[4];
	public float noiseX = 0.1f;
	public float noiseY = 0.1f;
	public float noisedeltaX = 0.0f;
	public float noisedeltaY = 0.0f;
	/// <summary>
	/// Blend factor for the sway step in Update; Mathf.Lerp clamps it, so it acts as a weight from
	/// 0 to 1.
	/// </summary>
	public float breathHolderVal = 1.0f;
	
	private bool rotationMoving = false;
	
	float randomNoiseOnX_P;
	float randomNoiseOnY_P;
	float randomNoiseOnX_N;
	float randomNoiseOnY_N;
	float selectedNoiseOnX;
	float selectedNoiseOnY;	
	
	int selectNoiseOnX;
	int selectNoiseOnY;
	
	/// <summary>
	/// Seconds since the sway targets were last reselected; reset once it passes
	/// waitTimeForSniperNoise.
	/// </summary>
	float timerForSniperNoise;
	public float waitTimeForSniperNoise;
	
	/// <summary>
	/// Recomputed each Update from the camera offset's tilt and kept between 5 and 45.
	/// </summary>
	public float cameraAngle;

	/// <summary>
	/// +1 or -1 from SetMovementDirection; multiplies the CameraRelative facing direction, so -1
	/// turns the body away from the joystick direction.
	/// </summary>
	public float movementDirection = 1.0f;
	/// <summary>
	/// Cleared by climb actions so the body does not turn toward the joystick mid-animation;
	/// ResetAdditionalAniamtion sets it again.
	/// </summary>
	public bool facingMovementDirection = true;

	TakeControlOfGuardManager takeControlOfGuardManager;          //  for set player animator by control status   
	// vars for climbing, jumping 
	public bool playerOnStairs = false;
	/// <summary>
	/// Cap on the CameraRelative Speed value while playerOnStairs is true.
	/// </summary>
	public float maxOnStairsSpeed = 0.7f;
	
	// set player action for controlling tutorial and transfering player to climbing, jumping etc.
	public PlayerActionStatus playerActionStatus = PlayerActionStatus.Normal;
	/// <summary>
	/// Pose the body snaps to when a climb or vault animation finishes; stored by
	/// SetActualPlayerAction and cleared after use.
	/// </summary>
	private Transform lstClimbTransferPoint = null;
	private CapsuleCollider playerCapsuleCollider;
	private Rigidbody playerRigidBody;
	
	/// <summary>
	/// Written by ForceStartingYawToLookAt as the look rotation its yaw is taken from.
	/// </summary>
	private Quaternion targetStartingYawRotation = Quaternion.identity;
	
	private void Awake()
	{
		// Loads the joystick asset first, choosing the textured or texture-less version from
		// visualizableJoystick.
		SetJoystickPrefab( visualizableJoystick);

		// Keeps the camera offset's initial local pose, which SetYaw, SetYawAndPitch and
		// ForceCameraToLookAt restore.
		startingCameraOffsetPosition = cameraOffsetTransform.localPosition;
		startingCameraOffsetRotation = cameraOffsetTransform.localRotation;
		takeControlOfGuardManager = GetComponent<TakeControlOfGuardManager> ();
		// climbing, jumping etc. components
		playerCapsuleCollider = GetComponent<CapsuleCollider> ();
		playerRigidBody = GetComponent<Rigidbody> ();
		// base components
		_transform = transform;
		anim = GetComponent<Animator>();
		// GameObject.Find returns null when no object has this name, and .transform would then
		// throw; spawned joysticks are parented under this transform.
		playerRelativeControllerTransform = GameObject.Find("Player_Controller").transform;
		playerMoveController = GetComponent<PlayerMoveController>();
	}

	/// <summary>
	/// Resources.Load returns null for a missing asset and the as cast keeps it null; OnTouchBegan
	/// instantiates whatever is stored here.
	/// </summary>
	private void SetJoystickPrefab( bool _visualizable)
	{
		if( _visualizable)
		{
			visualizableJoystick = true;
			leftJoystickPrefab = Resources.Load("LeftJoystick") as GameObject;
		}
		else
		{
			visualizableJoystick = false;
			leftJoystickPrefab = Resources.Load("LeftJoystick_NoTextures") as GameObject;
		}
	}

	#region Actual CurrentTouch
	// when using OnInputManager.cs script, after use Joystick  UI, reset currTouch data in Joystick.cs 
	public void SetJoystickCurrTouch( int _currTouch)
	{
		// Does nothing until a joystick has been spawned.
		if(referJoystick)
		{
			referJoystick.currTouch = _currTouch;
		}
	}
	#endregion

	#region Aniamtion Actions
	public Animator GetAniamtorReference()
	{
		return anim;
	}

	/// <summary>
	/// Each climb or vault case sets its Animator trigger, disables the capsule collider and makes
	/// the Rigidbody kinematic so physics does not act during the animation. StepUpOnObstacle
	/// leaves joystick movement enabled; the other climb and vault cases disable it. The previous
	/// status is still in playerActionStatus during the switch, which lets the Normal case send
	/// StopClimbing only when leaving a ladder.
	/// </summary>
	public void SetActualPlayerAction( PlayerActionStatus _playerActionStatus, Transform _transferPoint = null)
	{
		switch( _playerActionStatus)
		{
		case PlayerActionStatus.Normal:
			if( playerActionStatus == PlayerActionStatus.ClimbingLadder)
			{
				anim.SetTrigger( "StopClimbing");
			}
			break;
		case PlayerActionStatus.ClimbingLadder:
			facingMovementDirection = false;
			DisableMovementOnly( true);
			playerCapsuleCollider.enabled = false;
			playerRigidBody.isKinematic = true;
			anim.SetTrigger( "StartClimbing");
			break;
		case PlayerActionStatus.ClimbingWall_2m:
			facingMovementDirection = false;
			DisableMovementOnly( true);
			anim.SetTrigger( "Climb_2mHeigth");
			playerCapsuleCollider.enabled = false;
			playerRigidBody.isKinematic = true;
			break;
		case PlayerActionStatus.ClimbObstacle_1m:
			facingMovementDirection = false;
			DisableMovementOnly( true);
			anim.SetTrigger( "ClimbObstacle_1m");
			playerCapsuleCollider.enabled = false;
			playerRigidBody.isKinematic = true;
			break;
		case PlayerActionStatus.Vaulting:
			facingMovementDirection = false;
			DisableMovementOnly( true);
			anim.SetTrigger( "Vault_1m");
			playerCapsuleCollider.enabled = false;
			playerRigidBody.isKinematic = true;
			break;
		case PlayerActionStatus.StepUpOnObstacle:
			facingMovementDirection = false;
			anim.SetTrigger( "StepUpOnObstacle_50cm");
			playerCapsuleCollider.enabled = false;
			playerRigidBody.isKinematic = true;
			break;
		case PlayerActionStatus.Falling:
			// nothing need to do, because it activate by ground checker!!!
			break;
		}

		// Stored even when null, replacing any earlier transfer point.
		lstClimbTransferPoint = _transferPoint;
		playerActionStatus = _playerActionStatus;
	}

	/// <summary>
	/// Ends a ladder climb: restores physics and movement but neither uses nor clears
	/// lstClimbTransferPoint.
	/// </summary>
	public void AnimationDone_EndClimb()
	{
		DisableMovementOnly( false);
		playerCapsuleCollider.enabled = true;
		playerRigidBody.isKinematic = false;
		ResetAdditionalAniamtion();
	}

	/// <summary>
	/// Only re-enables joystick movement; physics and status are left as they are.
	/// </summary>
	public void AnimationDone_LandedToGround()
	{
		DisableMovementOnly( false);
	}

	/// <summary>
	/// Restores collision and physics, snaps the body to the stored transfer point if there is one
	/// and clears it so a later action cannot reuse it, then re-enables movement. The next three
	/// methods repeat these steps for their own actions.
	/// </summary>
	public void AnimationDone_Climb_2mHeigth()
	{
		playerCapsuleCollider.enabled = true;
		playerRigidBody.isKinematic = false;
		playerActionStatus = PlayerActionStatus.Normal;	

		if( lstClimbTransferPoint != null)
		{
			_transform.position = lstClimbTransferPoint.position;
			_transform.rotation = lstClimbTransferPoint.rotation;
			lstClimbTransferPoint = null;
		}

		DisableMovementOnly( false);
		ResetAdditionalAniamtion();
	}

	public void AnimationDone_ClimbObstacle_1mHeigth()
	{
		playerCapsuleCollider.enabled = true;
		playerRigidBody.isKinematic = false;
		playerActionStatus = PlayerActionStatus.Normal;
		
		if( lstClimbTransferPoint != null)
		{
			_transform.position = lstClimbTransferPoint.position;
			_transform.rotation = lstClimbTransferPoint.rotation;
			lstClimbTransferPoint = null;
		}
		
		DisableMovementOnly( false);
		ResetAdditionalAniamtion();
	}

	public void AnimationDone_ClimbObstacle_50cmHeigth()
	{
		playerCapsuleCollider.enabled = true;
		playerRigidBody.isKinematic = false;
		playerActionStatus = PlayerActionStatus.Normal;
		
		if( lstClimbTransferPoint != null)
		{
			_transform.position = lstClimbTransferPoint.position;
			_transform.rotation = lstClimbTransferPoint.rotation;
			lstClimbTransferPoint = null;
		}
		
		DisableMovementOnly( false);
		ResetAdditionalAniamtion();
	}

	public void AnimationDone_VaultObstacle_1mX50cm()
	{
		playerCapsuleCollider.enabled = true;
		playerRigidBody.isKinematic = false;
		playerActionStatus = PlayerActionStatus.Normal;
		
		if( lstClimbTransferPoint != null)
		{
			_transform.position = lstClimbTransferPoint.position;
			_transform.rotation = lstClimbTransferPoint.rotation;
			lstClimbTransferPoint = null;
		}
		
		DisableMovementOnly( false);
		ResetAdditionalAniamtion();
	}

	/// <summary>
	/// Clears every climb trigger, because an Animator trigger stays set until consumed and could
	/// otherwise start an animation later; also returns status to Normal and turns facing back on.
	/// </summary>
	public void ResetAdditionalAniamtion()
	{
		facingMovementDirection = true;
		playerActionStatus = PlayerActionStatus.Normal;
		playerRigidBody.isKinematic = false;
		
		anim.ResetTrigger( "StartClimbing");
		anim.ResetTrigger( "StopClimbing");
		anim.ResetTrigger( "Climb_2mHeigth");
		anim.ResetTrigger( "ClimbObstacle_1m");
		anim.ResetTrigger( "Vault_1m");
		anim.ResetTrigger( "StepUpOnObstacle_50cm");
	}
	#endregion
	
	private void Update () 
	{
		//Radar arrow control
		radarTargetTransform.position = _transform.position;
		if( !disableSwipeRotation)
		{
			radarTargetTransform.eulerAngles = new Vector3(0, yaw, 0);
		}
		
		// (0, y, 0).normalized is world up for any local yaw above 0 and zero at exactly 0, so the
		// acos term is the angle between the offset's forward and up. A level forward gives 90 and
		// cameraAngle 30; a forward tilted 20° down gives about 110 and cameraAngle 10.
		cameraAngle = 120f - Mathf.Acos( Vector3.Dot( cameraOffsetTransform.forward.normalized ,new Vector3 ( 0, cameraOffsetTransform.localEulerAngles.y, 0).normalized)) * Mathf.Rad2Deg;
		
		cameraAngle = Mathf.Clamp( cameraAngle, 5, 45);

		//Sets the running animation
		if( isJoystickVisible)
		{	
			// PlayerRelative sends the raw axes, y as Speed and x as Direction, to the controlled
			// guard if there is one, otherwise to the player.
			if( playerControlType == PlayerControlType.PlayerRelative)
			{
				if( takeControlOfGuardManager.actualControlledGuardAnimator)
				{
					takeControlOfGuardManager.actualControlledGuardAnimator.SetFloat( "Speed", referJoystick.position.y);
					takeControlOfGuardManager.actualControlledGuardAnimator.SetFloat( "Direction", referJoystick.position.x);
				}
				else
				{
					//make it so you can't go forwards and sideways at the same time
					if( referJoystick.position.sqrMagnitude > 1)
					{
						referJoystick.position.Normalize();
					}
					
					anim.SetFloat("Speed", referJoystick.position.y);
					anim.SetFloat("Direction", referJoystick.position.x);
				}
			}
			
			// CameraRelative maps the joystick through the camera's orientation, flattens the
			// result onto the ground plane and normalizes it before facing the body along it.
			if( playerControlType == PlayerControlType.CameraRelative)
			{
				//we move in the direction we're looking
				Vector3 direction = cameraTransform.TransformDirection( new Vector3( referJoystick.position.x, 0,  referJoystick.position.y));  
				// make sure we're always moving parallel to the ground
				direction.y = 0;
				direction.Normalize();

				if( direction != Vector3.zero && facingMovementDirection) 
				{ 
					// Facing is skipped during climb actions, and movementDirection -1 makes the
					// body face opposite the input.
					_transform.forward = direction * movementDirection;
				}
				
				// Speed is the sum of the absolute axes after scaling the vector back to unit
				// length, capped at 1: (0.3, 0.4) gives 0.7, while (0.6, 0.8) sums to 1.4 and is
				// capped to 1.
				if( referJoystick.position.x !=0 || referJoystick.position.y !=0)
				{
					float temp1x = Mathf.Abs( referJoystick.position.x);
					float temp1y = Mathf.Abs( referJoystick.position.y);
					
					Vector2 outer = new Vector2 ( temp1x, temp1y) - Vector2.zero;
					if( outer.magnitude > 1)
					{
						outer.Normalize();
					}
					
					float magnitude = Mathf.Clamp( outer.x + outer.y, 0, 1);
					if( playerOnStairs)
					{
						magnitude = Mathf.Clamp( magnitude, 0, maxOnStairsSpeed);
					}
					
					if( takeControlOfGuardManager.actualControlledGuardAnimator)
					{
						takeControlOfGuardManager.actualControlledGuardAnimator.SetFloat( "Speed", magnitude);
					}
					else
					{
						// Outside Normal the player animator is held at Speed 0 so joystick input
						// cannot move it during a climb.
						if( playerActionStatus == PlayerActionStatus.Normal)
						{
							anim.SetFloat("Speed", magnitude);
						}
						else
						{						
							anim.SetFloat("Speed", 0);
						}
					}
				}
				else
				{
					if( takeControlOfGuardManager.actualControlledGuardAnimator)
					{
						takeControlOfGuardManager.actualControlledGuardAnimator.SetFloat( "Speed", 0);
					}
					else
					{						
						anim.SetFloat("Speed", 0);
					}
				}
			}
		}
		else
		{
			// With no joystick, the axes of the animator in use return to 0.
			if( takeControlOfGuardManager.actualControlledGuardAnimator)
			{
				takeControlOfGuardManager.actualControlledGuardAnimator.SetFloat( "Speed", 0);
				takeControlOfGuardManager.actualControlledGuardAnimator.SetFloat( "Direction", 0);
			}
			else
			{				
				anim.SetFloat("Speed", 0);
				anim.SetFloat("Direction", 0);
			}
		}
		
		// Sway runs only at sniperDivider 20; any other value zeros the offsets so the next sway
		// starts from rest.
		if(sniperDivider == 20)
		{
			// These int-overload Range calls exclude their maximum, so the candidates are whole
			// numbers 10 to 29 and -30 to -11; they are redrawn every frame but only picked when
			// the timer expires.
			randomNoiseOnX_P = UnityEngine.Random.Range(30-20, 30);
			randomNoiseOnX_N = UnityEngine.Random.Range(-30, (-30)+20);
			randomNoiseOnY_P = UnityEngine.Random.Range(30-20, 30);
			randomNoiseOnY_N = UnityEngine.Random.Range(-30, (-30)+20);
			
			timerForSniperNoise +=Time.deltaTime;
			if(timerForSniperNoise > waitTimeForSniperNoise)
			{	
				// Range(0, 10) yields 0 to 9, so each axis picks its positive candidate 6 times in
				// 10 and its negative one otherwise.
				selectNoiseOnX = UnityEngine.Random.Range(0 ,10);
				selectNoiseOnY = UnityEngine.Random.Range(0, 10);
				
				if(selectNoiseOnX < 6)
				{
					selectedNoiseOnX = randomNoiseOnX_P;					
				}
				else 
				{	
					selectedNoiseOnX = randomNoiseOnX_N;
				}
				
				if(selectNoiseOnY < 6)
				{
					selectedNoiseOnY = randomNoiseOnY_P;
				}
				else 
				{	
					selectedNoiseOnY = randomNoiseOnY_N;
				}
					timerForSniperNoise = 0;
			}
			
			// When breathHolderVal is 1, Lerp returns its second argument. Each frame then adds
			// 1/100 of the gap between the current offset and the cos/sin target, so the sway
			// eases toward a slowly oscillating goal. Lower values shrink that step toward zero,
			// leaving the current offset instead.
			noisedeltaX += Mathf.Lerp( 0f, ((Mathf.Cos(Time.time) * selectedNoiseOnX / 5) * noiseX - noisedeltaX) / 100, breathHolderVal);
			// Y uses Sin against X's Cos, so the target traces an ellipse; with a selected noise
			// of 20 and noise 0.1, an axis target swings between -0.4 and 0.4 degrees.
			noisedeltaY += Mathf.Lerp( 0f, ((Mathf.Sin(Time.time) * selectedNoiseOnY / 5) * noiseY - noisedeltaY) / 100, breathHolderVal);
	
			// for better noise/movement effect for specific idle sniper slider
			if( sniperPlayer != null)
			{
				// The sway offsets are added on top of the drag angles; in this mode
				// OnTouchMovedAnywhere does not write the sniper rotation itself.
				sniperPlayer.transform.eulerAngles = new Vector3(pitch + noisedeltaY, yaw + noisedeltaX, 0);
			}
		}
		else
		{
			noisedeltaX = 0;
			noisedeltaY = 0;
		}
	}

	public void SetMovementDirection( bool _forward)
	{
		if( _forward)
		{
			movementDirection = 1f;
		}
		else
		{
			movementDirection = -1f;
		}
	}

	// New Touch Logic!!!
	public void OnTouchBegan()
	{
		// A joystick appears only when rotation and movement are both allowed, shooting mode is
		// off and none is showing; it starts at the position of the touch TouchLogic is tracking.
		if( !disableSwipeRotation && !disableJoystickMovement && !shootingEnemiesMode && !isJoystickVisible)
		{
			isJoystickVisible = true;
			
			leftJoystickPrefeab = Instantiate( leftJoystickPrefab) as GameObject;
			leftJoystickPrefeab.transform.parent = playerRelativeControllerTransform.transform;
			referJoystick = leftJoystickPrefeab.GetComponent( "Joystick") as Joystick;
			
			referJoystick.currTouch = touchLogic.currTouch;
			referJoystick.touchPositionStart = Input.GetTouch( touchLogic.currTouch).position;
			//send to movementMotor where the joystick is
			playerMoveController.joystickLeft = referJoystick;
	
			playerIsMoving = true;
			// SendMessage calls PlayerIsMoving on every component of this GameObject; with the
			// default options Unity logs an error if none has that method.
			SendMessage("PlayerIsMoving", true);
		}
	}

	public void OnTouchEnded()
	{
		// Tears down only when a joystick was spawned. Destroy takes effect at the end of the
		// frame, so referJoystick can still be written afterwards: its currTouch becomes -1, the
		// value this class also treats as no touch for currRotateTouch.
		if(playerIsMoving)
		{
			if(referJoystick != null)
			{
				referJoystick.ResetJoystick();
			}
			Destroy(leftJoystickPrefeab);
			isJoystickVisible = false;
			playerIsMoving = false;
			SendMessage("PlayerIsMoving", false);
			if(referJoystick!=null)
			{					//Giant Hammer reset.						
				referJoystick.currTouch = -1;
				playerMoveController.joystickLeft = referJoystick;
			}
		}
	}

	/// <summary>
	/// Same teardown as OnTouchEnded, with a null check on the instance; unlike it, this also
	/// clears TouchLogic's state on every call, even with no joystick out.
	/// </summary>
	public void ResetTouch()
	{
		if(playerIsMoving)
		{
			if(referJoystick != null)
			{
				referJoystick.ResetJoystick();
			}
			if(leftJoystickPrefeab != null)
			{
				Destroy(leftJoystickPrefeab);
			}
			isJoystickVisible = false;
			playerIsMoving = false;
			SendMessage("PlayerIsMoving", false);
			if(referJoystick!=null)
			{					//Giant Hammer reset.						
				referJoystick.currTouch = -1;
				playerMoveController.joystickLeft = referJoystick;
			}
		}
		touchLogic.ResetTouchLogic();
	}

	/// <summary>
	/// Turns rotation and joystick movement off or on together; the two methods below change just
	/// one of them.
	/// </summary>
	public void TouchToMoveDisabled(bool _active)
	{
		disableSwipeRotation = _active;
		disableJoystickMovement = _active;
	}

	public void DisableMovementOnly( bool _active)
	{
		disableJoystickMovement = _active;
	}
	
	public void DisableRotationOnly(bool _active)
	{
		disableSwipeRotation = _active;
	}
	
	/// <summary>
	/// Switching to PlayerRelative snaps the body's yaw and the camera's pitch and yaw to the
	/// stored angles. pitch is clamped to ±45 only after the camera is set, so an out-of-range
	/// pitch shows once and the clamped value is used from the next drag.
	/// </summary>
	public void SetPlayerCameraType(PlayerControlType _controlType)
	{
		playerControlType = _controlType;
		
		if(_controlType == PlayerControlType.PlayerRelative)
		{
			Quaternion temp = Quaternion.identity;
			temp.eulerAngles = new Vector3(0, yaw, 0);
			_transform.rotation = temp;
			playerCamera.transform.eulerAngles  = new Vector3(pitch, yaw, 0);
			pitch = Mathf.Clamp(pitch, -45, 45);
		}
	}

	/// <summary>
	/// With rotation enabled and a rotate touch present, the drag becomes pitch and yaw through one
	/// of four paths: control type combined with useSmoothMovement. With rotation disabled, the
	/// same touch aims the sniper instead.
	/// </summary>
	public void OnTouchMovedAnywhere()
	{
		// Rotation
		if( !disableSwipeRotation)
		{
			if( touchLogic.currRotateTouch != -1)
			{
				if(playerControlType == PlayerControlType.PlayerRelative)
				{
					if( useSmoothMovement)
					{						
						// GetTouchLook averages and scales the raw delta. Example: a filtered y of
						// 0.01 on a 1080-pixel-tall screen with rotateSpeed 1 adds 0.01 / 100 ×
						// 1080 = 0.108 degrees of pitch.
						Vector2 deltaRot = GetTouchLook(Input.GetTouch( touchLogic.currRotateTouch).deltaPosition.x, Input.GetTouch( touchLogic.currRotateTouch).deltaPosition.y);

						pitch += deltaRot.y / 100 * Screen.height * rotateSpeed * invertPitch;
						yaw += deltaRot.x / 100 * Screen.width * rotateSpeed * invertPitch;

						if( playerIsHiddenMode)
						{
							// Min and max are both startingPitch, so pitch is fixed while hidden.
							pitch = Mathf.Clamp( pitch, startingPitch, startingPitch);
							yaw = Mathf.Clamp( yaw, startingYaw - 45, startingYaw + 45);
						}
						else
						{
							// Smooth drags allow pitch from -40 to 60; the non-smooth branch below
							// allows ±45.
							pitch = ClampAngle(pitch, -40, 60);
							if(shootingEnemiesMode)
							{
								yaw = ClampAngle( yaw, startingYaw - 60, startingYaw + 60);
							}
						}

						Quaternion rotation = Quaternion.Euler( pitch, yaw, 0);
						playerCamera.transform.rotation = rotation;

						// The camera gets full pitch and yaw but the body only yaw, offset by
						// throwModePlayerRotationDifference in throw aim mode.
						if( weaponGameObjectReference.aimModeKind == WeaponGameObjectReference.AimModeKind.ThrowWeapon)
						{
							_transform.rotation = Quaternion.Euler( 0, yaw + throwModePlayerRotationDifference, 0);
						}
						else
						{
							_transform.rotation = Quaternion.Euler( 0, yaw, 0);
						}	
					}
					else
					{					
						// The frame-corrected delta is scaled by smoothDeltaTime / smoothing.
						// Pitch is subtracted here because GetTouchLook, used by the smooth path,
						// already negates y unless MouseLookInvert is set.
						pitch -= FixedTouchDelta( Input.GetTouch( touchLogic.currRotateTouch)).y / 100 * Screen.height * rotateSpeed * invertPitch * Time.smoothDeltaTime / smoothing;
						yaw += FixedTouchDelta( Input.GetTouch( touchLogic.currRotateTouch)).x / 100 * Screen.width * rotateSpeed * invertPitch * Time.smoothDeltaTime / smoothing;
						
						if( playerIsHiddenMode)
						{
							pitch = Mathf.Clamp(pitch, startingPitch, startingPitch);
							yaw = Mathf.Clamp(yaw, startingYaw - 45, startingYaw + 45);
						}
						else
						{
							pitch = Mathf.Clamp(pitch, -45, 45);
							if(shootingEnemiesMode)
							{
								yaw = Mathf.Clamp(yaw, startingYaw - 60, startingYaw + 60);
							}
						}

						playerCamera.transform.eulerAngles = new Vector3(pitch, yaw, 0);

						if( weaponGameObjectReference.aimModeKind == WeaponGameObjectReference.AimModeKind.ThrowWeapon)
						{
							_transform.eulerAngles = new Vector3( 0, yaw + throwModePlayerRotationDifference, 0);
						}
						else
						{
							_transform.eulerAngles = new Vector3( 0, yaw, 0);
						}
					}
				}
				
				if(playerControlType == PlayerControlType.CameraRelative)
				{	
					if( useSmoothMovement)
					{		
						Vector2 deltaRot;

						// MouseLookAcceleration picks either the raw delta or the frame-corrected
						// one as GetTouchLook's input.
						if( MouseLookAcceleration)
						{
							deltaRot = GetTouchLook( Input.GetTouch( touchLogic.currRotateTouch).deltaPosition.x, Input.GetTouch( touchLogic.currRotateTouch).deltaPosition.y);
						}
						else
						{
							deltaRot = GetTouchLook( FixedTouchDelta( Input.GetTouch( touchLogic.currRotateTouch)).x, FixedTouchDelta( Input.GetTouch( touchLogic.currRotateTouch)).y);
						}
						// The chained assignments keep cameraRelativePitch and cameraRelativeYaw
						// equal to pitch and yaw; in CameraRelative only the camera turns here,
						// and Update turns the body from the joystick.
						cameraRelativePitch = pitch += deltaRot.y / 100 * Screen.height * rotateSpeed * invertPitch;
						cameraRelativeYaw = yaw += deltaRot.x / 100 * Screen.width * rotateSpeed * invertPitch;

						cameraRelativePitch = pitch = ClampAngle(pitch, -40, 60);
						if(shootingEnemiesMode)
						{
							cameraRelativeYaw = yaw = ClampAngle( yaw, startingYaw - 60, startingYaw + 60);
						}

						Quaternion rotation = Quaternion.Euler(pitch, yaw, 0);
						playerCamera.transform.rotation = rotation;
					}
					else
					{
						// Both pairs step by the same amount; pitch is clamped and copied into
						// cameraRelativePitch, while cameraRelativeYaw gets its own clamp only in
						// shooting mode.
						cameraRelativePitch -= FixedTouchDelta( Input.GetTouch( touchLogic.currRotateTouch)).y / 100 * Screen.height * rotateSpeed * invertPitch * Time.smoothDeltaTime / smoothing;
						cameraRelativeYaw += FixedTouchDelta( Input.GetTouch( touchLogic.currRotateTouch)).x / 100 * Screen.width * rotateSpeed * invertPitch * Time.smoothDeltaTime / smoothing;
						pitch  -= FixedTouchDelta(  Input.GetTouch( touchLogic.currRotateTouch)).y / 100 * Screen.height * rotateSpeed * invertPitch * Time.smoothDeltaTime / smoothing;
						yaw  += FixedTouchDelta(  Input.GetTouch( touchLogic.currRotateTouch)).x / 100 * Screen.width * rotateSpeed * invertPitch * Time.smoothDeltaTime / smoothing;
						pitch = Mathf.Clamp(pitch, -45, 45);
						cameraRelativePitch = Mathf.Clamp(pitch, -45, 45);
						
						if( shootingEnemiesMode)
						{
							yaw = Mathf.Clamp(yaw, startingYaw - 60, startingYaw + 60);
							cameraRelativeYaw = Mathf.Clamp(cameraRelativeYaw, startingYaw - 60, startingYaw + 60);
						}

						Quaternion rotation = Quaternion.Euler(pitch, yaw, 0);
						playerCamera.transform.rotation = rotation;
					}
				}
			}
		}
		else	//rotation gesture to rotate the sniper
		{
			// Sniper aiming also needs a rotate touch and usingSniperZoomSlider off.
			if( sniperPlayer != null && touchLogic.currRotateTouch != -1 && !usingSniperZoomSlider)
			{
				rotationMoving = true;
				
				//pitch and yaw rotation values
				if( useSmoothMovement)
				{
					Vector2 deltaRot = GetTouchLook( Input.GetTouch( touchLogic.currRotateTouch).deltaPosition.x, Input.GetTouch( touchLogic.currRotateTouch).deltaPosition.y);

					// Speed is (rotateSpeed + sniperRotateSpeedAddiction) / sniperDivider, so a
					// divider of 20 turns ten times slower than 2.
					pitch += deltaRot.y / 100 * Screen.height * ((rotateSpeed+sniperRotateSpeedAddiction) / sniperDivider) * invertPitch;
					yaw += deltaRot.x / 100 * Screen.width * ((rotateSpeed+sniperRotateSpeedAddiction) / sniperDivider) * invertPitch;

					// Pitch is bounded by sniperPitchLimits around startingPitch, and yaw by ±60
					// around startingYaw.
					pitch = Mathf.Clamp(pitch, startingPitch - sniperPitchLimits.x, startingPitch + sniperPitchLimits.y);
					yaw = Mathf.Clamp(yaw, startingYaw - 60, startingYaw + 60);
				}
				else
				{
					pitch -= FixedTouchDelta(Input.GetTouch( touchLogic.currRotateTouch)).y/ 100 * Screen.height * ((rotateSpeed+sniperRotateSpeedAddiction) / sniperDivider) * invertPitch * Time.smoothDeltaTime / smoothing;
					yaw += FixedTouchDelta(Input.GetTouch( touchLogic.currRotateTouch)).x/ 100 * Screen.width * ((rotateSpeed+sniperRotateSpeedAddiction) / sniperDivider) * invertPitch * Time.smoothDeltaTime / smoothing;
					
					pitch = Mathf.Clamp(pitch, startingPitch - sniperPitchLimits.x, startingPitch + sniperPitchLimits.y);
					yaw = Mathf.Clamp( yaw, startingYaw - 60, startingYaw + 60);
				}
				
				// At divider 20 Update writes the sniper rotation with sway added, so it is
				// written here only at 2.
				if(sniperDivider == 2)
				{
					// for better noise/movement effect for specific idle sniper slider
					sniperPlayer.transform.eulerAngles = new Vector3(pitch, yaw, 0);
				}
			}
		}
	}

	// Touch Clear way to delta - added to touch area reduce !!!
	public Vector2 FixedTouchDelta( Touch aTouch) 
	{
		// Rescales the touch delta from the touch's sampling interval to the frame interval: with
		// a 0.033 s frame and a 0.0167 s touch delta the factor is about 2, so (5, 0) becomes
		// about (10, 0).
		float deltaFix = Time.deltaTime / aTouch.deltaTime ;
		// A touch deltaTime of 0 gives Infinity, or NaN if the frame time is also 0; those cases
		// and a zero factor fall back to the unscaled delta.
		if (deltaFix == 0 || float.IsNaN(deltaFix) || float.IsInfinity( deltaFix)) 
			deltaFix = 1f; // 1 frame touch begin!!!

		return aTouch.deltaPosition * deltaFix ; 
	}

	/// <summary>
	/// Signed horizontal angle to destination in source's local frame, ignoring local height.
	/// Straight ahead gives 0, local +x gives -90, local -x gives 90 and directly behind gives
	/// -180.
	/// </summary>
	public static float DeltaYaw( Transform source, Vector3 destination)
	{
		Vector3 dir = source.InverseTransformPoint( destination);
		
		return Mathf.Atan2( dir.z, dir.x) * Mathf.Rad2Deg - 90;
	}
	
	//gets the pitch and yaw rotation
	public Vector2 GetPitchAndYaw()
	{
		// x holds pitch and y holds yaw.
		Vector2 value = new Vector2(pitch, yaw);		
		return value;
	}
	
	//sets yaw value
	public void SetYaw( float _yawValue)
	{				
		// Also makes the new yaw the centre of the clamp windows, switches to CameraRelative and
		// restores the camera offset pose from Awake; pitch is left unchanged.
		yaw = _yawValue;
		startingYaw = _yawValue;

		SetPlayerCameraType( PlayerControlType.CameraRelative);
		cameraOffsetTransform.localPosition = startingCameraOffsetPosition;
		cameraOffsetTransform.localRotation = startingCameraOffsetRotation;
	}
	
	//sets yaw value
	public void SetYawAndPitch( float _yawValue, float _pitchValue)
	{	
		// Like SetYaw, but also recentres pitch and turns the sniper, if present, to the new
		// angles at once.
		yaw = _yawValue;
		startingYaw = _yawValue;
		pitch = _pitchValue;
		startingPitch = _pitchValue;

		if( sniperPlayer != null)
		{
			sniperPlayer.transform.eulerAngles = new Vector3(pitch, yaw, 0);
		}

		SetPlayerCameraType( PlayerControlType.CameraRelative);
		cameraOffsetTransform.localPosition = startingCameraOffsetPosition;
		cameraOffsetTransform.localRotation = startingCameraOffsetRotation;
	}

	public void ForceYawAndPitch( float _yawValue, float _pitchValue)
	{	
		// Recentres both angles and turns the body to the yaw, without touching control type,
		// camera or offset.
		yaw = _yawValue;
		startingYaw = _yawValue;
		pitch = _pitchValue;
		startingPitch = _pitchValue;
		
		_transform.eulerAngles = new Vector3(0,yaw,0);
	}
	
	public void ForcePlayerInCameraDirection()
	{
		// Turns the body to the current camera yaw; pitch is not applied.
		_transform.eulerAngles = new Vector3(0, yaw, 0);
	}
	
	//sets the smoothing to help move the camera when using the aimhelper or not
	public void SetSmoothingForAimHelper(bool _active)
	{
		// The helper smoothing takes priority; with the helper off, the value depends on whether
		// aim mode is enabled.
		if(_active)
		{
			smoothing = aimHelperSmoothing;
		}
		else
		{
			if(weaponGameObjectReference.aimModeEnabled)
			{
				smoothing = aimSmoothing;
			}
			else
			{
				smoothing = defaultSmoothing;
			}
		}
	}
	
	//sets the smoothing of the camera when in aimModeEnabled
	public void SetSmoothingForAimMode(bool _active)
	{
		// Aim mode pairs aimSmoothing with PlayerRelative, which snaps body and camera to the
		// stored angles, and sends MovementMotorFaceDirectionEnabled(false); leaving aim mode
		// reverses all three.
		if(_active)
		{
			smoothing = aimSmoothing;
			SetPlayerCameraType(PlayerControlType.PlayerRelative);
			SendMessage("MovementMotorFaceDirectionEnabled", !_active);
		}
		else
		{
			smoothing = defaultSmoothing;
			SetPlayerCameraType(PlayerControlType.CameraRelative);
			SendMessage("MovementMotorFaceDirectionEnabled", !_active);
		}
	}

	public void SetActualSniperNoises()
	{
		// Both axes take the same per-level value.
		noiseX = noisesForPlayerLevel[playerLevelManager.playerLevel];
		noiseY = noisesForPlayerLevel[playerLevelManager.playerLevel];
	}
	
	#region CASE: Force CameraRelative Yaw + Pitch rotation to Atack_mode
	public void ForceCameraToLookAt( Transform _lookAtTransform)
	{
		// QuaternionToEuler returns radians, and each angle is multiplied by 57 here, so 1.5708
		// becomes about 89.5. The camera is set from the quaternion directly, and the body turns
		// only about Y.
		Quaternion _lookRotation = Quaternion.LookRotation( _lookAtTransform.position - playerCamera.transform.position);
		yaw = QuaternionToEuler( _lookRotation).y * 57;
		startingYaw = yaw;
		pitch = QuaternionToEuler( _lookRotation).x * 57;
		startingPitch = pitch;

		SetPlayerCameraType(PlayerControlType.CameraRelative);
		cameraOffsetTransform.localPosition = startingCameraOffsetPosition;
		cameraOffsetTransform.localRotation = startingCameraOffsetRotation;
		playerCamera.transform.rotation = _lookRotation;
		_transform.eulerAngles =  new Vector3( 0, yaw, 0);
	}
	
	public void ForceStartingYawToLookAt( Transform _lookAtTransform)
	{
		// Only the stored angles change; no transform is rotated here.
		targetStartingYawRotation = Quaternion.LookRotation( _lookAtTransform.position - playerCamera.transform.position);
		startingYaw = yaw = QuaternionToEuler( targetStartingYawRotation).y * 57;
	}
	#endregion

	
	// shooting at enemies removes limit for movement
	public void ShootingEnemiesMode( bool _enable)
	{
		shootingEnemiesMode = _enable;
	}

	/// <summary>
	/// Hiding stops the height controller, optionally takes angles from _cameraRotation, then
	/// switches to PlayerRelative, whose snap applies those angles; playerIsHiddenMode is set last,
	/// after the snap.
	/// </summary>
	public void SetControlForPlayerHidden( bool _isHidden, Transform _cameraRotation = null)
	{
		if( _isHidden)
		{
			cameraHeightController.SetHeightControllerIsWorking( false);

			if( _cameraRotation)
			{
				ForceCameraForHideMode( _cameraRotation);
			}

			SetPlayerCameraType( PlayerControlType.PlayerRelative);
		}
		else
		{
			cameraHeightController.SetHeightControllerIsWorking( true);

			SetPlayerCameraType( PlayerControlType.CameraRelative);
		}

		playerIsHiddenMode = _isHidden;
	}

	public void ForceCameraForHideMode( Transform _cameraRotation)
	{
		Quaternion _lookRotation = _cameraRotation.rotation;
		// startingPitch set here becomes the fixed hidden-mode pitch, and startingYaw becomes the
		// centre of its ±45 window.
		startingYaw = yaw = QuaternionToEuler( _lookRotation).y * Mathf.Rad2Deg;
		startingPitch = pitch = QuaternionToEuler( _lookRotation).x * Mathf.Rad2Deg;
	}
	
	// covert quaternion angles to euler ones
	// another approach is to use Quaternion.eulerangles
	// http://unity3d.com/support/documentation/ScriptReference/Quaternion-eulerAngles.html
	private Vector3 QuaternionToEuler ( Quaternion quaternion)
	{
		// unit is the squared length, so attitude stays correct for non-normalized quaternions.
		// When test passes ±0.499 of unit, attitude is near ±90° and heading and bank cannot be
		// separated, so bank is set to 0. Example: a 90° turn about Y, (0, 0.7071, 0, 0.7071),
		// gives test 0 and heading atan2(1, 0) = π/2.
		float sqw = quaternion.w * quaternion.w;
		float sqx = quaternion.x * quaternion.x;
		float sqy = quaternion.y * quaternion.y;
		float sqz = quaternion.z * quaternion.z;

		float unit = sqx + sqy + sqz + sqw;
		float test = quaternion.x*quaternion.y + quaternion.z*quaternion.w;

		float heading;
		float attitude;
		float bank;

		if (test > 0.499f*unit) 
		{
			heading = 2 * Mathf.Atan2(quaternion.x,quaternion.w);
			attitude = Mathf.PI/2;
			bank = 0;
		} 
		else if (test < -0.499*unit) 
		{
			heading = -2 * Mathf.Atan2(quaternion.x,quaternion.w);
			attitude = -Mathf.PI/2;
			bank = 0;
		} 
		else 
		{
			heading = Mathf.Atan2(2 * quaternion.y * quaternion.w - 2 * quaternion.x * quaternion.z, sqx - sqy - sqz + sqw);
			attitude = Mathf.Asin(2 * test / unit);
			bank = Mathf.Atan2(2 * quaternion.x * quaternion.w - 2 * quaternion.y * quaternion.z, -sqx + sqy - sqz + sqw);
		}
		
		// Radians, ordered (bank, heading, attitude); callers read y as yaw and x as pitch.
		return new Vector3( bank, heading, attitude);
	}
	
	// ---------------
	#region copied from MouseLook.cs
	// New Touch Logic
	public bool MouseLookAcceleration;
	public bool MouseLookInvert;
	/// <summary>
	/// Divides MouseLookSmoothWeight at each step in GetTouchLook; at 1 the weights fall off by
	/// MouseLookSmoothWeight alone.
	/// </summary>
	public float Delta = 1f;
	public Vector2 MouseLookSensitivity = new Vector2( 5f, 5f);
	public int MouseLookSmoothSteps = 10; // The number of steps to apply mouse smoothing over.
	public float MouseLookSmoothWeight = 0.5f; // The smooth multiplier, 1f = maximum smoothing, 0 = no smoothing.
	public float MouseLookAccelerationThreshold = 0.4f; // The point at which mouse smoothing will be really turned on if the smooth input is enabled.
	
	protected Vector2 m_MouseLookSmoothMove = Vector2.zero; // the final smoothed input that is applied to the mouse look
	protected Vector2 m_MouseLookRawMove = Vector2.zero;
	/// <summary>
	/// Recent scaled deltas, oldest first; trimming happens before the add, so it holds up to
	/// MouseLookSmoothSteps + 1 entries.
	/// </summary>
	protected List<Vector2> m_MouseLookSmoothBuffer = new List<Vector2>(); // smoothing buffer
	/// <summary>
	/// Frame of the last computation; later calls in the same frame reuse m_CurrentMouseLook.
	/// </summary>
	protected int m_LastMouseLookFrame = -1;
	protected Vector2 m_CurrentMouseLook = Vector2.zero;
	
	/// <summary>
	/// Because of the per-frame cache, every call after the first in one frame returns the first
	/// call's result, whatever delta it is given.
	/// </summary>
	protected virtual Vector2 GetTouchLook( float _xTouchPoint, float _yTouchPoint)
	{
		if( m_LastMouseLookFrame == Time.frameCount) // Only get the mouse look once per frame because otherwise camera look is frame dependent.
			return m_CurrentMouseLook;
		m_LastMouseLookFrame = Time.frameCount;
		
		// added to implement delta reduce for all devices and each touch!!!
		m_MouseLookSmoothMove.x = _xTouchPoint * Time.timeScale / smoothing;
		m_MouseLookSmoothMove.y = _yTouchPoint * Time.timeScale / smoothing;
		
		// SmoothMouse looking
		MouseLookSmoothSteps = Mathf.Clamp( MouseLookSmoothSteps, 1, 20);
		MouseLookSmoothWeight = Mathf.Clamp01( MouseLookSmoothWeight);
		while (m_MouseLookSmoothBuffer.Count > MouseLookSmoothSteps)
			m_MouseLookSmoothBuffer.RemoveAt(0);

		m_MouseLookSmoothBuffer.Add( m_MouseLookSmoothMove);
		float weight = 1f;

		Vector2 data = Vector2.zero;
		float div = 0f;
		// Walks newest to oldest but stops before index 0, so the oldest entry never counts. On
		// the first call nothing is summed, div rises to 1 and the result is zero. With weight
		// 0.5, Delta 1 and newest values a, b, c: (a + 0.5b + 0.25c) / 1.75.
		for (int i = m_MouseLookSmoothBuffer.Count - 1; i > 0; i--) 
		{
			data += m_MouseLookSmoothBuffer[i] * weight;
			div += 1f * weight;
			weight *= MouseLookSmoothWeight / Delta;
		};
		div = Mathf.Max(1f, div);
		m_CurrentMouseLook = NaNSafeVector2( data / div);
		m_CurrentMouseLook.x *= MouseLookSensitivity.x;
		m_CurrentMouseLook.y *= MouseLookSensitivity.y;
		// y is negated unless MouseLookInvert is set, which is why the smooth branches add to
		// pitch while the others subtract.
		m_CurrentMouseLook.y = (MouseLookInvert ? m_CurrentMouseLook.y : -m_CurrentMouseLook.y);
		return m_CurrentMouseLook;
	}
	
	// vector NaN/Infinity check
	public static Vector2 NaNSafeVector2(Vector2 vector, Vector2 prevVector = default(Vector2))
	{
		// Only NaN is replaced, by prevVector (zero by default); infinities pass through.
		vector.x = ( double.IsNaN( vector.x)) ? prevVector.x : vector.x;
		vector.y = ( double.IsNaN( vector.y)) ? prevVector.y : vector.y;
		return vector;
	}
	
	//Same as: Mathf.clamp(), but not really......
	private float ClampAngle(float _angle, float _min, float _max)
	{
		// Wraps by a single 360 before clamping: 370 becomes 10 and stays inside -40 to 60, -400
		// becomes -40, but 800 only reaches 440 and is clamped to the max.
		if(_angle < -360)
			_angle += 360;
		if(_angle > 360)
			_angle -= 360;
		return Mathf.Clamp(_angle, _min, _max);
	}
	#endregion
}
