using UnityEngine;
using System.Collections;

/// <summary>
/// Shooting of a shooting-mode enemy: a volley of a random number of shots at the player's head,
/// then ShootingEnemy_AI is called back to go on with its cover loop. Damage falls with distance,
/// as for the stealth guards.
/// </summary>
public class ShootingEnemy_Shooting : MonoBehaviour {

	public ShootingEnemy_WeaponKind weaponKind;

	public int minShootCount = 3;
	public int maxShootCount = 8;
	public float fireRate = 0.2f;
	public float fireDamage = 10f;
	public float shootingDistance = 40f;
	public LayerMask shootingLayerMask;

	private Transform _transform;
	private Transform playerHeadForEnemies;
	private DonePlayerHealth playerHealth;
	private ShootingEnemy_AI shootingEnemy_AI;
	private ShootingEnemy_Health shootingEnemy_Health;

	void Start () {
		_transform = transform;
		playerHeadForEnemies = GameObject.Find("PlayerHeadForEnemies").transform;
		playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
		shootingEnemy_AI = GetComponent<ShootingEnemy_AI>();
		shootingEnemy_Health = GetComponent<ShootingEnemy_Health>();
	}

	public ShootingEnemy_WeaponKind GetEquippedWeaponKind () {
		return weaponKind;
	}

	public void StartShootingSequence () {
		StartCoroutine(ShootAllCalculatedBullets(Random.Range(minShootCount, maxShootCount + 1)));
	}

	IEnumerator ShootAllCalculatedBullets (int _shootCount) {
		int shootCounter = 0;

		while(shootCounter < _shootCount && shootingEnemy_Health.health > 0 && playerHealth.health > 0){
			ShootOneBullet();
			shootCounter++;

			yield return new WaitForSeconds(fireRate);
		}

		shootingEnemy_AI.ShootingSequenceEnded();
	}

	void ShootOneBullet () {
		// The shoot animation kind follows the weapon: 1 gun, 2 shotgun, 3 uzi, 4 granade thrower.
		shootingEnemy_AI.PlayShootAnimation((int)weaponKind + 1);

		Vector3 shootOrigin = _transform.position + Vector3.up * 1.6f;
		float distance = Vector3.Distance(shootOrigin, playerHeadForEnemies.position);
		// 1 at point-blank range, 0 at shootingDistance; the aim error grows as it falls.
		float distClamp = Mathf.Clamp01((shootingDistance - distance) / shootingDistance);

		Vector3 shootDir = playerHeadForEnemies.position + Random.insideUnitSphere * (1f - distClamp) - shootOrigin;

		RaycastHit hit;
		if(Physics.Raycast(shootOrigin, shootDir, out hit, shootingDistance, shootingLayerMask)){
			if(hit.collider.CompareTag("Player") || hit.collider.transform == playerHeadForEnemies){
				playerHealth.TakeDamage(fireDamage * distClamp, _transform);
			}
		}
	}
}
