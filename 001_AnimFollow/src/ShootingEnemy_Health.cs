using UnityEngine;

/// <summary>
/// Health of a shooting-mode enemy. Gun hits reach it through SendMessageUpwards from its
/// colliders; thrown weapons and explosions call it directly. At zero the enemy dies and the
/// ShootingEnemy_Manager is told.
/// </summary>
public class ShootingEnemy_Health : MonoBehaviour {

	public float health = 100f;

	private bool isDead;

	private Animator animator;
	private ShootingEnemy_AI shootingEnemy_AI;
	private ShootingEnemy_Manager shootingEnemy_Manager;
	private LevelLogicManager levelLogicManager;

	void Start () {
		animator = GetComponent<Animator>();
		shootingEnemy_AI = GetComponent<ShootingEnemy_AI>();
		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		shootingEnemy_Manager = gameController.GetComponent<ShootingEnemy_Manager>();
		levelLogicManager = gameController.GetComponent<LevelLogicManager>();
	}

	/// <summary>
	/// _hitParams: damage, hit normal (x, y, z), hit point (x, y, z), as GunM9 sends them.
	/// </summary>
	void ApplyGunDamage (float[] _hitParams) {
		TakeDamage(_hitParams[0]);
	}

	void ApplyGunDamageHeadShot (float[] _hitParams) {
		if(!isDead){
			levelLogicManager.OneEnemyHeadShotted();
		}

		TakeDamage(health);
	}

	/// <summary>
	/// A killing throw takes _damage; any other throw only makes the enemy flinch.
	/// </summary>
	public void ApplyThrowedWeaponDamage (bool _kill, int _damage, Vector3 _hitNormal) {
		if(_kill){
			TakeDamage(_damage);
		}else if(!isDead){
			shootingEnemy_AI.GoToHitted();
		}
	}

	/// <summary>
	/// Called for every enemy inside the explosion's collector sphere, which kills it.
	/// </summary>
	public void EnemyHittedByDistractionExplosion (Vector3 _explosionPosition, float _explosionRadius) {
		TakeDamage(health);
	}

	void TakeDamage (float _damage) {
		if(isDead){
			return;
		}

		health -= _damage;

		if(health <= 0){
			health = 0;
			isDead = true;

			animator.SetBool("Dead", true);

			shootingEnemy_Manager.ShootingEnemyKilled(gameObject);
		}else{
			shootingEnemy_AI.GoToHitted();
		}
	}
}
