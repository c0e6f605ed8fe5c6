/*
 * A diamond pickup that spins about its vertical axis and removes itself after destroyWaitTime
 * seconds. A Player trigger contact or a call to PickWithTouch adds the level's killed-enemy
 * diamond reward to the player's total, plays the pickup sound where the diamond is, and destroys
 * it. Start finds both managers by tag and makes the listed layers ignore layer 26.
 */
using UnityEngine;

public class GeneratedDiamondsReward : MonoBehaviour {
	public float rotationSpeed = 20.0f;
	public float destroyWaitTime = 10;
	private float timer;
	public AudioClip pickItemSound;
	private LevelLogicManager levelLogicManager;
	private PlayerInformation playerInformation;

	private void Start (){
		levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();

		Physics.IgnoreLayerCollision(0, 26);
		Physics.IgnoreLayerCollision(9, 26);
		Physics.IgnoreLayerCollision(10, 26);	
		Physics.IgnoreLayerCollision(11, 26);
		Physics.IgnoreLayerCollision(12, 26);
		Physics.IgnoreLayerCollision(13, 26);
		Physics.IgnoreLayerCollision(14, 26);
		Physics.IgnoreLayerCollision(26, 26);
		Physics.IgnoreLayerCollision(16, 26);
		Physics.IgnoreLayerCollision(20, 26);	
		Physics.IgnoreLayerCollision(21, 26);
		Physics.IgnoreLayerCollision(23, 26);
		Physics.IgnoreLayerCollision(24, 26);
		Physics.IgnoreLayerCollision(25, 26);
	}

	private void OnTriggerEnter (Collider other){
		Collider otherCollider = other.GetComponent<Collider>();
		
		if (otherCollider.CompareTag ("Player")){
			playerInformation.totalDiamonds += levelLogicManager.OW_KilledEnemyDiamondsReward;
			// PlayClipAtPoint plays through its own temporary source, so the sound keeps playing
			// after the Destroy on the next line.
			AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
			Destroy (this.gameObject);
		}
	}

	public void PickWithTouch(){
		playerInformation.totalDiamonds += levelLogicManager.OW_KilledEnemyDiamondsReward;
		AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
		Destroy (this.gameObject);
	}

	private void LateUpdate () {
		transform.Rotate(0, Time.deltaTime * rotationSpeed, 0);
		// The timer counts seconds since the diamond appeared; with destroyWaitTime 10, an
		// unpicked diamond vanishes on the first frame past 10 s.
		timer += Time.deltaTime;
		if (timer > destroyWaitTime){
			Destroy (this.gameObject);
		}
	}
}
