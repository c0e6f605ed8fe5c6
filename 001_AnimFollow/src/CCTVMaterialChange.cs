using UnityEngine;

/// <summary>
/// Look of a CCTV camera: its material takes the discover alarm colour of CCTVCameraManager when
/// its DoneCCTVPlayerDetection sees the player. StopThisCamera (a touch while cameras can be
/// selected, or the player's revive) switches the camera off for good.
/// </summary>
public class CCTVMaterialChange : MonoBehaviour
{
	public Renderer cameraRenderer;
	public bool cameraStopped;

	private Color normalColor;
	private CCTVCameraManager cctvCameraManager;
	private DoneLastPlayerSighting lastPlayerSighting;

	void Start()
	{
		normalColor = cameraRenderer.material.color;
		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		cctvCameraManager = gameController.GetComponent<CCTVCameraManager>();
		lastPlayerSighting = gameController.GetComponent<DoneLastPlayerSighting>();
	}

	public void CameraHasSeenPlayer()
	{
		cameraRenderer.material.color = cctvCameraManager.alarmColor_Discover;
		lastPlayerSighting.SetLastWorkedCCTVCamera(this);
	}

	public void StopThisCamera()
	{
		cameraStopped = true;
		cameraRenderer.material.color = normalColor;
	}
}
