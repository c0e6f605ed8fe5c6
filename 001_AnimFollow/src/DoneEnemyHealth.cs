using UnityEngine;
using System.Collections;

/// <summary>
/// Health and state of a guard: gun, thrown weapon and fight damage, stuns and death. Damage
/// messages from hit colliders reach it through SendMessageUpwards.
/// </summary>
public class DoneEnemyHealth : MonoBehaviour
{
	public enum GuardHealthStatus
	{
		Alive,
		BeingStunned,
		Dead
	}

	public float health = 100f;
	public GuardHealthStatus guardHealthStatus = GuardHealthStatus.Alive;
	public Transform ragdollBody;
	public Transform ragdollHead;
	public Transform[] stunCameraPositions = new Transform[0];
	public float stunTimeAfterPlayerStun = 15f;	// How long a guard stunned by the player stays down
	public float throwedWeaponStunTime = 15f;
	public string[] hitAnimationNames = { "Hit_Left", "Hit_Right", "Hit_Strong_Left", "Hit_Strong_Right" };

	private DoneEnemyAI enemyAI;
	private DoneEnemySight enemySight;
	private Animator anim;
	private FallController fallController;
	private Transform player;
	private LevelLogicManager levelLogicManager;
	private SpokenAudioController spokenAudioController;

	void Awake()
	{
		enemyAI = GetComponent<DoneEnemyAI>();
		enemySight = GetComponent<DoneEnemySight>();
		anim = GetComponent<Animator>();
		fallController = GetComponent<FallController>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		levelLogicManager = gameController.GetComponent<LevelLogicManager>();
		spokenAudioController = gameController.GetComponent<SpokenAudioController>();
	}

	//---------------- DAMAGE ----------------
	// Gun messages carry damage, hit normal x, y, z and hit point x, y, z.
	void ApplyGunDamage(float[] _hitParams)
	{
		TakeDamage(_hitParams[0], false);
	}

	void ApplyGunDamageHeadShot(float[] _hitParams)
	{
		TakeDamage(_hitParams[0], true);
	}

	public void ApplyDamage(int _damage)
	{
		TakeDamage(_damage, false);
	}

	// A killing weapon deals its damage; any other thrown weapon only stuns.
	public void ApplyThrowedWeaponDamage(bool _kill, int _damage, Vector3 _hitNormal)
	{
		if (_kill)
			TakeDamage(_damage, false);
		else
			StunThisGuard(throwedWeaponStunTime);
	}

	void TakeDamage(float _amount, bool _headShot)
	{
		if (guardHealthStatus == GuardHealthStatus.Dead)
			return;

		health -= _amount;
		if (health <= 0)
		{
			health = 0;
			Die(_headShot);
		}
		else
		{
			// The AI reacts to the hit in its next decision.
			enemyAI.enemyHittedByPlayer = true;
			PlaySurelyHittedAnimation();
		}
	}

	public void PlaySurelyHittedAnimation()
	{
		anim.CrossFade(hitAnimationNames[Random.Range(0, hitAnimationNames.Length)], 0.1f, 4);
	}

	void Die(bool _headShot)
	{
		guardHealthStatus = GuardHealthStatus.Dead;
		enemyAI.enemySeePlayer = false;
		enemySight.ResetAllVariablesForDead();
		enemyAI.GuardIsDeadForAI();

		levelLogicManager.OneEnemyKilled(enemyAI.guardID);
		if (_headShot)
			levelLogicManager.OneEnemyHeadShotted();
		spokenAudioController.EnemyKilled(transform);

		// The body becomes a ragdoll, so it can be dragged.
		if (fallController && fallController.enabled)
			fallController.EnableSimpleRagdoll();
	}

	//---------------- STUN ----------------
	public void StunThisGuard(float _stunTime)
	{
		if (guardHealthStatus == GuardHealthStatus.Alive)
			BeginStun(_stunTime);
	}

	// Called when the player's stun animation ends: the guard stays down for stunTimeAfterPlayerStun.
	public void StunAnimationCompleted()
	{
		if (guardHealthStatus != GuardHealthStatus.Dead)
			BeginStun(stunTimeAfterPlayerStun);
	}

	void BeginStun(float _stunTime)
	{
		guardHealthStatus = GuardHealthStatus.BeingStunned;
		levelLogicManager.OneEnemyStunned();
		if (fallController && fallController.enabled)
			fallController.EnableSimpleRagdoll();
		StartCoroutine(WaitAndWakeUp(_stunTime));
	}

	IEnumerator WaitAndWakeUp(float _stunTime)
	{
		yield return new WaitForSeconds(_stunTime);
		if (guardHealthStatus == GuardHealthStatus.BeingStunned)
		{
			// FallController plays the stand-up animation and then calls ResetStunnedGuardToNormal.
			if (fallController && fallController.enabled)
				fallController.DisableRagdollMode();
			else
				ResetStunnedGuardToNormal();
		}
	}

	public void ResetStunnedGuardToNormal()
	{
		if (guardHealthStatus == GuardHealthStatus.Dead)
			return;
		guardHealthStatus = GuardHealthStatus.Alive;
		enemyAI.SetEnemyAction(enemyAI.EnemyDecisionAfterStunned());
	}

	public void SetGuardHealthStatus(GuardHealthStatus _guardHealthStatus)
	{
		guardHealthStatus = _guardHealthStatus;
	}

	// The knife kill of a stunned guard.
	public void KillAnimationCompleted()
	{
		if (guardHealthStatus != GuardHealthStatus.Dead)
		{
			health = 0;
			Die(false);
		}
	}

	public void DeadBodyIsHidden()
	{
		levelLogicManager.DeadGuardHided(enemyAI.guardID);
	}

	// The camera spot nearest to the player, for the stun and kill cinematics.
	public Transform GetBestStunCameraPosition()
	{
		Transform best = stunCameraPositions[0];
		for (int i = 1; i < stunCameraPositions.Length; i++)
		{
			if (Vector3.Distance(stunCameraPositions[i].position, player.position) < Vector3.Distance(best.position, player.position))
				best = stunCameraPositions[i];
		}
		return best;
	}

	public void EffetctsForPlayerCameBackToLife()
	{
		enemyAI.ResetAllVariablesForBackToLife();
	}
}
