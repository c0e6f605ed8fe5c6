/*
 * Reverts the player's disguise when the disguised player walks into this trigger: it sends
 * DisableBlackScreen to the main camera, plays a clip at the trigger, and removes the trigger.
 */
using UnityEngine;

public class PlayerDressChangeTrigger : MonoBehaviour {
	
	public AudioClip audioClip;

	private GameObject playerCamera;

	private PlayerDressChangementManager playerDressChangementManager;
	private bool isActive = true;
	
	void Start () 
	{
		playerCamera = GameObject.FindGameObjectWithTag("MainCamera");
		playerDressChangementManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDressChangementManager>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player" && isActive && playerDressChangementManager.playerHasChangedDress)
		{
			// Destroy takes effect at frame end, so this flag stops a second contact in the same
			// frame from repeating the steps.
			isActive = false;
			playerCamera.SendMessage("DisableBlackScreen");
			AudioSource.PlayClipAtPoint(audioClip, transform.position);
			playerDressChangementManager.PlayerChangeDress(false);
			Destroy(gameObject);
		}
	}
}
