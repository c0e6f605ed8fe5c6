using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy of a sniper horde, placed under the horde object's "EnemiesContainer". Once alerted by the
/// player's first shot it fires at the player on a timer. Its death is reported to
/// LevelLogicManager.SNIPER_OneEnemyKilled with its target kind.
/// </summary>
public class SniperEnemy_AI : MonoBehaviour {

	public SNIPER_EnemyTargetKind targetKind;

	public float health = 100f;

	public float fireDamage = 5f;
	public float fireWaitTime = 3f;

	public float randomForce = 3000f;

	private bool isDead;
	private bool isAlerted;

	private Animator animator;
	private DonePlayerHealth playerHealth;
	private LevelLogicManager levelLogicManager;

	void Start () {
		animator = GetComponent<Animator>();
		playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
		levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();
	}

	public void EnemyAlerted () {
		if(!isAlerted && !isDead){
			isAlerted = true;
			StartCoroutine(ShootAtPlayer());
		}
	}

	IEnumerator ShootAtPlayer () {
		while(!isDead && playerHealth.health > 0){
			yield return new WaitForSeconds(fireWaitTime);

			if(!isDead){
				playerHealth.TakeDamage(fireDamage, transform);
			}
		}
	}

	public void TakePoisonDamageFromEnemyCollecotr (float _damage) {
		if(isDead){
			return;
		}

		health -= _damage;

		if(health <= 0){
			Die();
		}
	}

	/// <summary>
	/// Kills the enemy at once and throws its ragdoll in a random direction.
	/// </summary>
	public void ApplyAllDamegeWithRandomForce () {
		if(isDead){
			return;
		}

		health = 0;
		Die();

		Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
		for(int i = 0; i < bodies.Length; i++){
			bodies[i].isKinematic = false;
			bodies[i].AddForce(Random.insideUnitSphere * randomForce);
		}
	}

	void Die () {
		isDead = true;

		// The ragdoll takes over from the animation.
		animator.enabled = false;

		levelLogicManager.SNIPER_OneEnemyKilled((int)targetKind);
	}
}
