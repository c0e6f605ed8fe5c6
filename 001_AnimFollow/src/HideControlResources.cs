using UnityEngine;

/// <summary>
/// Hide spot touched by the player ("TouchControl_HideHere"): its camera replaces the player
/// camera while the player hides there, turned by the player camera pivot the swipe rotates.
/// </summary>
public class HideControlResources : MonoBehaviour
{
	public Camera hidedCamera;

	private Transform cameraRotationSource;

	public void SetHideCameraBehaviour(bool _playerIsHided, Transform _cameraRotationSource)
	{
		hidedCamera.enabled = _playerIsHided;
		cameraRotationSource = _cameraRotationSource;
	}

	void LateUpdate()
	{
		if (cameraRotationSource)
			hidedCamera.transform.rotation = cameraRotationSource.rotation;
	}
}
