using UnityEngine;
using System.Collections;

public class BezierPath_CinematicCameraManager : MonoBehaviour
{
	
	private LevelLogicManager levelLogicManager;
	
	private Transform[] cinematicCamera_TargetPositionList = new Transform[0];
	private Transform cinematicCamera_TargetLookAt;
	
	private GameObject player;
	private TouchLogic touchLogic ;
	private SwipeRotation swipeRotation ;
	
	private Camera cinematicCamera;
	private Camera playerCamera;
	
	public float rotationDamping =  1.0f;      //how quickly the camera follows the rotation of the target point
	public float positionLerpSpeed = 1.0f;      //how quickly the camera follows the position of the target point
	
	public float
		cinematicWaitTimeBeforeTurnOff = 3.0f;    //Wait before ending the cinematic and returning control/normal game

	private Transform _transform;  //Our Transform
	
	private bool cinematicCameraEnabled;
	
	private BezierPath bezierPath;
	
	/// <summary>
	/// Reset to the start of the curve each time a new path cinematic begins.
	/// </summary>
	private float t;
	
	void Start ()
	{
		
		//Our Transform
		_transform = transform;
		
		//CINEMATIC STUFF
		
		cinematicCamera = GameObject.Find ("CinematicCamera").GetComponent<Camera> ();                //Get our cinematic camera
		cinematicCamera.enabled = false;                                                                      //Disable, we want to enable this only when we create a cinematic

		playerCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();           //Get players camera
		
		player = GameObject.FindGameObjectWithTag ("Player");
		touchLogic = player.GetComponent<TouchLogic> ();                                                   //Get players movement scripts
		swipeRotation = player.GetComponent<SwipeRotation> ();
		
	}

	
	public void StartNewCinematic (Transform _cinematicStartPoint, Transform[] _cinematicWaypoints, Transform _cinematicLookAt)
	{		

		StopAllCoroutines ();

		// Must run before the camera moves so input during the cutscene cannot drive the player.
		player.SendMessage ("DisableMovementMotor");                                                            //Disable player movement
		touchLogic.ResetTouch ();                                                                                               //Reset player movement
		swipeRotation.disableJoystickMovement = true; swipeRotation.disableSwipeRotation = true;                //Disable player rotation

		//Disable all GUI elements if we have a cinematic
		SendMessage ("DisableAllGUIForCinematic");
		
		//HANDLE BETTER CINEMATICS
		if (_cinematicWaypoints.Length > 3) {

			//We have SOME waypoints!
			if (_cinematicStartPoint == null) {
				
				//ohh! We have NO starting point, just continue from where you are!
				cinematicCamera.transform.position = playerCamera.transform.position;
				cinematicCamera.transform.rotation = playerCamera.transform.rotation;
				
			} else {
				
				//We have got our starting point, use it for our camera :)
				cinematicCamera.transform.position = _cinematicStartPoint.transform.position;
				cinematicCamera.transform.rotation = _cinematicStartPoint.transform.rotation;
				
			}
			
			cinematicCamera_TargetLookAt = _cinematicLookAt;
			cinematicCamera_TargetPositionList = _cinematicWaypoints;
			// The path reads the first four waypoints, so fewer than four take the still shot
			// below.
			bezierPath = new BezierPath (cinematicCamera_TargetPositionList [0].position, cinematicCamera_TargetPositionList [1].position, cinematicCamera_TargetPositionList [2].position, cinematicCamera_TargetPositionList [3].position);
			t = 0;
			EnableCinematicCamera ();
				
		} else {
			
			//We apparently don't have enough waypoints for a path :0
			cinematicCameraEnabled = false;
			cinematicCamera.enabled = true;
			StartCoroutine (LerpToPosition ());
			cinematicCamera.transform.position = _cinematicStartPoint != null ? _cinematicStartPoint.position : playerCamera.transform.position;
			cinematicCamera.transform.LookAt (_cinematicLookAt);	
			
		}

	}


	public void StopCinematicNow ()
	{
			
		cinematicCameraEnabled = false;                                                                          //Disable script
		cinematicCamera.enabled = false;                                                                               //Disable camera
		
		SendMessage ("ReturnToNormalGameAfterCinematic");                                                                  //Show all the GUI elements again
		player.SendMessage ("EnableMovementMotor");                                                             //Enable movement
		touchLogic.ResetTouch ();                                                                                               //Reset touch movement
		swipeRotation.disableJoystickMovement = false; swipeRotation.disableSwipeRotation = false;              //Enable swipe/joystick rotation
	
	}

	//Enables the cinematic camera
	void EnableCinematicCamera ()
	{

		cinematicCameraEnabled = true;
		cinematicCamera.enabled = true;

		// Both coroutines poll the same flag, so clearing it stops position and rotation together.
		StartCoroutine (LerpToPosition ());
		StartCoroutine (CinematicCameraLookAt ());
		
	}
	
	
	//This rotates the cinematic camera to look at target
	IEnumerator CinematicCameraLookAt ()
	{
		
		yield return null;
		
		while (cinematicCameraEnabled) {
			
			yield return null;
			
			// LookRotation gets a zero vector if the camera sits on the focus point.
			Quaternion rotation = Quaternion.LookRotation (cinematicCamera_TargetLookAt.position - cinematicCamera.transform.position);	
            // Slerp factor is deltaTime times rotationDamping, so the turn eases toward the focus
            // point and never snaps; values above about 1/deltaTime overshoot to an instant snap.
            cinematicCamera.transform.rotation = Quaternion.Slerp (cinematicCamera.transform.rotation, rotation, Time.deltaTime * rotationDamping);
		   
		}		
	}


	IEnumerator LerpToPosition ()
	{
		yield return null;
		// The loop ends only when cinematicCameraEnabled goes false, and StopCinematicNow clears
		// it first; a still shot without a path starts with it already false and skips the loop.
		while (cinematicCameraEnabled) {

			yield return null;
			Vector3 vec = bezierPath.GetPointAtTime (t);
			cinematicCamera.transform.position = vec;

			// Advances a fixed step per frame rather than per second, so one pass takes 1000
			// frames: about 16.7 s at 60 fps, 33 s at 30 fps. Past 1 it wraps to 0, so the camera
			// loops the curve.
			t += 0.001f;
			if(t>1)
				t=0;

		}

		yield return new WaitForSeconds (cinematicWaitTimeBeforeTurnOff);
		
		//Turn off cutscene camera and enable movement again
	    StopCinematicNow ();

	}		

}
