/*
 * Holds one shot's start point, look-at target and waypoints, and hands them to the
 * CinematicCameraManager on the GameController-tagged object. cinematicStarted latches after the
 * first start, whether from the trigger or from a script call, and only ResetCinematicTrigger
 * clears it. SetIfWorkingOnTrigger gates only OnTriggerEnter; the script entry points ignore it.
 */
using UnityEngine;

public class CinematicShow : MonoBehaviour {

	public Transform startPoint;

	public Transform targetLookAt;

	public Transform[] waypointsList = new Transform[]{};

	private bool cinematicStarted = false;

	private CinematicCameraManager cinematicCameraManager;

	private bool ontriggerWorking = true;

	void Start () {

		cinematicCameraManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<CinematicCameraManager>();

	}

	void Initialze () {

		cinematicCameraManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<CinematicCameraManager>();

	}

	void OnTriggerEnter (Collider other) {

		if(ontriggerWorking){

			if(other.CompareTag("Player") && !cinematicStarted){

				cinematicStarted = true;

				//CAMERA 
				if(targetLookAt){

					cinematicCameraManager.StartNewCinematic(startPoint, waypointsList,targetLookAt);

				}

			}

		}

	}

	public void SetIfWorkingOnTrigger (bool _ontriggerWorking) {

		ontriggerWorking = _ontriggerWorking;

	}

	public void StartCinematicFromShootingEnemyActivationTrigger () {

		if(!cinematicStarted){

			// The latch is set before the targetLookAt check, so a shot without a look-at target
			// uses up its one start and shows nothing.
			cinematicStarted = true;

			//CAMERA 
			if(targetLookAt){

				// Covers a call that arrives before Start has cached the manager.
				if(!cinematicCameraManager){
					Initialze();
				}

				cinematicCameraManager.StartNewCinematic(startPoint, waypointsList,targetLookAt);

			}

		}

	}

	public void StartCinematic () {

		if(!cinematicStarted){

			cinematicStarted = true;

			//CAMERA 
			if(targetLookAt){

				if(!cinematicCameraManager){
					Initialze();
				}

				cinematicCameraManager.StartNewCinematic(startPoint, waypointsList, targetLookAt);

			}


		}

	}

	public void StartPlayerDeadCinematic () {

		if(!cinematicStarted){

			cinematicStarted = true;

			//CAMERA 
			if(targetLookAt){

				if(!cinematicCameraManager){
					Initialze();
				}

				cinematicCameraManager.StartPlayerDeadCinematic(startPoint, waypointsList, targetLookAt);

			}

		}

	}

	public void ResetCinematicTrigger () {

		cinematicStarted = false;

	}

}
