using UnityEngine;
using System.Collections;

/// <summary>
/// Player camera zoom (on the MainCamera). SetZoomValue widens the view for negative values
/// (-1 while a body is dragged) and gives back the normal view for 0. SetPlayerCapsuleCollider
/// fits the player's capsule to the locomotion mode: crouched while sneaking (mode 1), standing
/// otherwise.
/// </summary>
public class ZoomCamera : MonoBehaviour
{
	// Field of view change for each zoom step
	public float zoomStep = 15;
	public float zoomSpeed = 30;
	public float standingCapsuleHeight = 1.8f;
	public float sneakingCapsuleHeight = 1.2f;

	private Camera thisCamera;
	private float defaultFieldOfView;
	private CapsuleCollider playerCapsuleCollider;
	private Animator playerAnimator;

	void Awake()
	{
		thisCamera = GetComponent<Camera>();
		defaultFieldOfView = thisCamera.fieldOfView;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		playerCapsuleCollider = player.GetComponent<CapsuleCollider>();
		playerAnimator = player.GetComponent<Animator>();
	}

	public void SetZoomValue(int _zoom)
	{
		StopAllCoroutines();
		StartCoroutine(ZoomTo(defaultFieldOfView - _zoom * zoomStep));
	}

	IEnumerator ZoomTo(float _fieldOfView)
	{
		while (thisCamera.fieldOfView != _fieldOfView)
		{
			thisCamera.fieldOfView = Mathf.MoveTowards(thisCamera.fieldOfView, _fieldOfView, zoomSpeed * Time.deltaTime);
			yield return null;
		}
	}

	public void SetPlayerCapsuleCollider()
	{
		float height = playerAnimator.GetInteger("LocomotionModeSelector") == 1 ? sneakingCapsuleHeight : standingCapsuleHeight;
		playerCapsuleCollider.height = height;
		playerCapsuleCollider.center = new Vector3(playerCapsuleCollider.center.x, height / 2, playerCapsuleCollider.center.z);
	}
}
