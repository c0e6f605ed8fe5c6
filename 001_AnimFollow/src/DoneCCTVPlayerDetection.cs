using UnityEngine;

/// <summary>
/// Trigger of a CCTV camera's view: a player inside it with a clear line from the camera sets the
/// shared last sighting, so listening guards run there.
/// </summary>
public class DoneCCTVPlayerDetection : MonoBehaviour
{
	private Transform player;
	private HideEscapeController hideEscapeController;
	private DoneLastPlayerSighting lastPlayerSighting;
	private CCTVMaterialChange cctvMaterialChange;

	void Start()
	{
		GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
		player = playerGO.transform;
		hideEscapeController = playerGO.GetComponent<HideEscapeController>();
		lastPlayerSighting = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneLastPlayerSighting>();
		cctvMaterialChange = GetComponentInParent<CCTVMaterialChange>();
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject == player.gameObject && !hideEscapeController.playerIsHidden && !cctvMaterialChange.cameraStopped)
		{
			Vector3 relPlayerPos = player.position - transform.position;
			RaycastHit hit;
			if (Physics.Raycast(transform.position, relPlayerPos, out hit) && hit.collider.gameObject == player.gameObject)
			{
				lastPlayerSighting.position = player.position;
				lastPlayerSighting.cctvHasSeenPlayer = true;
				cctvMaterialChange.CameraHasSeenPlayer();
			}
		}
	}
}
