/*
 * While the player stays inside this trigger, two timers advance on frame time. One deals
 * amountOfDamage every decreaseHealthWaitTime seconds; the other deals 1000 damage once
 * maxTimeToPoisonedSurviveWaitTime has passed. Start makes layers 8 to 19 ignore collisions with
 * layer 2.
 */
using UnityEngine;

public class GasInRoomDecreaseHealth: MonoBehaviour {
	public float amountOfDamage;
	private float maxTimeToPoisonedSurviveTimer;
	public float maxTimeToPoisonedSurviveWaitTime;
	private float minDecreaseHealthAmount;
	private DonePlayerHealth donePlayerHealth;
	private float decreaseHealthTimer;
	public float decreaseHealthWaitTime;

	private void Start (){
		donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
		Physics.IgnoreLayerCollision(8, 2);
		Physics.IgnoreLayerCollision(9, 2);
		Physics.IgnoreLayerCollision(10, 2);	
		Physics.IgnoreLayerCollision(11, 2);
		Physics.IgnoreLayerCollision(12, 2);
		Physics.IgnoreLayerCollision(13, 2);
		Physics.IgnoreLayerCollision(14, 2);
		Physics.IgnoreLayerCollision(15, 2);
		Physics.IgnoreLayerCollision(16, 2);
		Physics.IgnoreLayerCollision(17, 2);
		Physics.IgnoreLayerCollision(18, 2);	
		Physics.IgnoreLayerCollision(19, 2);
	}

	/// <summary>
	/// The timers advance only while a collider tagged Player overlaps. Nothing resets them on
	/// exit, so time spent in the gas adds up across separate visits.
	/// </summary>
	private void OnTriggerStay (Collider other){
		if (other.gameObject.CompareTag ("Player")){
			decreaseHealthTimer += Time.deltaTime;
			if (decreaseHealthTimer > decreaseHealthWaitTime){
				donePlayerHealth.TakeDamage(amountOfDamage, null);
				decreaseHealthTimer = 0;
			}

			maxTimeToPoisonedSurviveTimer += Time.deltaTime;
			if (maxTimeToPoisonedSurviveTimer > maxTimeToPoisonedSurviveWaitTime){
				donePlayerHealth.TakeDamage(1000, null);
				maxTimeToPoisonedSurviveTimer = 0;
			}
		}
	}
}
