using UnityEngine;

/// <summary>
/// On a "Hack_zone" objective: LevelLogicManager activates it with ActivateTouchControl, which
/// switches on its "TouchControl_HackZone" touch control.
/// </summary>
public class HackZone : MonoBehaviour {

	public GameObject touchControl;

	void ActivateTouchControl ()
	{
		touchControl.SetActive(true);
	}
}
