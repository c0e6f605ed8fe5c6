using UnityEngine;

/// <summary>
/// One-shot touch control ("TouchControl_UnlockDoor") under a locked door's DoorOpenerManager: a
/// touch unlocks that door.
/// </summary>
public class TouchControl_UnlockDoor : MonoBehaviour {

	void UnlockButtonPressed ()
	{
		GetComponentInParent<DoorOpenerManager>().doorLocked = false;
		Destroy(gameObject);
	}
}
