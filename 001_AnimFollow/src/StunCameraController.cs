/*
 * Drives a second camera: EnableCameraOnTarget places it at a given position, turns it smoothly
 * toward a target while narrowing its field of view, and starts stun-mode bullet time.
 * DisableCamera moves it back to the player camera's position and widens the view to the default,
 * then switches the camera off and notifies the player's animation controller. The shared
 * followEnabled flag keeps the look-at and zoom-in loops running until that return finishes.
 */
using UnityEngine;
using System.Collections;

public class StunCameraController : MonoBehaviour 
{
	public Transform playerTarget;
	private Transform target;
	private bool followEnabled;
	private Camera thisCamera;
	private Transform _transform;
	public Transform playerCamera;

	private BulletTimeController bulletTimeController;
	private AnimationControllerAndSync animationControllerAndSync;
	private PostProcessingOtherCameraManager postProcessingOtherCameraManager;

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float rotationAngle = 200.0f;
	
	private float defaultFOV = 38.0f;
	public float fovInSpeed = 13.0f;
	public float fovOutSpeed = 50.0f;
	public float minimumFOV = 20.0f;
	public float positionLerpSpeed = 1.0f;
	private float bulletTimeRetard = 2.0f;
	private float lookAtSpeed = 10.0f;

	void Awake ()
	{
		thisCamera = GetComponent<Camera>(); 
		// Starts disabled; only EnableCameraOnTarget turns it on.
		thisCamera.enabled = false;
		
		_transform = transform;

		animationControllerAndSync = GameObject.FindGameObjectWithTag("Player").GetComponent<AnimationControllerAndSync>();

		postProcessingOtherCameraManager = thisCamera.GetComponent<PostProcessingOtherCameraManager>();
	}
	
	IEnumerator CameraUpdate () 
	{
		StartCoroutine(FocusOnEnemyFov());
		while(followEnabled)
		{
			yield return null;
			var targetRotation = Quaternion.LookRotation(target.position - _transform.position);
			// Capped at 1; at lookAtSpeed 10 and a 0.05 s frame, the rotation covers half the
			// remaining angle.
			var aroundStr = Mathf.Min(lookAtSpeed * Time.deltaTime, 1.0f);
			_transform.rotation = Quaternion.Lerp(_transform.rotation, targetRotation, aroundStr);
		}
	}

	IEnumerator FocusOnEnemyFov ()
	{
		yield return null;
		while(followEnabled && thisCamera.fieldOfView > minimumFOV)
		{
			yield return null;
			thisCamera.fieldOfView -= fovInSpeed * Time.deltaTime;
		}
	}

	IEnumerator ReturnToNormalFov ()
	{
		yield return null;
		while(thisCamera.fieldOfView < defaultFOV)
		{
			yield return null;
			thisCamera.fieldOfView += fovOutSpeed * Time.deltaTime;
		}
		
		thisCamera.fieldOfView = defaultFOV;
	}

	IEnumerator LerpToPlayerCameraPosition()
	{
		yield return null;

		float t = 0f;
		Vector3 startingPos = _transform.position;

		// Vector3.Lerp clamps t at 1, so the camera reaches the player camera at t = 1 and then
		// tracks it until t reaches 2; with timeScale 1 and positionLerpSpeed 1, that takes about
		// two seconds.
		while(t < 2.0f)
		{
			yield return null;
			t += (Time.smoothDeltaTime * (Time.timeScale/positionLerpSpeed));
			_transform.position = Vector3.Lerp(startingPos, playerCamera.position, t);
		}

		thisCamera.enabled = false;
		postProcessingOtherCameraManager.CameraIsWorking(false);
		followEnabled = false;
		animationControllerAndSync.StunCameraDisabled();
	}

	public void EnableCameraOnTarget(Transform _cameraPosition, Transform _target, float _bulletTimeRetard, AudioClip _animationClipKind)
	{
		// Looked up on first use from the object tagged GameController.
		if(!bulletTimeController)
			bulletTimeController = GameObject.FindGameObjectWithTag("GameController").GetComponent<BulletTimeController>();

		_transform.position = _cameraPosition.position;

		target = _target;
		
		_transform.LookAt(target);
		followEnabled = true;
		thisCamera.enabled = true;
		
		postProcessingOtherCameraManager.CameraIsWorking(true);
		
		StartCoroutine(CameraUpdate());

		bulletTimeController.ActivateBulletTime_StunMode(_bulletTimeRetard, _animationClipKind);
	}

	public void DisableCamera()
	{
		StartCoroutine(LerpToPlayerCameraPosition());
		StartCoroutine(ReturnToNormalFov());
	}
}
