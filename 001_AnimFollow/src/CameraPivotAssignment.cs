/*
 * Keeps this pivot on the position of a followed object, by default the Player-tagged one. Start
 * gives the player's SwipeRotation this transform as playerCamera and sends the player
 * "SetMainCameraForMovement". Update then copies the target's world position each frame, but not
 * its rotation. SetTragetToFollow and ResetTragetToFollow swap the target.
 */
using UnityEngine;

public class CameraPivotAssignment : MonoBehaviour {

	public bool FollowEnable = false;

	public GameObject target;
	private GameObject playerTarget;

	private Transform _transform;
	private Transform targetTransform;

	public float cameraOffset;
	public float defaultCameraOffset;
	public float fallingCameraOffset;
	public float hitGroundCameraOffset;
	public float cameraOffsetSpeed;

	private bool wasNotGrounded;
	private bool fixingOffset;
	private float cameraOffsetTimer;

	public Animator playerAnim;

	void Start () {

		_transform = this.transform;

		GameObject.FindGameObjectWithTag("Player").GetComponent<SwipeRotation>().playerCamera = this.transform;

		playerTarget = GameObject.FindGameObjectWithTag("Player");
		playerTarget.SendMessage("SetMainCameraForMovement");
		target = playerTarget;

		targetTransform = target.transform;

	}

	void Update(){

		_transform.position = targetTransform.position;

	}

	public void SetTragetToFollow (GameObject _target) {

		target = _target;
		targetTransform = target.transform;

	}

	public void ResetTragetToFollow () {

		target = playerTarget;
		targetTransform = target.transform;

	}

}
