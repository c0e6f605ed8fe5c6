using UnityEngine;

/// <summary>
/// On the "MadnessEffectManager" object: each time a madness patient reaches the player, the
/// player's mental health drops by MadnessEffectManager.scaryFaceMentalHealthDecresement.
/// </summary>
public class MadnessHouseTripController : MonoBehaviour {

	private MadnessEffectManager madnessEffectManager;
	private DonePlayerHealth donePlayerHealth;

	void Start () {
		madnessEffectManager = GetComponent<MadnessEffectManager>();
		donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
	}

	public void PlayerWasScared () {
		donePlayerHealth.DecreaseMentalHealth(madnessEffectManager.scaryFaceMentalHealthDecresement);
	}
}
