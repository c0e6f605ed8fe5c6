using UnityEngine;

/// <summary>
/// Guard senses, run by PlayerEnemySight_Optim while the guard is inside the player's sphere: sees
/// the player inside the view angle with a clear ray, hears footsteps through the nav path length,
/// and reacts to noises, distractions and explosions through its personal last sighting.
/// </summary>
public class DoneEnemySight : MonoBehaviour
{
	public float fieldOfViewAngle = 110f;
	public float sightDistance = 20f;
	public float hearingDistance = 10f;
	public float recognizeDressedPlayerDistance = 3f;
	public LayerMask sightLayerMask = -1;
	public GameObject exclamationPoint;

	public Vector3 personalLastSighting;
	public bool isSuspecting;
	public bool enemyDistracted;
	public bool isEaringFootSteps;
	[HideInInspector]
	public DoneLastPlayerSighting lastPlayerSighting;

	private Transform _transform;
	private NavMeshAgent nav;
	private DoneEnemyAI enemyAI;
	private DoneEnemyHealth enemyHealth;
	private FallController fallController;
	private Transform player;
	private Animator playerAnim;
	private SwipeRotation playerMovementCheck;
	private HideEscapeController hideEscapeController;
	private PlayerDressChangementManager playerDressChangementManager;
	private PlayerEnemySight_Optim playerEnemySight_Optim;
	private EndLevelController endLevelController;
	private SpokenAudioController spokenAudioController;
	private bool deadGuardSeen;

	void Awake()
	{
		_transform = transform;
		nav = GetComponent<NavMeshAgent>();
		enemyAI = GetComponent<DoneEnemyAI>();
		enemyHealth = GetComponent<DoneEnemyHealth>();
		fallController = GetComponent<FallController>();

		GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
		player = playerGO.transform;
		playerAnim = playerGO.GetComponent<Animator>();
		playerMovementCheck = playerGO.GetComponent<SwipeRotation>();
		hideEscapeController = playerGO.GetComponent<HideEscapeController>();
		playerDressChangementManager = playerGO.GetComponent<PlayerDressChangementManager>();

		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		lastPlayerSighting = gameController.GetComponent<DoneLastPlayerSighting>();
		endLevelController = gameController.GetComponent<EndLevelController>();
		spokenAudioController = gameController.GetComponent<SpokenAudioController>();

		personalLastSighting = lastPlayerSighting.resetPosition;
	}

	void Start()
	{
		playerEnemySight_Optim = GameObject.Find("PlayerSphereCollider").GetComponent<PlayerEnemySight_Optim>();
	}

	//---------------- SIGHT AND HEARING (called by PlayerEnemySight_Optim) ----------------
	public void EnemyNowSeePlayer()
	{
		enemyAI.enemySeePlayer = false;
		RaycastHit hit;
		if (!hideEscapeController.playerIsHidden && RayInView(player.position + Vector3.up, out hit) && hit.collider.CompareTag("Player"))
		{
			enemyAI.enemySeePlayer = true;
			enemyDistracted = false;
			isSuspecting = false;
			// The shared sighting calls every listening guard; the personal one is where this guard goes.
			lastPlayerSighting.position = player.position;
			personalLastSighting = player.position;
			playerEnemySight_Optim.oneEnemySeePlayer = true;
			ShowExclamationPoint();
			spokenAudioController.EnemyFoundPlayer(_transform, enemyAI);
		}
	}

	public void EnemyNowCanHearPlayer()
	{
		// Sneaking steps make no noise; walking and running are heard along the walkable path.
		if (playerMovementCheck.playerIsMoving && !hideEscapeController.playerIsHidden
		    && !playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("Sneak")
		    && StealthEnemyCollector.CalculatePathLength(player.position, nav) <= hearingDistance)
		{
			personalLastSighting = player.position;
			isEaringFootSteps = true;
			isSuspecting = true;
			ShowExclamationPoint();
		}
	}

	/// <summary>
	/// A guard reacts once to a dead body in view: it adds the body to its route and goes to check it.
	/// </summary>
	public void SeeDeadGuards()
	{
		if (deadGuardSeen)
			return;
		for (int i = 0; i < endLevelController.deadGuardInLevel.Count; i++)
		{
			GameObject deadGuard = endLevelController.deadGuardInLevel[i];
			Transform deadBody = deadGuard.GetComponent<DoneEnemyHealth>().ragdollBody;
			RaycastHit hit;
			if (RayInView(deadBody.position, out hit) && hit.transform.IsChildOf(deadGuard.transform))
			{
				deadGuardSeen = true;
				enemyAI.AddDeadBodyWaypoint(deadBody);
				personalLastSighting = deadBody.position;
				isSuspecting = true;
				ShowExclamationPoint();
				break;
			}
		}
	}

	/// <summary>
	/// Seeing a guard who sees the player lets this guard follow the shared sighting (goToHelp).
	/// </summary>
	public void SeeOtherGuards()
	{
		for (int i = 0; i < endLevelController.enemiesAI.Count; i++)
		{
			DoneEnemyAI otherGuard = endLevelController.enemiesAI[i];
			RaycastHit hit;
			if (otherGuard != enemyAI && otherGuard.enemySeePlayer
			    && RayInView(otherGuard.transform.position + Vector3.up, out hit) && hit.transform.IsChildOf(otherGuard.transform))
			{
				enemyAI.canListenOtherEnemy = true;
				break;
			}
		}
	}

	/// <summary>
	/// While the player wears the disguise, a guard that sees him from close up recognizes him and
	/// the disguise drops.
	/// </summary>
	public void EnemyCanRecognizeDressedPlayer()
	{
		RaycastHit hit;
		if (playerDressChangementManager.playerHasChangedDress
		    && Vector3.Distance(_transform.position, player.position) < recognizeDressedPlayerDistance
		    && RayInView(player.position + Vector3.up, out hit) && hit.collider.CompareTag("Player"))
		{
			playerDressChangementManager.PlayerChangeDress(false);
		}
	}

	public void ResetExclamtionPoint()
	{
		if (exclamationPoint)
			exclamationPoint.SetActive(false);
	}

	//---------------- NOISES AND DISTRACTIONS ----------------
	public void EnemyGoToCheckForPlayerWrongShoot(Vector3 _point)
	{
		personalLastSighting = _point;
		isSuspecting = true;
		ShowExclamationPoint();
	}

	public void EnemyDistracted(Vector3 _point)
	{
		enemyDistracted = true;
		personalLastSighting = _point;
		spokenAudioController.EnemyDistracted(_transform);
	}

	// The guard keeps looking at the distraction point while it goes there.
	public void GuardDistractedInOnePoint(Vector3 _point)
	{
		EnemyDistracted(_point);
		enemyAI.SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPersonalSight);
	}

	public void EnemyHittedByDistractionExplosion(Vector3 _explosionPosition, float _range)
	{
		KilledByExplosion(_explosionPosition);
	}

	public void EnemyHittedByTeddyBearExplosion(Vector3 _explosionPosition, float _range)
	{
		KilledByExplosion(_explosionPosition);
	}

	public void ResetAllVariablesForDead()
	{
		personalLastSighting = lastPlayerSighting.resetPosition;
		isSuspecting = false;
		enemyDistracted = false;
		isEaringFootSteps = false;
		ResetExclamtionPoint();
	}

	void KilledByExplosion(Vector3 _explosionPosition)
	{
		enemyHealth.ApplyDamage(1000);
		if (fallController && fallController.enabled)
			fallController.EnableExplosionRagdoll(_explosionPosition);
	}

	void ShowExclamationPoint()
	{
		if (exclamationPoint)
			exclamationPoint.SetActive(true);
	}

	// Ray from the guard's eyes to a point inside half the view angle, up to sightDistance.
	bool RayInView(Vector3 _targetPoint, out RaycastHit _hit)
	{
		Vector3 eyes = _transform.position + _transform.up;
		Vector3 direction = _targetPoint - eyes;
		_hit = new RaycastHit();
		if (Vector3.Angle(direction, _transform.forward) >= fieldOfViewAngle * 0.5f)
			return false;
		return Physics.Raycast(eyes, direction.normalized, out _hit, sightDistance, sightLayerMask);
	}
}
