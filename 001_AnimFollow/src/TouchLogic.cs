/*
 * Turns raw multi-touch input into player control and taps on world-space controls. FixedUpdate
 * keeps two finger slots, one for movement and one for rotation. Each slot is claimed by a touch's
 * fingerId when it begins and freed when it ends, and its Input.touches index is looked up again
 * every step and forwarded to SwipeRotation. Update raycasts each began or ended touch from
 * whichever camera is active: the third-person camera, the end-level camera, the open-world FPS
 * camera or the sniper checkpoint camera. It dispatches on the hit object's name to
 * AnimationControllerAndSync, ApplicationStateManager, the upper-bar manager, the inventory or
 * SendMessage receivers, and mostly calls ResetTouch afterwards. pauseTouch stops both loops
 * except for the end-level life buttons, and the FPS camera, inventory and action-button state
 * arrive later through setters.
 */
using UnityEngine;

/// <summary>
/// Touch has 2 "regions"... first region is Left/Bottom second region is Right/Up... if move left finger we are in first region... else If move right finger we are in second region
/// on case of mobile joystick finger 1 index may change so the touch index is updated from the finger ID every frame
/// currTouch it's for first region
/// currRotateTouch it's for second region
/// </summary>
public class TouchLogic : MonoBehaviour {

	/// <summary>
	/// Set to Input.touches.Length when a left finger is claimed, decremented but never below zero
	/// by ReleaseLeftTouch, and zeroed by ResetTouchLogic. It therefore holds the touch count at
	/// claim time, not how many left fingers are down.
	/// </summary>
	public int numberOfLeftTouch;
	public int left;
	public int right;
	/// <summary>
	/// Set true whenever a left finger is claimed; no code shown here sets it back to false.
	/// </summary>
	public bool fingerPresent;
	
	private Ray ray;
	/// <summary>
	/// Index into Input.touches for the claimed left finger, or -1 when none. It is only valid for
	/// the current step because indices shift as other fingers lift.
	/// </summary>
	public int currTouch = -1;
	public int currRotateTouch = -1;
	private RaycastHit rayHitInfo = new RaycastHit();
	private RaycastHit rayHitInfoBegin = new RaycastHit();
	
	public Camera playerCamera;
	public Camera endLevelCamera_ABS;
	
	/// <summary>
	/// fingerId of the claimed left finger; -1 marks the slot free, and only then can a new
	/// left-half Began touch claim it. fingerIdR plays the same role for the rotation slot.
	/// </summary>
	public int fingerIdL = -1;
	public int fingerIdR = -1;
	
	public Camera FPS_Camera;
	
	private OW_InventorySystem ow_InventorySystem;
	
	private bool OW_ActionButtonPressed;
	
	public ApplicationStateManager applicationStateManager_ABS;
	public InGameUpperBarManager inGameUpperBarManager_ABS;
	
	/// <summary>
	/// When true, Update raycasts began touches through
	/// enemyOrdeChackpointScreenManager_ABS.sniperCheckPointCamera, so that manager must be
	/// assigned.
	/// </summary>
	public bool sniperCheckPointControlEnabled;
	
	public EnemyOrdeChackpointScreenManager enemyOrdeChackpointScreenManager_ABS;
	
	/// <summary>
	/// Integer divisor of the screen width that splits left from right. With 2 and a
	/// 1920-pixel-wide screen, x below 960 is left and x above 960 is right, while a touch at
	/// exactly 960 claims neither slot.
	/// </summary>
	private int SceenDividerForPCorDevice = 2;
	
	private bool fingerStartedAtRight;
	
	/// <summary>
	/// While true, FixedUpdate ignores all touches and Update only handles the end-level life
	/// buttons; it is set by ResetTouchForPause and cleared by ResetTouchLogic.
	/// </summary>
	public bool pauseTouch;
	
	private bool enableFingerCheck;//no more in use
	
	private int numberOfTouch;
	
	public bool changeCurrTouch;//no more in use
	public bool changeCurrRotateTouch;//no more in use
	
	/// <summary>
	/// The enemy and camera masks limit the selection raycasts. TouchControlLayerMask is used for
	/// ordinary controls, and TouchActionLayerMask replaces it in open-world mode while
	/// OW_ActionButtonPressed is true.
	/// </summary>
	public LayerMask OnlyEnemyLayerMask;
	public LayerMask OnlyCamerasLayerMask;
	public LayerMask TouchControlLayerMask;
	public LayerMask TouchActionLayerMask;
	
	public bool enableSelectionOfEnemyBrain;
	public bool enableSelectionOfCameras;
	
	public float selectionDistanceForEnemyBrain;
	public float selectionDistanceCameras;

	/// <summary>
	/// Receives the Began-phase hit in open-world mode; only its collider's GameObject is kept, in
	/// touchedGameObject, for comparison when the touch ends.
	/// </summary>
	private RaycastHit rayHitInfo_Begin = new RaycastHit();
	
	private SwipeRotation swipeRotation;
	private AnimationControllerAndSync animationControllerAndSync;
	
	private PlayerInformation playerInformation;
	private PlayerLivesManager playerLivesManager;

	/// <summary>
	/// Set true by ResetTouchLogic and cleared as soon as any touch appears. While it is false and
	/// no finger is down, FixedUpdate calls ResetTouch on every physics step.
	/// </summary>
	private bool touchResettedIfNoFinger;
	
	public bool isEndLevelCameraWorking;

	
	/// <summary>
	/// Together with touchToValidate this makes open-world controls act as taps: Began stores the
	/// hit object, and Ended acts only if the same object is hit again.
	/// </summary>
	private GameObject touchedGameObject;
	
	public	bool touchToValidate;
	
	
	/// <summary>
	/// Caches SwipeRotation and AnimationControllerAndSync from this GameObject. The scene must
	/// also contain an object tagged "PlayerInformation" that carries both PlayerInformation and
	/// PlayerLivesManager.
	/// </summary>
	void Start() {
		
		swipeRotation = GetComponent<SwipeRotation>();
		animationControllerAndSync = GetComponent<AnimationControllerAndSync>();
		
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		playerLivesManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLivesManager>();
	}
	
	/// <summary>
	/// Finger slots are tracked here, at physics rate, while tap handling runs in Update at frame
	/// rate.
	/// </summary>
	void FixedUpdate() {
		
		// With no fingers on screen the slots are left as they are; only SwipeRotation is reset,
		// and that is repeated each step until ResetTouchLogic has run.
		if(Input.touches.Length <= 0) {
			
			if(!touchResettedIfNoFinger){
				ResetTouch();
			}
			
		}
		else{
			if(!pauseTouch){
				
				if(touchResettedIfNoFinger){
					touchResettedIfNoFinger = false;
				}
				
				// Records whether the claimed left finger was seen this step. If its finger
				// vanished without an observed Ended or Canceled phase, the check after the loop
				// frees the slot.
				bool leftFound = false;
				for (int i = 0; i < Input.touches.Length; i++) {
					
					
					// Indices are re-resolved from fingerId. Example: left finger A at index 0 and
					// right finger B at index 1; when A lifts, B becomes index 0, so
					// currRotateTouch becomes 0.
					if(Input.GetTouch(i).fingerId == fingerIdL){
						currTouch = i;
						numberOfTouch = Input.touches.Length;
						changeCurrTouch = true;
						//joystick current touch update
						swipeRotation.SetJoystickCurrTouch(i);
						leftFound = true;
					}
					
					if(Input.GetTouch(i).fingerId == fingerIdR ){
						currRotateTouch = i;
						numberOfTouch = Input.touches.Length;
						changeCurrRotateTouch = true;
					}
						
					if(Input.GetTouch(i).phase == TouchPhase.Began){
						
						// A left-half Began touch claims the movement slot only if it is free, so
						// a second left finger is ignored while the first is held. SwipeRotation
						// gets the index before OnTouchBegan is called.
						if(Input.GetTouch(i).position.x < Screen.width / SceenDividerForPCorDevice && fingerIdL == -1 ){
							currTouch = i;
							swipeRotation.SetJoystickCurrTouch(i);
							fingerIdL = Input.GetTouch(i).fingerId;
							leftFound = true;
							numberOfLeftTouch = Input.touches.Length;
							fingerPresent = true;
							swipeRotation.OnTouchBegan();
							numberOfTouch = Input.touches.Length;
						}
					}
					
					// Checked after the claim in the same iteration, so a touch reported as Ended
					// or Canceled for the claimed left finger frees the slot at once.
					if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled){
						if(Input.GetTouch(i).fingerId == fingerIdL){
							ReleaseLeftTouch();
						}
					}
					
					if(Input.GetTouch(i).phase == TouchPhase.Began){
						
						// While enemyOrdeChackpointScreenManager_ABS is assigned, every Began
						// touch takes the rotation slot, whatever its side and even if a right
						// finger is already held. This includes a left-half touch that was just
						// claimed for movement.
						if(enemyOrdeChackpointScreenManager_ABS != null){
							
							currRotateTouch = i;
							fingerIdR = Input.GetTouch(i).fingerId;
							numberOfTouch = Input.touches.Length;
							
						}
						else if(Input.GetTouch(i).position.x > Screen.width / SceenDividerForPCorDevice && fingerIdR == -1   ){	
							currRotateTouch = i;
							fingerIdR = Input.GetTouch(i).fingerId;
							numberOfTouch = Input.touches.Length;
						}
					}
					
					if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled){
						if(Input.GetTouch(i).fingerId == fingerIdR ){
							fingerIdR = -1;
							currRotateTouch = -1;
						}
					}
					
					// Only Moved or Stationary phases of the rotation finger notify SwipeRotation.
					// The call passes no index, and currRotateTouch holds it.
					if(Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary){
						
						if(Input.GetTouch(i).fingerId == fingerIdR){
							swipeRotation.OnTouchMovedAnywhere();
						}
					}
				}
				
				// Releases a left finger that is no longer listed in Input.touches, so the
				// joystick cannot stay stuck on a missing finger.
				if(!leftFound && fingerIdL != -1){
					ReleaseLeftTouch();
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Runs once per frame over every touch. The third-person and end-level branches are mutually
	/// exclusive, but the open-world and sniper blocks are separate ifs, so one touch can be
	/// handled by more than one block.
	/// </summary>
	void Update() {
		
		if (Input.touches.Length > 0){
			if(!pauseTouch){
				
				if(touchResettedIfNoFinger){
					touchResettedIfNoFinger = false;
				}
				
				for (int i = 0; i < Input.touches.Length; i++) {
					
					///////// 3PS player camera
					if (playerCamera.enabled == true){
					
						
			           							
						// Began touches raycast up to selectionDistanceForEnemyBrain against enemy
						// layers only, and the hit receives EnableBrainVisionOnThis.
						if(enableSelectionOfEnemyBrain){
							if(Input.GetTouch(i).phase == TouchPhase.Began){
								
								ray = playerCamera.ScreenPointToRay(Input.GetTouch(i).position);
								
								if(Physics.Raycast (ray, out rayHitInfo, selectionDistanceForEnemyBrain,OnlyEnemyLayerMask)){
									
									rayHitInfo.transform.gameObject.SendMessage("EnableBrainVisionOnThis");
								
								}
							}
							
						}
						
						if(enableSelectionOfCameras){
							if(Input.GetTouch(i).phase == TouchPhase.Began){
								
								ray = playerCamera.ScreenPointToRay(Input.GetTouch(i).position);
								
								if(Physics.Raycast (ray, out rayHitInfo, selectionDistanceCameras,OnlyCamerasLayerMask)){
									
									rayHitInfo.transform.gameObject.SendMessage("StopThisCamera");
								
								}
							}
						}
						
						
						// Controls are raycast only 5 units from the camera on
						// TouchControlLayerMask. Each if compares a different exact name, so at
						// most one control action fires per hit.
						if(Input.GetTouch(i).phase == TouchPhase.Began){ 
							
							///Hide here touch 
							ray = playerCamera.ScreenPointToRay(Input.GetTouch(i).position);
							
							
							
							if (Physics.Raycast (ray,out rayHitInfo,5f,TouchControlLayerMask)) {
								
								/// Hiding
								if(rayHitInfo.collider.gameObject.name == "TouchControl_HideHere"){
									
									
									// While dragging, the body is hidden at this spot with a
									// second argument of 0; the grass spot below passes 1.
									if (animationControllerAndSync.playerActionStatus == AnimationControllerAndSync.PlayerActionStatus.Dragging) {
										
										animationControllerAndSync.HideDeadBodyInHidePlace(rayHitInfo.collider.gameObject.GetComponent<TouchControlFacePlayer>(),0);
										
									}
									else {
										animationControllerAndSync.TouchControlHideHere_AdvancedHide(rayHitInfo.collider.gameObject.GetComponent<HideControlResources>());

									}
									
									ResetTouch();
								}
								
								if(rayHitInfo.collider.gameObject.name == "TouchControl_HideHere_Grass"){
									
									if (animationControllerAndSync.playerActionStatus == AnimationControllerAndSync.PlayerActionStatus.Dragging) {
										
										animationControllerAndSync.HideDeadBodyInHidePlace(rayHitInfo.collider.gameObject.GetComponent<TouchControlFacePlayer>(),1);
										
									}
									else {
										
										animationControllerAndSync.TouchControlHideHere_HideInGrass(rayHitInfo.collider.gameObject.transform.position);
									}
									
									ResetTouch();
									
								}
								
								//Madness Hide Touch version
								if(rayHitInfo.collider.gameObject.name == "TouchControl_MadnessHideHere"){
									
									MadnessTouchToHide touchToHide = rayHitInfo.collider.gameObject.GetComponent<MadnessTouchToHide>();

									touchToHide.HideInThisPlace();
									
									ResetTouch();
								}
								
								//Player stealth attack enemy
								if(rayHitInfo.collider.gameObject.name == "TouchControl_StealthEnemyAttack"){
									// Unlike the other controls, no ResetTouch follows the stealth
									// attack, so SwipeRotation state is left untouched.
									rayHitInfo.collider.gameObject.GetComponent<TouchControlFacePlayer>().SetAnimationContAndSyncParameter();
								}
								
								//Player change dress
								if(rayHitInfo.collider.gameObject.name == "TouchControl_ChangeDress"){
									rayHitInfo.collider.gameObject.SendMessage("PlayerChangeDress");
									
									ResetTouch();
								}
								
								//Unlock Door
								if(rayHitInfo.collider.gameObject.name == "TouchControl_UnlockDoor"){
									
									rayHitInfo.collider.gameObject.SendMessage("UnlockButtonPressed");
									
									ResetTouch();
								}
								
								//BombDefusal take bomb / interact bomb...
								if(rayHitInfo.collider.gameObject.name == "TouchControl_InteractionObjective"){
									
									rayHitInfo.collider.gameObject.SendMessage("InteractButtonPressed");
									
									ResetTouch();
								}
								
								//HackZone hack placename/level / interact hack
								if(rayHitInfo.collider.gameObject.name == "TouchControl_HackZone"){
									
									rayHitInfo.collider.gameObject.SendMessage("HackZoneButtonPressed");
									
									ResetTouch();
								}
								
								
								///Stealth Ambient interaction with enemy
								if(rayHitInfo.collider.gameObject.name == "TouchControl_StealthAmbientInteraction"){
									
									rayHitInfo.collider.gameObject.SendMessage("AmbientInteractionButtonPressed");
									
									ResetTouch();
								}
								
								///Shooter Enemy switch cover
								if(	rayHitInfo.collider.gameObject.name == "ShootingEnemy_SwitchCover_Left"
								   ||
									rayHitInfo.collider.gameObject.name == "ShootingEnemy_SwitchCover_Right"
									){
									
									rayHitInfo.collider.gameObject.GetComponent<ArrowSwitchCoverButton>().SwitchCover();
									
									ResetTouch();
								}
								
								
							}/// If we touch a touch control .. we do something, else ...nothing we don't do nothing...
							
							
							
						}
						
						
							
							
					
					}
					/////// 3PS player camera
					
					
					
					/////// endLevel interaction
					
					//endLevelCamera
					
					else if (endLevelCamera_ABS && isEndLevelCameraWorking)  {

						
						if(Input.GetTouch(i).phase == TouchPhase.Began){ 
							
							ray = endLevelCamera_ABS.ScreenPointToRay(Input.GetTouch(i).position);
							
							
							
							if (Physics.Raycast (ray,out rayHitInfo,100f)) {

								//Menu
								if(rayHitInfo.collider.gameObject.name == "Button_Menu"){
									
									applicationStateManager_ABS.MainMenuButtonPressed();

									ResetTouch();
								}
								
								//Restart
								if(rayHitInfo.collider.gameObject.name == "Button_Restart"){
									
									applicationStateManager_ABS.RestartButtonPressed();

									ResetTouch();
								}
								
								
								//Show Reward
								if(rayHitInfo.collider.gameObject.name == "6e4 - RewardBackButtonBKG"){
									
									rayHitInfo.collider.gameObject.SendMessage("RewardBackButtonPressed");
									
									ResetTouch();
								}
								
								//Watch AD for double earnings
								if(rayHitInfo.collider.gameObject.name == "Button_WatchAdForDoubleEarnings"){
									
									applicationStateManager_ABS.WatchAdForDoubleEarnings();
									
									ResetTouch();
								}


								//Life System Check 
								
								
								if(rayHitInfo.collider.gameObject.name == "1 - LifeButton_BuyWithDiamonds"){
									
									
									if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives){

										
										inGameUpperBarManager_ABS.PlayButtonSound(true);
										inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeScreenConfirmation(true);

									}else {
										
										inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
										inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeCompleteScreen(true);
									}
									
									
								}
								
								//No Diamonds Screen Ok Button
								if(rayHitInfo.collider.gameObject.name == "3b - LifeButton_OkButtonForDiamonds"){
									
									inGameUpperBarManager_ABS.PlayButtonSound(true);
									inGameUpperBarManager_ABS.lifeScreenConfirmation_GO.SetActive(false);
									
									
									if(playerInformation.totalDiamonds >= playerInformation.actualMissingLives){
										
										
										if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives){
											
											
											if(playerInformation.totalDiamonds >= playerInformation.actualMissingLives){
												playerLivesManager.BuyAllLife();
											}
											
										}else {
											
											inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
											inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeCompleteScreen(true);
										}

										
									}else {
										
										inGameUpperBarManager_ABS.lifeButtonsManager.ShowNoDiamondsScreen(true);
									}
									
									
								}
								//No Diamonds Screen Back Button
								if(rayHitInfo.collider.gameObject.name == "3a - LifeButton_BackButtonForDiamonds"){
									inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
									inGameUpperBarManager_ABS.lifeScreenConfirmation_GO.SetActive(false);
									
									
								}
								
								//WatchAD For Life
								if(rayHitInfo.collider.gameObject.name == "2 - LifeButton - WatchADForLife"){
									
									
									if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives){
										
										if(playerInformation.gettedLifesFromAD < playerInformation.maxLifesFromAD){
											inGameUpperBarManager_ABS.PlayButtonSound(true);
											inGameUpperBarManager_ABS.lifeScreenConfirmation_GO.SetActive(false);
											
											playerLivesManager.WatchAdForRetrieveOneLife();
											
										} else {

											inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
											inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeScreenConfirmation(false);

										}
										
										
									} else {
										
										inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
										inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeCompleteScreen(true);
									}
									
									
								}
								
								//Life System Complete Back Button
								if(rayHitInfo.collider.gameObject.name == "4c - BackButtonBKG"){
									inGameUpperBarManager_ABS.PlayButtonSound(true);
									inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeCompleteScreen(false);
									
								}
							}
						}
					}
					
					/////// endLevel interaction
					

					
					//Only if level "is OW"....
					if(animationControllerAndSync.levelLogicManager_ABS.openWorldLevel == true  && FPS_Camera) {
						
						if(enableSelectionOfEnemyBrain){
							if(Input.GetTouch(i).phase == TouchPhase.Began){
								
								ray = FPS_Camera.ScreenPointToRay(Input.GetTouch(i).position);
								
								if(Physics.Raycast (ray, out rayHitInfo, selectionDistanceForEnemyBrain,OnlyEnemyLayerMask)){
									
									rayHitInfo.transform.gameObject.SendMessage("EnableBrainVisionOnThis");
									
								}
							}
							
						}
						
						if(enableSelectionOfCameras){
							if(Input.GetTouch(i).phase == TouchPhase.Began){
								
								ray = FPS_Camera.ScreenPointToRay(Input.GetTouch(i).position);
								
								if(Physics.Raycast (ray, out rayHitInfo, selectionDistanceCameras,OnlyCamerasLayerMask)){
									
									rayHitInfo.transform.gameObject.SendMessage("StopThisCamera");
									
								}
							}
							
						}
						
						// The mask is chosen from OW_ActionButtonPressed at the moment the touch
						// begins. A miss leaves touchToValidate as it was.
						if(Input.GetTouch(i).phase == TouchPhase.Began){ 
							
							///Touch 
							
							ray = FPS_Camera.ScreenPointToRay(Input.GetTouch(i).position);
							
							if(!OW_ActionButtonPressed){
								if(Physics.Raycast (ray, out rayHitInfo_Begin, 100f, TouchControlLayerMask)) {
									
									touchedGameObject=rayHitInfo_Begin.collider.gameObject;
									
									touchToValidate = true;
									
								}
							} else {
								
								if(Physics.Raycast (ray, out rayHitInfo_Begin, 100f, TouchActionLayerMask)) {
									
									touchedGameObject=rayHitInfo_Begin.collider.gameObject;
									
									touchToValidate = true;
									
								}
								
							}
							
							
							
						}

						
						
						
						// The ray is cast again from the lift-off position. Dragging from one
						// control onto another does nothing, because the hit must match the object
						// stored at Began.
						if(Input.GetTouch(i).phase == TouchPhase.Ended){ 
							
							///Touch 
							
							ray = FPS_Camera.ScreenPointToRay(Input.GetTouch(i).position);
							
							
							
							
							if(!OW_ActionButtonPressed){
								if(Physics.Raycast (ray, out rayHitInfo, 100f, TouchControlLayerMask)) {
									
									if(touchToValidate && touchedGameObject == rayHitInfo.collider.gameObject){
										
										//Move position
										if(rayHitInfo.collider.gameObject.name == "OW_TouchDestination"){
											
											rayHitInfo.collider.gameObject.SendMessage("SetDestination");
											
											ResetTouch();
										}
										
										//Throw to Pick BRICK
										if(rayHitInfo.collider.gameObject.name == "OW_ThrowToPick_1_TouchControl"){
											
											
											
											// ow_InventorySystem is only assigned through
											// SetOW_Inventory, so each pick-up branch relies on
											// that call having been made first.
											ow_InventorySystem.OW_SetEquippedObject(ow_InventorySystem.brick_ID);
											
											rayHitInfo.collider.gameObject.SendMessage("PickThisObject");
											
											ResetTouch();
										}
										
										//Throw to Pick BOTTLE
										if(rayHitInfo.collider.gameObject.name == "OW_ThrowToPick_2_TouchControl"){
											
											
											
											ow_InventorySystem.OW_SetEquippedObject(ow_InventorySystem.bottle_ID);
											
											rayHitInfo.collider.gameObject.SendMessage("PickThisObject");
											
											ResetTouch();
											
										}
										
										//DETONATOR PICK
										if(rayHitInfo.collider.gameObject.name == "OW_Detonator_TouchControl"){
											
											ow_InventorySystem.OW_SetEquippedObject(ow_InventorySystem.dinamite_ID);
											
											rayHitInfo.collider.gameObject.SendMessage("PickThisObject");
											
											ResetTouch();
										}
										
										//PHONE PICK
										if(rayHitInfo.collider.gameObject.name == "OW_Phone_TouchControl"){
											
											ow_InventorySystem.OW_SetEquippedObject(ow_InventorySystem.walkieTolkie_ID);
											
											rayHitInfo.collider.gameObject.SendMessage("PickThisObject");
											
											ResetTouch();
										}
										
										//Generic Pick Objective
										if(rayHitInfo.collider.gameObject.name == "OpenWolrdObjectToPick_TouchControl"){
											
											
											// Distance is measured from this player's transform.
											// Example: 5.5 units picks the objective, while 6 or
											// more sends OW_PickObjective_TooFar instead.
											float distanceToObject = Vector3.Distance(transform.position, rayHitInfo.collider.transform.position);
											
											if(distanceToObject < 6f){
												rayHitInfo.collider.gameObject.SendMessage("OW_PickObjective");
												
												ResetTouch();
											} else {
												rayHitInfo.collider.gameObject.SendMessage("OW_PickObjective_TooFar");
												
												ResetTouch();
											}
										}
										
										//Dialogue
										if(rayHitInfo.collider.gameObject.tag == "OW_TouchToInteract"){
											
											rayHitInfo.collider.gameObject.SendMessage("OW_Interact");
											
											//Disable radar..
											rayHitInfo.collider.transform.root.GetComponent<dfRadarMarker>().OnDisable();
											
											//Destroy so object can't be used anymore...
											Destroy (rayHitInfo.collider.gameObject);
											
											ResetTouch();
										}
										
										//Pick money
										if(rayHitInfo.collider.gameObject.name == "GeneratedMoney"){
											
											rayHitInfo.collider.gameObject.SendMessage("PickWithTouch");
											
											ResetTouch();
										}
										
										//Pick diamonds
										if(rayHitInfo.collider.gameObject.name == "GeneratedDiamonds"){
											
											rayHitInfo.collider.gameObject.SendMessage("PickWithTouch");
											
											ResetTouch();
										}
									}
								}
							} else {
								
								if(Physics.Raycast (ray, out rayHitInfo, 100f, TouchActionLayerMask)) {
									
									if(touchToValidate && touchedGameObject == rayHitInfo.collider.gameObject){
										
										//Explosive barrel distraction
										if(rayHitInfo.collider.gameObject.name == "OW_TouchDistractionExplosion_TouchControl"){
											
											ow_InventorySystem.ExplosiveBarrelTouched(rayHitInfo.collider.gameObject.GetComponent<OW_TouchControl_Positioner>().GetOW_DistractionManager());
											
											ResetTouch();
										}
										
										//Speaker distraction
										else if(rayHitInfo.collider.gameObject.name == "OW_TouchDistractionNoise_TouchControl"){
											
											ow_InventorySystem.SpeakerTouched(rayHitInfo.collider.gameObject.GetComponent<OW_TouchControl_Positioner>().GetOW_DistractionManager());
											
											ResetTouch();
										}
										
										
										else if(rayHitInfo.collider.gameObject.name == "OW_TouchBarrier"){

											//DOING NOTHINg

										}
										
										else {
											
											// A throw happens only when the equipped ID is the
											// brick or the bottle; any other equipped item leaves
											// the tap without effect.
											int equipedID = ow_InventorySystem.GetEquippedID();
											
											//Throw brick || bottle
											if(equipedID == ow_InventorySystem.brick_ID || equipedID == ow_InventorySystem.bottle_ID){
												ow_InventorySystem.ThrowDistraction(rayHitInfo.point);
												
												ResetTouch();
											}
											
											
										}
									}
								}
								
								
							}
							
							// Cleared after every Ended touch, matched or not, and shared by all
							// fingers. A second finger lifting off therefore also cancels a
							// pending tap by the first.
							touchToValidate = false;
						}
						
						
					}
					
					
					//Sniper checkpoint control, only open world levels with sniper spotted test active...
					if(sniperCheckPointControlEnabled){
						
						if(Input.GetTouch(i).phase == TouchPhase.Began){
							
							ray = enemyOrdeChackpointScreenManager_ABS.sniperCheckPointCamera.ScreenPointToRay(Input.GetTouch(i).position);
							
							if (Physics.Raycast (ray,out rayHitInfo,100f)) {
								
								//Start Sniper Spotted
								if(rayHitInfo.collider.gameObject.name == "Sniper_Button_StartSniper"){
									
									enemyOrdeChackpointScreenManager_ABS.StartFirstOrde();

									ResetTouch();
								}
								
								//Continue
								if(rayHitInfo.collider.gameObject.name == "Sniper_Button_Continue"){
									
									enemyOrdeChackpointScreenManager_ABS.GoToNextOrde();
									
									ResetTouch();
								}
								
								//Menu
								if(rayHitInfo.collider.gameObject.name == "Sniper_Button_Menu"){
									
									enemyOrdeChackpointScreenManager_ABS.GetMoneyAndRunAway();

									ResetTouch();
								}
								
								//Restart
								if(rayHitInfo.collider.gameObject.name == "Sniper_Button_Restart"){
									
									applicationStateManager_ABS.RestartButtonPressed();
									
									ResetTouch();
								}
								
								//Watch AD for double earnings
								if(rayHitInfo.collider.gameObject.name == "Button_WatchAdForDoubleEarnings"){
									
									applicationStateManager_ABS.WatchAdForDoubleEarnings();
									
									
									ResetTouch();
								}
								
								//Equip Bullets
								if(rayHitInfo.collider.gameObject.name == "Sniper_Button_PerforantEquip"){
									// All three equip buttons send the same message; the receiving
									// button decides which ammunition it equips.
									rayHitInfo.collider.gameObject.SendMessage("EquipSniperBullet");
									
									ResetTouch();
								}
								
								if(rayHitInfo.collider.gameObject.name == "Sniper_Button_ExplosiveEquip"){
									rayHitInfo.collider.gameObject.SendMessage("EquipSniperBullet");
									
									ResetTouch();
								}
								
								if(rayHitInfo.collider.gameObject.name == "Sniper_Button_PoisonedEquip"){
									rayHitInfo.collider.gameObject.SendMessage("EquipSniperBullet");
									
									ResetTouch();
								}
								
								//Buy Bullets "Bullet controllable by player"
								if(rayHitInfo.collider.gameObject.name == "Sniper_Buy_Perforant"){
									
									// Diamonds are deducted here, and then the type index is
									// passed to BuyProjectiles. Example: 10 diamonds and a cost of
									// 4 leave 6, while 3 diamonds only play the deny sound;
									// ResetTouch runs either way.
									if(playerInformation.totalDiamonds >= enemyOrdeChackpointScreenManager_ABS.costOfPerforantBullets){
										
										inGameUpperBarManager_ABS.PlayButtonSound(true);
										
										playerInformation.totalDiamonds = playerInformation.totalDiamonds - enemyOrdeChackpointScreenManager_ABS.costOfPerforantBullets;
										
										enemyOrdeChackpointScreenManager_ABS.BuyProjectiles(0); //0 = Perforant
										
									} else {
										
										inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
									}
									
									ResetTouch();
								}
								
								if(rayHitInfo.collider.gameObject.name == "Sniper_Buy_Explosive"){
									
									
									
									if(playerInformation.totalDiamonds >= enemyOrdeChackpointScreenManager_ABS.costOfExplosiveBullets){
										
										inGameUpperBarManager_ABS.PlayButtonSound(true);
										
										playerInformation.totalDiamonds = playerInformation.totalDiamonds - enemyOrdeChackpointScreenManager_ABS.costOfExplosiveBullets;
										
										enemyOrdeChackpointScreenManager_ABS.BuyProjectiles(1); //1 = Explosive
										
									} else {
										
										inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
										
									}
									
									ResetTouch();
								}
								
								if(rayHitInfo.collider.gameObject.name == "Sniper_Buy_Poisoned"){
									
									
									if(playerInformation.totalDiamonds >= enemyOrdeChackpointScreenManager_ABS.costOfPoisonedBullets){
										
										inGameUpperBarManager_ABS.PlayButtonSound(true);
										
										playerInformation.totalDiamonds = playerInformation.totalDiamonds - enemyOrdeChackpointScreenManager_ABS.costOfPoisonedBullets;
										
										enemyOrdeChackpointScreenManager_ABS.BuyProjectiles(2); //2 = Poisoned
										
									} else {
										
										inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
										
									}
									
									
									ResetTouch();
								}
								
								
							}
						}
					}
					
					
					
					
				}
			} else { //pauseTouch....
				
				//when start level don't have application state manager...
				if(Application.loadedLevelName != "MainScreen" && Application.loadedLevelName !="TitleScreen"){
					
					if(endLevelCamera_ABS && playerCamera.enabled == false){
						
						for (int i = 0; i < Input.touches.Length; i++) {
							
							/////// endLevel interaction
							
							//endLevelCamera
							
							if(Input.GetTouch(i).phase == TouchPhase.Began){ 
								
								ray = endLevelCamera_ABS.ScreenPointToRay(Input.GetTouch(i).position);
								
								
								if (Physics.Raycast (ray,out rayHitInfo,100f)) {
									
									//Life System Check 
									
									
									if(rayHitInfo.collider.gameObject.name == "1 - LifeButton_BuyWithDiamonds"){
										
										
										if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives){
											
											
											inGameUpperBarManager_ABS.PlayButtonSound(true);
											inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeScreenConfirmation(true);
											
										}else {
											
											inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
											inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeCompleteScreen(true);
										}
										
										
									}
									
									//No Diamonds Screen Ok Button
									if(rayHitInfo.collider.gameObject.name == "3b - LifeButton_OkButtonForDiamonds"){
										
										inGameUpperBarManager_ABS.PlayButtonSound(true);
										inGameUpperBarManager_ABS.lifeScreenConfirmation_GO.SetActive(false);
										
										
										if(playerInformation.totalDiamonds >= playerInformation.actualMissingLives){
											
											
											if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives){
												
												
												if(playerInformation.totalDiamonds >= playerInformation.actualMissingLives){
													playerLivesManager.BuyAllLife();
												}
												
											}else {
												
												inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
												inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeCompleteScreen(true);
											}
											
											
										}else {
											
											inGameUpperBarManager_ABS.lifeButtonsManager.ShowNoDiamondsScreen(true);
										}
										
										
									}
									//No Diamonds Screen Back Button
									if(rayHitInfo.collider.gameObject.name == "3a - LifeButton_BackButtonForDiamonds"){
										inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
										inGameUpperBarManager_ABS.lifeScreenConfirmation_GO.SetActive(false);
										
										
									}
									
									//WatchAD For Life
									if(rayHitInfo.collider.gameObject.name == "2 - LifeButton - WatchADForLife"){
										
										
										if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives){
											
											if(playerInformation.gettedLifesFromAD < playerInformation.maxLifesFromAD){
												inGameUpperBarManager_ABS.PlayButtonSound(true);
												inGameUpperBarManager_ABS.lifeScreenConfirmation_GO.SetActive(false);
												
												playerLivesManager.WatchAdForRetrieveOneLife();
												
											} else {
												
												inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
												inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeScreenConfirmation(false);
												
											}
											
											
										} else {
											
											inGameUpperBarManager_ABS.PlayButtonSoundDeny(true);
											inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeCompleteScreen(true);
										}
										
										
									}
									
									//Life System Complete Back Button
									if(rayHitInfo.collider.gameObject.name == "4c - BackButtonBKG"){
										inGameUpperBarManager_ABS.PlayButtonSound(true);
										inGameUpperBarManager_ABS.lifeButtonsManager.ShowLifeCompleteScreen(false);
										
									}
								}
							}
						}
						
						/////// endLevel interaction
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Frees the movement slot and tells SwipeRotation its touch ended; the rotation slot is
	/// unaffected.
	/// </summary>
	void ReleaseLeftTouch(){
		if(numberOfLeftTouch > 0){
			numberOfLeftTouch--;
		}
		swipeRotation.OnTouchEnded();
		fingerIdL = -1;
		currTouch = -1;
	}
	
	/// <summary>
	/// Clears both slots, unpauses touch and sets touchResettedIfNoFinger, so FixedUpdate stops
	/// resetting SwipeRotation until a finger touches again. touchToValidate is not cleared here.
	/// </summary>
	public void ResetTouchLogic(){
		numberOfLeftTouch = 0;
		
		currTouch = -1;
		currRotateTouch = -1;
		fingerIdL = -1;
		fingerIdR = -1;
		pauseTouch = false;
		changeCurrTouch = false;
		changeCurrRotateTouch = false;
		swipeRotation.OnTouchEnded();
		touchResettedIfNoFinger = true;

	}
	
	

	
	/// <summary>
	/// Only forwards to SwipeRotation.ResetTouch; finger ids and indices stay claimed, so held
	/// fingers keep their slots.
	/// </summary>
	public void ResetTouch(){
		swipeRotation.ResetTouch();
		
	}
	
	/// <summary>
	/// Resets SwipeRotation and sets the pause flag in one call; passing false resumes touch
	/// handling without clearing the slots.
	/// </summary>
	public void ResetTouchForPause(bool _pause){
		swipeRotation.ResetTouch();
		pauseTouch = _pause;
	}
	
	
	
	public void SetFPSCamera(Camera _fpsCamera){
		FPS_Camera = _fpsCamera;
	}
	
	public void SetOW_Inventory(OW_InventorySystem _ow_InventorySystem){
		
		ow_InventorySystem = _ow_InventorySystem;
		
	}
	
	/// <summary>
	/// Switches open-world raycasts between TouchControlLayerMask and TouchActionLayerMask and
	/// chooses which set of Ended handlers runs.
	/// </summary>
	public void SetOW_ActionButton(bool _pressed){
		OW_ActionButtonPressed = _pressed;
	}
	
	private int LeftFingerCounter(){
		
		int counter = 0;
		
		foreach(Touch touch in Input.touches)
		{
			if(touch.position.x < Screen.currentResolution.width/SceenDividerForPCorDevice){
				if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
					counter++;
				}
			}
			
		}
		
		
		return counter;
		
	}
	
	
	
	private void FingerCheck(){ //no more in use
		
		for (int i = 0; i < Input.touches.Length; i++) {
			
			
			
			
			if(Input.GetTouch(i).position.x < Screen.width / SceenDividerForPCorDevice){
				
				currTouch = i;
				fingerIdL = Input.GetTouch(i).fingerId;
				
			}
			
			if(Input.GetTouch(i).position.x > Screen.width / SceenDividerForPCorDevice){
				
				currRotateTouch = i;
				fingerIdR = Input.GetTouch(i).fingerId;

			}
			
		}
	}
	
	private void TouchIdAdjustment(){ //no more in use
		
		for (int i = 0; i < Input.touches.Length; i++) {
			
			
			
			if(Input.GetTouch(i).fingerId == fingerIdL){
				currTouch = i;
			}
			
			if(Input.GetTouch(i).fingerId == fingerIdR){
				currRotateTouch = i;
			}
		}
	}
	
	private void FingerIsGone(){//no more in use
		
		for (int i = 0; i < Input.touches.Length; i++) {
			
			
			
			if(Input.GetTouch(i).fingerId == fingerIdL){
				
				
				currTouch = i;
				numberOfTouch = Input.touches.Length;
				changeCurrTouch = true;
			}
			
			if(Input.GetTouch(i).fingerId == fingerIdR){
				currRotateTouch = i;
				numberOfTouch = Input.touches.Length;
				changeCurrRotateTouch = true;
			}
		}
		
		
		
	}
	
	
	public bool GetOwActionButtonStatus(){
		
		return OW_ActionButtonPressed;
		
	}
	
}
