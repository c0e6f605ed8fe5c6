using UnityEngine;

/// <summary>
/// One-shot touch control ("TouchControl_ChangeDress") that puts the disguise on the player, as
/// PlayerDressChangeTrigger takes it off.
/// </summary>
public class TouchControl_ChangeDress : MonoBehaviour {

	public AudioClip audioClip;

	private GameObject playerCamera;

	private PlayerDressChangementManager playerDressChangementManager;

	void Start ()
	{
		playerCamera = GameObject.FindGameObjectWithTag("MainCamera");
		playerDressChangementManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDressChangementManager>();
	}

	void PlayerChangeDress ()
	{
		playerCamera.SendMessage("DisableBlackScreen");
		AudioSource.PlayClipAtPoint(audioClip, transform.position);
		playerDressChangementManager.PlayerChangeDress(true);
		Destroy(gameObject);
	}
}
