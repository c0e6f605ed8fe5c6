/*
 * Runs the player's context actions: hiding (plain, in grass, or with a separate hide camera),
 * toggling enemy brain vision, stun and knife-kill cinematics, and dragging guard bodies into hide
 * places. Start looks up scene objects by tag and exact name, and SetPlayerSphereCollider fills in
 * the GameController-based references that the hide, brain-vision and stun methods use, so it has
 * to run before those methods. playerActionStatus is the shared state. Stun and kill set it to
 * Stunning, StunCameraDisabled puts it back to Normal, and StopMovingGuard acts only while it is
 * Dragging. Most effects on the GUI, the camera and the locomotion button go through SendMessage.
 */
using UnityEngine;
using System.Collections;

public class AnimationControllerAndSync : MonoBehaviour {
	
	public GUISkin buttonSkin;
	
	private float originalWidth = 960f;
	private float originalHeight = 640f;
	/// <summary>
	/// Set in Start from the aspect-ratio manager's result, with x as width and y as height.
	/// </summary>
	private float scaledWidth;
	private float scaledHeight;
	private Vector3 scale;
	private float percent = 100f;
	
	/// <summary>
	/// Start overwrites player, playerCamera, playerAnimator, equipmentPage and
	/// hideEscapeController with lookups, so values assigned in the inspector for these are
	/// replaced.
	/// </summary>
	public GameObject player;
	public Camera playerCamera;
	public Transform playerCameraPivot;
	public Animator playerAnimator;
	
	private SwipeRotation swipeRotationReference;
	public HideEscapeController hideEscapeController;
	public ShaderManager shaderManager;
	private TakeControlOfGuardManager takeControlOfGuardManager;
	private PlayerVisibilityManager playerVisibilityManager;
	private GuardDragController guardDragController;
	private DonePlayerHealth donePlayerHealth;
	private GameObject buttonShootModeEnable;
	private GameObject locomotionModeEnable;
	public CharacterEquipmentCheck characterEquipmentCheck;
	public GameObject equipmentPage;
	public MeleeWeaponResistanceSave meleeWeaponResistance;
	public float hideCameraPositionOffset = 1f;
	public AudioClip hideHereAudioClip;
	public AudioClip hideinGrassAudioClip;
	public LevelLogicManager levelLogicManager_ABS;
	private string detectedLanguage;
	private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
	
	//Drag and Move
	public GameObject playerHandForDrag;
	private GameObject guiButtonManager;
	public TouchControlFacePlayer actualGuardButtonControl;
	public DoneEnemyHealth actualDraggedGuardHealth;
	/// <summary>
	/// Normal is the default. Stunning covers both the stun and the knife-kill cinematics. Dragging
	/// lasts from StartMovingGuard until StopMovingGuard.
	/// </summary>
	public enum PlayerActionStatus {Normal, Stunning, Dragging};
	public PlayerActionStatus playerActionStatus;
	/// <summary>
	/// Indices into particlesForAnimation: 0 is blood, 1 is dust, 2 is wood.
	/// </summary>
	private int particlesKind_blood = 0;
	private int particlesKind_dust = 1;
	private int particlesKind_wood = 2;
	
	//Stun and Kill
	public Texture knifeIconTexture;
	public Texture handIconTexture;
	public Texture stunIconTexture;
	public Texture hidePlayerInPlaceTexture;
	public Texture hideDeadBodyInPlaceTexture;
	public Texture hidePlaceFullTexture;
	/// <summary>
	/// Indexed by stun animation index minus one. Stun indices run from 1 to 4, so four entries are
	/// needed.
	/// </summary>
	public Transform[] stunRelativePositions = new Transform[0];
	public StunCameraController stunCameraController;
	private BulletTimeController bulletTimeController;
	private ButtonSelectionManager weaponsButtonManager;
	private WeaponGameObjectReference weaponGameObjectReference;
	/// <summary>
	/// Overwritten by each StartStunGuard before StunGuardController reads it.
	/// </summary>
	private float actualStunAnimationWaitTime = 2f;
	private ReleaseActionsManager releaseActionsManager;
	public float waitTimeForKillAnimation = 2f;
	/// <summary>
	/// Indexed by stun index minus one (0 to 3). The arrays below are indexed directly: entry 0 is
	/// used by the knife kill and entries 1 to 4 by the stuns, so they need at least five entries.
	/// </summary>
	public float[] waitTimeForStunAniamtions = new float[0];
	public float[] bulletTimeRetardForAnimationList = new float[0];
	public AudioClip[] audioClipsForAnimationKind = new AudioClip[0];
	public float[] particlesTimeRetardForAnimationList = new float[0];
	public float[] particlesFinalDustTimeRetardForAnimationList = new float[0];
	public GameObject[] particlesForAnimation = new GameObject[0];
	//Hide Process
	private Vector3 playerReturnFromHidePosition;
	private HideControlResources actualHideControlResources;
	private float defaultFOV = 38f;
	
	// Use this for initialization
	void Start () {
		// GameObject.Find matches exact names. If any of these objects is missing, the
		// GetComponent calls chained on it throw, and the rest of Start is skipped.
		swipeRotationReference = this.GetComponent<SwipeRotation>();
		hideEscapeController = this.GetComponent<HideEscapeController>();
		takeControlOfGuardManager = this.GetComponent<TakeControlOfGuardManager>();
		guardDragController = this.GetComponent<GuardDragController>();
		
		buttonShootModeEnable = GameObject.Find("ButtonShootModeEnable");
		locomotionModeEnable = GameObject.Find("ButtonLocomotionMode");
		releaseActionsManager = GameObject.Find("ButtonReleaseAction").GetComponent<ReleaseActionsManager>();
		
		player = GameObject.FindGameObjectWithTag("Player");
		playerCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		playerAnimator = this.GetComponent<Animator>();
		equipmentPage = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
		
		donePlayerHealth = player.GetComponent<DonePlayerHealth>();
		
		weaponGameObjectReference = GameObject.Find("GO_Weapons").GetComponent<WeaponGameObjectReference>();
		
		weaponsButtonManager = GameObject.Find("SelectWeaponButtonManager").GetComponent<ButtonSelectionManager>();
		
		globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts")
				.GetComponent<GlobalAspectRatioGuiManager_C>();
		
		Vector2 actualAspectRatio = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
		scaledWidth = actualAspectRatio.x;
		scaledHeight = actualAspectRatio.y;
		
		// Holds the SystemLanguage enum name, for example "English".
		detectedLanguage = Application.systemLanguage.ToString();
	}
	
	/// <summary>
	/// The GameController-tagged object is looked up three times. GetComponentInChildren also
	/// checks that object itself before its children.
	/// </summary>
	public void SetPlayerSphereCollider(ShaderManager _shaderManager){
		shaderManager = _shaderManager;
		playerVisibilityManager = GameObject.FindGameObjectWithTag("GameController").GetComponentInChildren<PlayerVisibilityManager>();
		bulletTimeController = GameObject.FindGameObjectWithTag("GameController").GetComponent<BulletTimeController>();
		guiButtonManager = GameObject.FindGameObjectWithTag("GameController");
	}
	
	public void HideDeadBodyInHidePlace(TouchControlFacePlayer _touchControlFacePlayer,int _hidePlaceKind){
		// Kind 0 plays the hide clip and kind 1 the grass clip; any other kind plays no sound.
		switch(_hidePlaceKind){
		case 0:
			AudioSource.PlayClipAtPoint(hideHereAudioClip,this.transform.position);
			break;
		case 1:
			AudioSource.PlayClipAtPoint(hideinGrassAudioClip,this.transform.position);
			break;
		}
		// Must come before StopMovingGuard, which clears actualDraggedGuardHealth.
		actualDraggedGuardHealth.DeadBodyIsHidden();
		StopMovingGuard();
		playerCamera.SendMessage("DisableBlackScreen");
		_touchControlFacePlayer.AddDeadBodyToThisHidePlace();
	}
	
	//----------------------HIDE HERE DOUBLE BEHAVIOUR MANAGE METHODS------------------
	//Advanced Hide Method
	public void TouchControlHideHere_AdvancedHide(HideControlResources _hideControlResources){
		// Releases any dragged body first. StopMovingGuard does nothing when the player isn't
		// dragging.
		StopMovingGuard ();
		
		locomotionModeEnable.SendMessage ("SetDefaultForHide");
		AudioSource.PlayClipAtPoint(hideHereAudioClip,this.transform.position);
		hideEscapeController.PlayerIsHidden(true);
		playerVisibilityManager.MakePlayerInvisible();
		swipeRotationReference.disableSwipeRotation = false;
		guiButtonManager.SendMessage("ManageGuiForHidedPlayer",true,SendMessageOptions.DontRequireReceiver);
		playerReturnFromHidePosition = player.transform.position;
		
		// Must be stored before ManageCameraForHide, which reads it.
		actualHideControlResources = _hideControlResources;
		ManageCameraForHide(true);
		// The player is moved only after the current position has been saved for the return trip.
		player.transform.position = _hideControlResources.hidedCamera.transform.position;
	}
	
	/// <summary>
	/// Hiding disables the player camera, gives swipe control the hide camera transform, and ties
	/// the hide camera to the pivot. Leaving reverses all three using the stored
	/// actualHideControlResources.
	/// </summary>
	private void ManageCameraForHide(bool _playerIsHided){
		if(_playerIsHided){
			playerCamera.enabled = false;
			swipeRotationReference.SetControlForPlayerHidden(true,actualHideControlResources.hidedCamera.transform);
			actualHideControlResources.SetHideCameraBehaviour(true,playerCameraPivot.transform);
		}
		else{
			playerCamera.enabled = true;
			swipeRotationReference.SetControlForPlayerHidden(false,null);
			actualHideControlResources.SetHideCameraBehaviour(false,null);
		}
	}
	
	public void ExitFromHideMode(){
		guiButtonManager.SendMessage("ManageGuiForHidedPlayer",false,SendMessageOptions.DontRequireReceiver);
		hideEscapeController.PlayerIsHidden(false);
		// While playerCannotBeDiscovered is set, the player keeps its current position and
		// visibility, and the saved return position is left untouched.
		if(!takeControlOfGuardManager.playerCannotBeDiscovered){
			locomotionModeEnable.SendMessage ("SetDefaultAfterHide");
			playerVisibilityManager.MakePlayerVisible();
			player.transform.position = playerReturnFromHidePosition;
			// Cleared after use so the next hide records a fresh position.
			playerReturnFromHidePosition = Vector3.zero;
		}
		playerCamera.SendMessage("DisableBlackScreen");
		shaderManager.SendMessage("ResetBrainVisionTimer");
		
		ManageCameraForHide(false);
	}
	
	//Hide
	public void TouchControlHideHere_Hide(Vector3 _hideCameraPosition){
		StopMovingGuard ();
		
		locomotionModeEnable.SendMessage ("SetDefaultForHide");
		AudioSource.PlayClipAtPoint(hideHereAudioClip,this.transform.position);
		hideEscapeController.PlayerIsHidden(true);
		playerVisibilityManager.MakePlayerInvisible();
		swipeRotationReference.disableSwipeRotation = false;
		guiButtonManager.SendMessage("ManageGuiForHidedPlayer",true,SendMessageOptions.DontRequireReceiver);
		playerReturnFromHidePosition = player.transform.position;
		// Raised by hideCameraPositionOffset. For example, (2,0,5) with an offset of 1 puts the
		// player at (2,1,5).
		player.transform.position = _hideCameraPosition+(Vector3.up * hideCameraPositionOffset);
	}
	
	//Hide In Grass
	public void TouchControlHideHere_HideInGrass(Vector3 _hideCameraPosition){
		StopMovingGuard ();
		
		locomotionModeEnable.SendMessage ("SetDefaultForHide");
		AudioSource.PlayClipAtPoint(hideinGrassAudioClip,this.transform.position);
		hideEscapeController.PlayerIsHidden(true);
		playerVisibilityManager.MakePlayerInvisible();
		swipeRotationReference.disableSwipeRotation = false;
		guiButtonManager.SendMessage("ManageGuiForHidedPlayer",true,SendMessageOptions.DontRequireReceiver);
		playerReturnFromHidePosition = player.transform.position;
		// Unlike TouchControlHideHere_Hide, no vertical offset is applied.
		player.transform.position = _hideCameraPosition;
	}
	//----------------------------------------------END HIDE CONTROL HERE-----------------------------------------
	
	public void ResetSphereCollider(){
		// After this, methods that send ResetBrainVisionTimer to shaderManager need
		// SetPlayerSphereCollider to run again first.
		shaderManager = null;
	}
	
	public void EnableEnemyBrainVision(){
		playerCamera.SendMessage("DisableBlackScreen");
		// Sets the field directly instead of calling PlayerIsHidden, and hides only the meshes
		// rather than calling MakePlayerInvisible.
		hideEscapeController.playerIsHidden = true;
		playerVisibilityManager.HidePlayerMeshes(true);
		guiButtonManager.SendMessage("ManageGuiForEnemyBrainVision",true,SendMessageOptions.DontRequireReceiver);
	}
	
	//Method called here for player adaptation
	public void DisableEnemyBrainVision(){
		guiButtonManager.SendMessage("ManageGuiForEnemyBrainVision",false,SendMessageOptions.DontRequireReceiver);
		hideEscapeController.PlayerIsHidden(false);
		playerVisibilityManager.HidePlayerMeshes(false);
		// If control was taken of a guard, leaving brain vision hands control back to the player.
		if(takeControlOfGuardManager.playerCannotBeDiscovered){
			takeControlOfGuardManager.ReturnToControlPlayer();
		}
		playerCamera.SendMessage("DisableBlackScreen");
		shaderManager.SendMessage("ResetBrainVisionTimer");
	}
	
	//----------------------------STUN AND KILL METHODS------------------------------------
	//Force Exit From Aim Mode Calling Button Method
	public void ForceExitFromAimModeCallingButton(){
		if(weaponGameObjectReference.aimModeEnabled)
			weaponsButtonManager.ForceToExitFromAimMode();
	}
	
	//Force player speed to zero for unknown bugs
	public void ForcePlayerSpeedToZero(){
		playerAnimator.SetFloat("Speed",0f);
	}
	
	//Stun
	public void StartStunGuard(Animator _enemyAnimator,DoneEnemyHealth _enemyHealth){
		// Spends one stealth-power charge as soon as the stun starts.
		UseOneKillStealthPower();
		if(weaponGameObjectReference.aimModeEnabled)
			weaponsButtonManager.ForceToExitFromAimMode();
		playerActionStatus = PlayerActionStatus.Stunning;
		guiButtonManager.SendMessage ("DisableAllGUIForCinematic",SendMessageOptions.DontRequireReceiver);
		swipeRotationReference.TouchToMoveDisabled(true);
		swipeRotationReference.ResetTouch();
		this.SendMessage("DisableMovementMotor");
		// The integer overload excludes its maximum, so the index is 1, 2, 3 or 4. Indices 3 and 4
		// equip the plank animation weapon.
		int stunAnimationIndex = Random.Range(1,5);
		if(stunAnimationIndex == 3 || stunAnimationIndex == 4)
			weaponsButtonManager.UsingAnimationWeapon(true,weaponGameObjectReference.animationOnlyWeaponID_Plank);
		//Change Animation
		_enemyAnimator.SetInteger("StunningState",stunAnimationIndex);
		// Both animators get the same index so the paired player and guard animations match.
		playerAnimator.SetInteger("StunActionState",stunAnimationIndex);
		//Move Camera And Enemy To Relative Position
		_enemyHealth.transform.position = stunRelativePositions[stunAnimationIndex-1].position;
		_enemyHealth.transform.rotation = stunRelativePositions[stunAnimationIndex-1].rotation;
		//Call Stun Animation Completed After Animation Lenght in Seconds
		actualStunAnimationWaitTime = waitTimeForStunAniamtions[stunAnimationIndex-1];
		StartCoroutine(StunGuardController(_enemyAnimator,_enemyHealth, stunAnimationIndex));
		//Particles
		StartCoroutine(ShowParticleEffect(_enemyHealth.ragdollHead,particlesKind_blood,particlesTimeRetardForAnimationList[stunAnimationIndex]));
		StartCoroutine(ShowParticleEffect(_enemyHealth.ragdollBody,particlesKind_dust,particlesFinalDustTimeRetardForAnimationList[stunAnimationIndex]));
	}
	
	/// <summary>
	/// Switches to the cinematic camera, waits for the stun animation, resets both animator
	/// integers to 0, then turns off the stun camera and tells the guard the stun is done.
	/// </summary>
	IEnumerator StunGuardController(Animator _enemyAnimator,DoneEnemyHealth _enemyHealth,int _animationIndex){
		//Enable Cinematic Camera
		playerCamera.enabled = false;
		stunCameraController.EnableCameraOnTarget(_enemyHealth.GetBestStunCameraPosition(),
												  _enemyHealth.ragdollHead,
												  bulletTimeRetardForAnimationList[_animationIndex],
												  audioClipsForAnimationKind[_animationIndex]);
		yield return new WaitForSeconds(actualStunAnimationWaitTime);
		//Restore IdleCombat Animation
		_enemyAnimator.SetInteger("StunningState",0);
		playerAnimator.SetInteger("StunActionState",0);
		//Enable Normal Camera
		stunCameraController.DisableCamera();
		_enemyHealth.StunAnimationCompleted();
	}
	
	//Called from Camera Controller To Restore Normal Camera State
	public void StunCameraDisabled(){
		// Also ends the knife kill, which sets the status to Stunning as well. Passing 0 puts away
		// the animation-only weapon.
		guiButtonManager.SendMessage("ReturnToNormalGameAfterCinematic",SendMessageOptions.DontRequireReceiver);
		playerCamera.enabled = true;
		this.SendMessage("EnableMovementMotor");
		swipeRotationReference.TouchToMoveDisabled(false);
		playerActionStatus = PlayerActionStatus.Normal;
		weaponsButtonManager.UsingAnimationWeapon(false,0);
	}
	
	//KILL
	public void StartKillGuard(Animator _enemyAnimator,DoneEnemyHealth _enemyHealth){
		// At zero knives UseOneKnife changes nothing, and the kill still plays.
		UseOneKnife();
		if(weaponGameObjectReference.aimModeEnabled)
			weaponsButtonManager.ForceToExitFromAimMode();
		weaponsButtonManager.UsingAnimationWeapon(true,weaponGameObjectReference.animationOnlyWeaponID_Knife);
		playerActionStatus = PlayerActionStatus.Stunning;
		swipeRotationReference.TouchToMoveDisabled(true);
		swipeRotationReference.ResetTouch();
		this.SendMessage("DisableMovementMotor");
		playerAnimator.SetBool("KillStunnedWithKnife",true);
		// Places the player one unit behind the body along the body's forward, in world space.
		player.transform.position = _enemyHealth.ragdollBody.position - _enemyHealth.ragdollBody.forward;
		player.transform.LookAt(_enemyHealth.ragdollHead.position);
		// Keeps only the yaw from LookAt, so the player stays upright even when the head is lower
		// than the player.
		player.transform.eulerAngles = new Vector3(0f,player.transform.eulerAngles.y,0f);
		// Index 0 selects the knife-kill entries in the bullet-time and audio lists.
		StartCoroutine(KillGuardController(_enemyAnimator,_enemyHealth,0));
		//3 Blood Eruptions
		StartCoroutine(ShowParticleEffect(_enemyHealth.ragdollHead,particlesKind_blood,particlesTimeRetardForAnimationList[0]));  //For first Knife cut
		StartCoroutine(ShowParticleEffect(_enemyHealth.ragdollHead,particlesKind_blood,particlesTimeRetardForAnimationList[0]*2)); //For secondch cut
		StartCoroutine(ShowParticleEffect(_enemyHealth.ragdollHead,particlesKind_blood,particlesTimeRetardForAnimationList[0]*3)); // For third stroke
		StartCoroutine(ShowParticleEffect(_enemyHealth.ragdollHead,particlesKind_blood,particlesTimeRetardForAnimationList[0]*4)); // For fourth and last stroke
	}
	
	/// <summary>
	/// Same sequence as StunGuardController, but it waits waitTimeForKillAnimation and clears the
	/// KillStunnedWithKnife bool instead of the integers.
	/// </summary>
	IEnumerator KillGuardController(Animator _enemyAnimator,DoneEnemyHealth _enemyHealth,int _animationIndex){
		guiButtonManager.SendMessage ("DisableAllGUIForCinematic",SendMessageOptions.DontRequireReceiver);
		//Enable Cinematic Camera
		playerCamera.enabled = false;
		stunCameraController.EnableCameraOnTarget(_enemyHealth.GetBestStunCameraPosition(),
												  _enemyHealth.ragdollHead,
												  bulletTimeRetardForAnimationList[_animationIndex],
												  audioClipsForAnimationKind[_animationIndex]);
		yield return new WaitForSeconds(waitTimeForKillAnimation);
		//Disable Kill animation
		playerAnimator.SetBool("KillStunnedWithKnife",false);
		//Enable Normal Camera
		stunCameraController.DisableCamera();
		_enemyHealth.KillAnimationCompleted();
	}
	
	IEnumerator ShowParticleEffect(Transform _transformPosition,int _particleKind,float _waitTime){
		yield return new WaitForSeconds(_waitTime);
		// The position is read after the wait, so the effect appears wherever the transform is at
		// that moment. The spawned instance is not destroyed here.
		Instantiate(particlesForAnimation[_particleKind],_transformPosition.position,Quaternion.identity);
	}
	//----------------------------END STUN AND KILL METHODS------------------------------------
	
	//-----------DRAG AND MOVE METHODS---------------
	public void StartMovingGuard(DoneEnemyHealth _enemyHealth,TouchControlFacePlayer _guardButton) {
		//If User try to move a Guard set PlayerCamera field of view to maximum Value
		if(weaponGameObjectReference.aimModeEnabled)
			weaponsButtonManager.ForceToExitFromAimMode();
		// A zoom value of -1 goes with dragging; StopMovingGuard sends 0 to undo it.
		playerCamera.SendMessage("SetZoomValue",-1,SendMessageOptions.DontRequireReceiver);
		guiButtonManager.SendMessage ("ManageGuiForDragBody",true,SendMessageOptions.DontRequireReceiver);
		locomotionModeEnable.SendMessage ("ForceLocomotionToSneak",SendMessageOptions.DontRequireReceiver);
		playerAnimator.SetBool("DragDeadBody",true);
		swipeRotationReference.SetMovementDirection(false);
		guardDragController.Initialize(playerHandForDrag,_enemyHealth);
		// Kept so StopMovingGuard and HideDeadBodyInHidePlace can reach the dragged guard and its
		// button.
		actualDraggedGuardHealth = _enemyHealth;
		actualGuardButtonControl = _guardButton;
		playerActionStatus = PlayerActionStatus.Dragging;
		weaponGameObjectReference.HideAllWeapons ();
	}
	
	//--------------------STOP MOVING GUARD---------------
	public void StopMovingGuard() {
		// Does nothing unless the player is dragging, which lets the hide methods call it
		// unconditionally.
		if(playerActionStatus == PlayerActionStatus.Dragging){
			playerCamera.SendMessage("SetZoomValue",0,SendMessageOptions.DontRequireReceiver);
			// guiButtonManager is set only by SetPlayerSphereCollider, so this check covers calls
			// made before that.
			if(guiButtonManager){
				guiButtonManager.SendMessage ("ManageGuiForDragBody",false,SendMessageOptions.DontRequireReceiver);
			}
			playerActionStatus = PlayerActionStatus.Normal;
			playerAnimator.SetBool("DragDeadBody",false);
			swipeRotationReference.SetMovementDirection(true);
			guardDragController.StopDragging();
			// Returns the guard's button to MoveAround before the reference is cleared.
			actualGuardButtonControl.SetGuardButtonInteractionState(TouchControlFacePlayer.GuardButtonInteractionState.MoveAround);
			actualDraggedGuardHealth = null;
			actualGuardButtonControl = null;
			weaponGameObjectReference.ShowOnlyActualWeapon ();
		}
	}
	//----------------------END DRAG AND MOVE METHODS------------------------
	
	
	public bool KnivesAvailable(){
		if(characterEquipmentCheck.knivesNumberInInventory > 0)
			return true;
		return false;
	}
	
	public bool StealthAttackAvailable(){
		return donePlayerHealth.IsKillStealthPowerAvailable ();
	}
	
	private void UseOneKillStealthPower(){
		
		donePlayerHealth.DecreaseKillStealthPower();
	}
	
	private void UseOneKnife(){
		// The count never goes below zero, and the equipment page is notified only when a knife is
		// actually removed.
		if(characterEquipmentCheck.knivesNumberInInventory > 0){
			characterEquipmentCheck.knivesNumberInInventory--;
			equipmentPage.SendMessage("OneKnifeUsed");
		}
	}
	
	public void ResetHiddenStatus(){
		// Outside open-world levels the reset also undoes guard control or visibility, clears the
		// black screen and resets the brain-vision timer. In open-world levels it only clears the
		// flag and makes the player visible.
		if(!levelLogicManager_ABS.openWorldLevel){
			hideEscapeController.playerIsHidden = false;
			if(!takeControlOfGuardManager.playerCannotBeDiscovered){
				playerVisibilityManager.MakePlayerVisible();
			}
			else{
				playerVisibilityManager.HidePlayerMeshes(false);
				takeControlOfGuardManager.ReturnToControlPlayer();
			}
			playerCamera.SendMessage("DisableBlackScreen");
			shaderManager.SendMessage("ResetBrainVisionTimer");
		}
		else{
			hideEscapeController.playerIsHidden = false;
			playerVisibilityManager.MakePlayerVisible();
		}
	}
	
	public CharacterEquipmentCheck GetCharacterEquipmentCheckReference(){
		return characterEquipmentCheck;
	}
}
