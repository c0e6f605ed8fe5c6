/*
 * Runs scripted shots on a separate cinematic camera. Callers pass a start point, waypoints and a
 * look-at target. More than one waypoint gives a path shot; otherwise the shot is fixed at the
 * start point. EnableCinematicCamera swaps cameras and starts two coroutines: one eases the view
 * toward the target while cinematicCameraEnabled is true, and the other walks the waypoints,
 * waits, then calls StopCinematicNow. Control goes back only while the player's health is above
 * zero. Start must run before any start call.
 */
using UnityEngine;
using System.Collections;

public class CinematicCameraManager : MonoBehaviour {

	private LevelLogicManager levelLogicManager;

	private GameObject player;
	private TouchLogic touchLogic;
	private SwipeRotation swipeRotation;
	private DonePlayerHealth donePlayerHealth;

	private Camera cinematicCamera;
	private Camera playerCamera;

	public float rotationDamping = 1.0f;
	private Transform cinematicCamera_TargetLookAt;
	private Transform[] cinematicCamera_TargetPositionList = new Transform[]{};

	private bool noPathCamera = false;

	private Transform _transform;

	private bool cinematicCameraEnabled = false;

	public float positionLerpSpeed = 1f;

	public float cinematicWaitTimeBeforeTurnOff = 3f;

	private Rect skipButtonRectangle;
	private float skipButtonRectangleWidth = 20;
	private float skipButtonRectangleHeight = 16;
	private float skipButtonRectangleX;
	private float skipButtonRectangleY; 
	private float originalWidth = 960f;
	private float originalHeight = 640f;
	private float percent = 100f;
	public GUISkin guiSkin;
	private float scaledWidth;
	private float scaledHeight;
	private Vector3 scale;

	private EndLevelController endLevelController;
	private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;

	private PostProcessingOtherCameraManager postProcessingOtherCameraManager;

	void Awake () {

		globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();

		Vector2 _temporaryRectValues = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
		scaledWidth = _temporaryRectValues.x;
		scaledHeight = _temporaryRectValues.y;

		// skipButtonRectangleX and Y are not assigned in this class, so they are 0 and the button
		// sits at the top-left. Sizes are percentages of the scaled size, so a scaled width of 960
		// gives 20/100*960 = 192.
		skipButtonRectangle = new Rect(skipButtonRectangleX/percent*scaledWidth, skipButtonRectangleY/percent*scaledHeight, skipButtonRectangleWidth/percent*scaledWidth, skipButtonRectangleHeight/percent*scaledHeight);

	}

	void Start () {

		_transform = this.transform;

		cinematicCamera = GameObject.Find("CinematicCamera").GetComponent<Camera>();
		cinematicCamera.enabled = false;		

		playerCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera>();
		player = GameObject.FindGameObjectWithTag("Player");

		touchLogic = player.GetComponent<TouchLogic>();
		swipeRotation = player.GetComponent<SwipeRotation>();
		donePlayerHealth = player.GetComponent<DonePlayerHealth>();

		endLevelController = this.GetComponent<EndLevelController>();

		levelLogicManager = this.GetComponent<LevelLogicManager>();

		postProcessingOtherCameraManager = cinematicCamera.GetComponent<PostProcessingOtherCameraManager>();

	}

	public void StartNewCinematic (Transform _cinematicStartPoint, Transform[] _cinematicWaypoints, Transform _cinematicLookAt) {

		// Freezes player movement and touch input. The GUI message uses SendMessage's default
		// options, so this object needs a DisableAllGUIForCinematic receiver.
		player.SendMessage("DisableMovementMotor");

		touchLogic.ResetTouch();
		swipeRotation.TouchToMoveDisabled(true);

		this.SendMessage("DisableAllGUIForCinematic");

		for(int index = 0 ; index < endLevelController.enemiesAI.Count ; index ++){
			endLevelController.enemiesAI[index].StopEnemyFromMoving(true);
		}

		// A single waypoint counts as no path: with Length 1 the waypoint is ignored and a fixed
		// shot is used.
		if(_cinematicWaypoints.Length > 1){

			//PATH CAMERA WORKING

			if(_cinematicStartPoint == null){
				cinematicCamera.transform.position = playerCamera.transform.position;
				cinematicCamera.transform.rotation = playerCamera.transform.rotation;
			}else{
				cinematicCamera.transform.position = _cinematicStartPoint.transform.position;
				cinematicCamera.transform.rotation = _cinematicStartPoint.transform.rotation;
			}


			noPathCamera = false;

			cinematicCamera_TargetLookAt = _cinematicLookAt;
			cinematicCamera_TargetPositionList = _cinematicWaypoints;

			EnableCinematicCamera();

		}else{

			//NO TARGET CAMERA WORKING

			noPathCamera = true;

			cinematicCamera_TargetLookAt = _cinematicLookAt;

			// This branch uses _cinematicStartPoint without a null check, so it must be set.
			cinematicCamera.transform.position = _cinematicStartPoint.transform.position;
			cinematicCamera.transform.LookAt(_cinematicLookAt);

			EnableCinematicCamera();

		}

	}

	public void StartPlayerDeadCinematic (Transform _cinematicStartPoint, Transform[] _cinematicWaypoints, Transform _cinematicLookAt) {

		// Switches any running cinematic off before setting up the new shot. Unlike
		// StartNewCinematic, it leaves the GUI and the enemies alone.
		cinematicCameraEnabled = false;
		cinematicCamera.enabled = false;
		playerCamera.enabled = true;

		postProcessingOtherCameraManager.CameraIsWorking(false);

		player.SendMessage("DisableMovementMotor");

		touchLogic.ResetTouch();
		swipeRotation.TouchToMoveDisabled(true);

		if(_cinematicWaypoints.Length > 1){

			//PATH CAMERA WORKING

			if(_cinematicStartPoint == null){
				cinematicCamera.transform.position = playerCamera.transform.position;
				cinematicCamera.transform.rotation = playerCamera.transform.rotation;
			}else{
				cinematicCamera.transform.position = _cinematicStartPoint.transform.position;
				cinematicCamera.transform.rotation = _cinematicStartPoint.transform.rotation;
			}


			noPathCamera = false;

			cinematicCamera_TargetLookAt = _cinematicLookAt;
			cinematicCamera_TargetPositionList = _cinematicWaypoints;

			EnableCinematicCamera();

		}else{

			//NO TARGET CAMERA WORKING

			noPathCamera = true;

			cinematicCamera_TargetLookAt = _cinematicLookAt;

			cinematicCamera.transform.position = _cinematicStartPoint.transform.position;
			cinematicCamera.transform.LookAt(_cinematicLookAt);

			EnableCinematicCamera();

		}

	}

	public void StopCinematicNow () {

		if(cinematicCameraEnabled){

			// Enemies are released even when the player is dead, but the camera and controls come
			// back only while health is above zero. After a player-dead cinematic ends, the
			// cinematic camera therefore stays on.
			for(int index = 0 ; index < endLevelController.enemiesAI.Count ; index ++){
				endLevelController.enemiesAI[index].StopEnemyFromMoving(false);
			}

			if(donePlayerHealth.health > 0f){

				cinematicCameraEnabled = false;

				cinematicCamera.enabled = false;
				playerCamera.enabled = true;

				postProcessingOtherCameraManager.CameraIsWorking(false);

				if(levelLogicManager.GetGameLogicMode() == LevelLogicManager.GameLogicMode.ShootingEnemies){
					this.SendMessage("ManageGuiForShootingEnemies", true, SendMessageOptions.DontRequireReceiver);
				}else{
					this.SendMessage("ReturnToNormalGameAfterCinematic");
				}

				player.SendMessage("EnableMovementMotor");

				touchLogic.ResetTouch();
				swipeRotation.TouchToMoveDisabled(false);

			}

		}

	}

	public void StopCinematicNowForReanimate () {

		// Hands control back like StopCinematicNow, but releases no enemies and sends no GUI
		// messages.
		if(cinematicCameraEnabled && donePlayerHealth.health > 0f){

			cinematicCameraEnabled = false;

			cinematicCamera.enabled = false;
			playerCamera.enabled = true;

			postProcessingOtherCameraManager.CameraIsWorking(false);

			player.SendMessage("EnableMovementMotor");

			touchLogic.ResetTouch();
			swipeRotation.TouchToMoveDisabled(false);
		}

	}


	private void EnableCinematicCamera () {
	
		cinematicCameraEnabled = true;

		playerCamera.enabled = false;
		cinematicCamera.enabled = true;

		postProcessingOtherCameraManager.CameraIsWorking(true);

		// Stopping this component's earlier loops keeps an old shot from moving the camera or
		// later calling StopCinematicNow on the new one.
		StopAllCoroutines();
		StartCoroutine(CinematicCameraLookAt());
		StartCoroutine(LerpToPosition(positionLerpSpeed));

	}

	private IEnumerator CinematicCameraLookAt () {

		yield return null;

		// Clearing cinematicCameraEnabled ends this loop on its next pass. Because of the two
		// yields, the first turn comes two frames after the start.
		while(cinematicCameraEnabled){

			yield return null;

			Quaternion rotation = Quaternion.LookRotation(cinematicCamera_TargetLookAt.position - cinematicCamera.transform.position);
			cinematicCamera.transform.rotation = Quaternion.Slerp(cinematicCamera.transform.rotation, rotation, Time.deltaTime * rotationDamping);

		}

	}

	private IEnumerator CinematicCameraLookAtTarget () {
	
		yield return null;

		while(cinematicCameraEnabled){
		
			yield return null;

			cinematicCamera.transform.LookAt(cinematicCamera_TargetLookAt);

		}
	
	}

	private IEnumerator LerpToPosition (float _lerpSpeed) {
	
		yield return null;

		int indexPath = 0;

		// A fixed shot skips this loop and only holds for cinematicWaitTimeBeforeTurnOff. The loop
		// does not check cinematicCameraEnabled, so after a skip it keeps moving the hidden
		// camera, and its final StopCinematicNow does nothing.
		while(!noPathCamera && indexPath < cinematicCamera_TargetPositionList.Length){

			yield return null;

			Vector3 _newPosition = cinematicCamera_TargetPositionList[indexPath].position;

			float t = 0.0f; 

			// Each leg starts from the camera's current position, so the first leg runs from the
			// start point to waypoint 0. At timeScale 1 a leg takes about _lerpSpeed seconds, and
			// Vector3.Lerp clamps t above 1 onto the waypoint.
			Vector3 startingPos = cinematicCamera.transform.position; 
			while(t < 1.0f){ 
				yield return null;

				t += Time.deltaTime * (Time.timeScale/_lerpSpeed); 
				
				cinematicCamera.transform.position = Vector3.Lerp(startingPos, _newPosition, t); 
				
			} 

			indexPath ++;

		}

		yield return new WaitForSeconds(cinematicWaitTimeBeforeTurnOff);

		this.StopCinematicNow();

	}

	void OnGUI () {

		GUI.skin = guiSkin;

		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;

		Matrix4x4 svMat = GUI.matrix; // save current matrix
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		// The skip button shows only while a cinematic runs and the player is alive.
		if(cinematicCameraEnabled && donePlayerHealth.health > 0f){
			if(GUI.Button(skipButtonRectangle, "", "SkipButton")){
				this.StopCinematicNow();
			}
		}

	}

}
