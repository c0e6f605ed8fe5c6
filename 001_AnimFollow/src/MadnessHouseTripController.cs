using UnityEngine;

/// <summary>
/// On the "MadnessEffectManager" object: each time a madness patient reaches the player, the
/// player's mental health drops by MadnessEffectManager.scaryFaceMentalHealthDecresement. While
/// the player is in the madness house his room is tracked, and on entering and at each change of
/// room patients come to the spawn points of his room and the rooms beside it.
/// </summary>
public class MadnessHouseTripController : MonoBehaviour {

	public GameObject madnessPatient;

	private MadnessEffectManager madnessEffectManager;
	private DonePlayerHealth donePlayerHealth;
	private GenerateMadnessHouse generateMadnessHouse;
	private CheckRoomsCollision checkRoomsCollision;

	void Start () {
		madnessEffectManager = GetComponent<MadnessEffectManager>();
		donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
		generateMadnessHouse = GetComponent<GenerateMadnessHouse>();
		checkRoomsCollision = donePlayerHealth.GetComponent<CheckRoomsCollision>();
	}

	public void PlayerWasScared () {
		donePlayerHealth.DecreaseMentalHealth(madnessEffectManager.scaryFaceMentalHealthDecresement);
	}

	public void StartTrip () {
		checkRoomsCollision.EnableCheckOfRooms();
		SpawnPatients();
	}

	public void SpawnPatients () {
		foreach (Transform spawnPoint in generateMadnessHouse.enemySpawnPointList)
			Instantiate(madnessPatient, spawnPoint.position, spawnPoint.rotation);
	}

	public void EndTrip () {
		madnessEffectManager.EnableBackToRealityForMadnessHouse();
		checkRoomsCollision.DisableCheckOfRooms();
		generateMadnessHouse.ResetMadnessHouseVisibility();
	}
}
