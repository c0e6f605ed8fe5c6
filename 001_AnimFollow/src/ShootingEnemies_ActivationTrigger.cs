using UnityEngine;

/// <summary>
/// A cover-shooter section's activation trigger, holding its enemies, paths and covers: the
/// Player walking in starts the section once.
/// </summary>
public class ShootingEnemies_ActivationTrigger : MonoBehaviour {

	private ShootingEnemy_Manager shootingEnemy_Manager;
	private bool isActive = true;

	void Start ()
	{
		shootingEnemy_Manager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ShootingEnemy_Manager>();
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.CompareTag("Player") && isActive)
		{
			isActive = false;
			shootingEnemy_Manager.StartShootingEnemies(gameObject);
		}
	}
}
