using UnityEngine;

/// <summary>
/// Hide spot of the madness house ("TouchControl_MadnessHideHere"): touching it hides the player
/// at this spot.
/// </summary>
public class MadnessTouchToHide : MonoBehaviour {

	private AnimationControllerAndSync animationControllerAndSync;

	void Start () {
		animationControllerAndSync = GameObject.FindGameObjectWithTag("Player").GetComponent<AnimationControllerAndSync>();
	}

	public void HideInThisPlace () {
		animationControllerAndSync.TouchControlHideHere_Hide(transform.position);
	}
}
