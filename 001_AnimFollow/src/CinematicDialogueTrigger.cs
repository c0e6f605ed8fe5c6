/*
 * Shows a one-time dialogue when a Player-tagged collider stays in this trigger, passing the
 * dialogue system's story_CameraAdvertisement texts and player picture. It then destroys its own
 * GameObject so the dialogue is not repeated.
 */
using UnityEngine;

public class CinematicDialogueTrigger : MonoBehaviour {

	private DialogueSystem dialogueSystem;

	private CinematicShow cinematicShow;

	public AdvertisementKind advertisementKind;

	void Start () {

		cinematicShow = this.GetComponent<CinematicShow>();

		dialogueSystem = GameObject.FindGameObjectWithTag("GameController").GetComponent<DialogueSystem>();

	}

	void OnTriggerStay (Collider other) {

		if(other.GetComponent<Collider>().CompareTag("Player")){

			dialogueSystem.ShowTemporizedDialogue(dialogueSystem.story_CameraAdvertisement_ITA, dialogueSystem.story_CameraAdvertisement_ENG, false, null, dialogueSystem.pictureID_Player);

			Destroy(gameObject);

		}

	}

}
