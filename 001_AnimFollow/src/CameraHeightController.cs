/*
 * Lowers the camera toward the player while the animator's "LocomotionModeSelector" is 1, and
 * otherwise raises it back to the local height this object had at Start. Both moves pause while
 * aiming, or after SetHeightControllerIsWorking(false).
 */
using UnityEngine;

public class CameraHeightController : MonoBehaviour {

	public Animator anim;
	private float idleMode;
	private int locomotionMode;
	public Transform cameraTransform;
	public Transform playerTransform;
	public SwipeRotation swipeRotationReference;

	public float cameraMovementspeed = 0.05f;
	public float cameraLowerPositionY = -0.3f;
	public float cameraHigherPositionY = -0.9f;
	public float cameraOffset;

	public float heightDifference;

	private Vector3 defaultCameraPosition;

	private WeaponGameObjectReference weaponGameObjectReference;

	void Start () {

		defaultCameraPosition = this.transform.localPosition;

		weaponGameObjectReference = GameObject.Find("GO_Weapons").GetComponent<WeaponGameObjectReference>();

	}

	bool heightControllerIsWorking = true;

	public void SetHeightControllerIsWorking (bool _isWorking) {

		heightControllerIsWorking = _isWorking;

	}

	void LateUpdate () {

		if(heightControllerIsWorking && !weaponGameObjectReference.aimModeEnabled){
		
			locomotionMode = anim.GetInteger("LocomotionModeSelector");
	
			heightDifference = playerTransform.position.y - cameraTransform.localPosition.y;

			switch (locomotionMode){

			case 1:
		
				// With the player at y 0 and the camera at y 0.5 the difference is -0.5, below
				// -0.3. The camera then drops 0.05 per frame until it is no more than 0.3 above
				// the player. Steps are per frame and are not scaled by time.
				if(playerTransform.position.y - cameraTransform.position.y < cameraLowerPositionY){
					cameraTransform.position -= new Vector3 (0, cameraMovementspeed, 0);
					cameraOffset += cameraMovementspeed;
				}

				break;

			default:

				if(cameraTransform.localPosition.y < defaultCameraPosition.y ){
					cameraTransform.localPosition += new Vector3 (0, cameraMovementspeed, 0);
				}

				break;

			}

		}

	}

}
