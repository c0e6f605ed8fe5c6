using UnityEngine;
using System.Collections;

/// <summary>
/// Player-side sight on the "PlayerSphereCollider" object: every guard inside the player's sphere
/// runs its sight and hearing checks here, instead of each guard keeping its own trigger. Also
/// sends guards to check noises made by the player's shots and throws.
/// </summary>
public class PlayerEnemySight_Optim : MonoBehaviour
{
	public bool enableEnemySight = true;
	public bool oneEnemySeePlayer;
	public bool enemySeeResetEnabled;
	public bool isSniperLevel;
	[HideInInspector]
	public float defaultSphereColliderRadius_FromShaderManager;
	[HideInInspector]
	public float waitTimeForResetDefaultSphereCollider = 1f;

	private SphereCollider sphereCollider;
	private Transform player;
	private DoneLastPlayerSighting lastPlayerSighting;
	private ActiveEnemyManager activeEnemyManager;
	private float resetSphereColliderTimer;

	void Awake()
	{
		sphereCollider = GetComponent<SphereCollider>();
		defaultSphereColliderRadius_FromShaderManager = sphereCollider.radius;
	}

	void Start()
	{
		GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
		player = playerGO.transform;
		playerGO.GetComponent<DonePlayerHealth>().playerEnemySight_Optim_ABS = this;
		playerGO.GetComponent<PlayerDressChangementManager>().playerEnemySight_Optim_ABS = this;

		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		lastPlayerSighting = gameController.GetComponent<DoneLastPlayerSighting>();
		activeEnemyManager = gameController.GetComponent<ActiveEnemyManager>();
	}

	void Update()
	{
		// DoneLastPlayerSighting widens the sphere during a sighting; once the sighting is over the
		// sphere goes back to the default radius after the wait.
		if (lastPlayerSighting.position == lastPlayerSighting.resetPosition)
		{
			resetSphereColliderTimer += Time.deltaTime;
			if (resetSphereColliderTimer > waitTimeForResetDefaultSphereCollider)
				sphereCollider.radius = defaultSphereColliderRadius_FromShaderManager;
		}
		else
		{
			resetSphereColliderTimer = 0;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (!other.CompareTag("Enemy"))
			return;
		DoneEnemyAI enemyAI = other.GetComponent<DoneEnemyAI>();
		if (!enemyAI || enemyAI.enemyHealth.guardHealthStatus != DoneEnemyHealth.GuardHealthStatus.Alive)
			return;

		if (enableEnemySight)
		{
			// The first guard checked schedules the reset of oneEnemySeePlayer.
			if (!enemySeeResetEnabled)
			{
				enemySeeResetEnabled = true;
				StartCoroutine(ResetEnemySeePlayer());
			}
			enemyAI.enemySight.EnemyNowSeePlayer();
			enemyAI.enemySight.SeeDeadGuards();
			enemyAI.enemySight.EnemyNowCanHearPlayer();
			if (oneEnemySeePlayer)
				enemyAI.enemySight.SeeOtherGuards();
		}
		else
		{
			enemyAI.enemySight.EnemyCanRecognizeDressedPlayer();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (!other.CompareTag("Enemy"))
			return;
		DoneEnemyAI enemyAI = other.GetComponent<DoneEnemyAI>();
		if (enemyAI)
		{
			enemyAI.enemySeePlayer = false;
			enemyAI.canListenOtherEnemy = false;
			enemyAI.enemySight.ResetExclamtionPoint();
		}
	}

	IEnumerator ResetEnemySeePlayer()
	{
		yield return new WaitForSeconds(0.25f);
		oneEnemySeePlayer = false;
		enemySeeResetEnabled = false;
	}

	// A shot that hit nothing: guards that can hear it come to check the shooter's position.
	void EnemyGoToCheckForPlayer()
	{
		activeEnemyManager.ManageEnemiesThatCanHearThis(player.position);
	}

	// A shot that hit a guard: guards that can hear it come to check the hit point.
	void EnemyGoToCheckInAPoint(Vector3 _point)
	{
		activeEnemyManager.ManageEnemiesThatCanHearThis(_point);
	}

	public void EnemyAlarmedForSomethingHappened(Vector3 _point)
	{
		activeEnemyManager.ManageEnemiesThatCanHearThis(_point);
	}
}
