using UnityEngine;

/// <summary>
/// Pickup trigger in a level: the player walking in picks its item up. At the end of the tutorial
/// level TutorialGunAmmoAutomaticPicker picks the ammo that is still lying around with
/// AutomaticPick. The trigger is gone after the pickup.
/// </summary>
public class InGameItemTrigger : MonoBehaviour
{
	public Item item;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
			AutomaticPick();
	}

	public void AutomaticPick()
	{
		item.InGamePickUp();
		Destroy(gameObject);
	}
}
