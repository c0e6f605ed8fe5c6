/*
 * Runs an enemy's burst fire at the player. StartShootingSequence waits out bullet time, picks a
 * random burst length and starts a coroutine that fires one raycast bullet per step while the AI's
 * attack mode is Shoot and the enemy is alive. A bullet that reaches the player deals
 * distance-scaled damage and shows blood. Other hits show sparks and play a fly-by sound. A full
 * clip switches the AI to Reload until a timer sets Shoot again, and the end of a burst moves the
 * AI to Wait, then Ready.
 */
using UnityEngine;
using System.Collections;

public class DoneEnemyShooting : MonoBehaviour
{
    private Transform _transform;
    private Transform playerHeadForEnemies;
    public GTA_WeaponManager effectManager;
    private Transform bulletSpawnPoint;
    private Transform playerTransform;
    private DonePlayerHealth playerHealth;
    private Animator anim;
	
    private RaycastHit hit = new RaycastHit();
    private int minShootCount = 8;
    private int maxShootCount = 18;
    private int bulletsPerClip = 15;
    private int shootedBulletsCounter;
    private float shootingErrorMargin = 1f;

    public LayerMask shootingLayerMask;
    public GameObject fireSparks;

    public float fireDamage = 20f;
    public float fireRate = 0.05f;
    public float shootingDistance = 10f;

    private BloodManager bloodManager;

    /// <summary>
    /// The single spark object is parked at this far-off point when it is not shown, instead of
    /// being disabled.
    /// </summary>
    private Vector3 poolPosition = new Vector3(10000.0f, 10000.0f, 10000.0f);
    private float showParticlesTime = 0.1f;
    private int particlesKind_fireSparks = 0;
    private int particlesKind_bloodEffect = 1;
    /// <summary>
    /// Counts shots since the last reload and is not reset when a new burst starts, so a clip can
    /// span bursts.
    /// </summary>
    private int usedBulletPerClipCounter;
    private float reloadWaitTime = 3f;
    private float waitTimeToBeReady = 1.25f;
	
    private DoneEnemyAI doneEnemyAI;
    private DoneEnemyHealth doneEnemyHealth;
    private BulletTimeController bulletTimeController;
    private ApplicationStateManager applicationStateManager;
    private SfxManager sfxManager;

    private void Start()
    {
        _transform = transform;
		
        anim = GetComponent<Animator>();
        doneEnemyAI = GetComponent<DoneEnemyAI>();
        doneEnemyHealth = GetComponent<DoneEnemyHealth>();

        playerHeadForEnemies = GameObject.Find("PlayerHeadForEnemies").transform;
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = playerTransform.gameObject.GetComponent<DonePlayerHealth>();
        bulletSpawnPoint = effectManager.trailStart;
        fireSparks.transform.position = poolPosition;

        bloodManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<BloodManager>();
        bulletTimeController = GameObject.FindGameObjectWithTag("GameController").GetComponent<BulletTimeController>();
        applicationStateManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ApplicationStateManager>();
        sfxManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<SfxManager>();
    }

    public void StartShootingSequence()
    {
        StartCoroutine(WaitAndStartToShoot());
    }

    private IEnumerator WaitAndStartToShoot()
    {
        // One frame passes before bullet time is checked, and the burst waits for as long as
        // bullet time stays on.
        yield return null;
        while (bulletTimeController.GetBulletTimeState())
        {
            yield return null;
        }

        // The int overload of Random.Range excludes its upper bound, so the +1 makes bursts of 8
        // to 18 shots inclusive.
        int shootTimes = Random.Range(minShootCount, maxShootCount +1);
        StartCoroutine(ShootAllCalculatedBullets(shootTimes));
    }

    private void ShootingSequenceEnded()
    {
        PlayShootAnimation(false);
        doneEnemyAI.SetGuardAttackMode(DoneEnemyAI.GuardAttackMode.Wait);
        // The AI stays in Wait for waitTimeToBeReady seconds, 1.25 by default, before it is set to
        // Ready.
        StartCoroutine(WaitAndReturnToReady());
    }

    private IEnumerator WaitAndReturnToReady()
    {
        yield return new WaitForSeconds(waitTimeToBeReady);
        doneEnemyAI.SetGuardAttackMode(DoneEnemyAI.GuardAttackMode.Ready);
    }

    private IEnumerator ShootAllCalculatedBullets(int _shootCount)
    {
        int shootCounter = 0;
        yield return null;

        // Only frames in Shoot mode reach the firing step, so during Reload the loop just yields
        // each frame and the burst resumes once WaitForReload restores Shoot.
        while (shootCounter < _shootCount && doneEnemyHealth.guardHealthStatus == DoneEnemyHealth.GuardHealthStatus.Alive)
        {
            yield return null;
            if (doneEnemyAI.actualGuardAttackMode == DoneEnemyAI.GuardAttackMode.Shoot)
            {
				// While paused or once the player has no health, no shot is taken or counted, but
				// the fireRate wait below still runs.
				if(!applicationStateManager.GetPauseState() && playerHealth.health > 0)
				{
					ShootOneBullet();
					// The shot counts even when ShootOneBullet returned early because a hit
					// reaction was playing.
					shootCounter++;
					usedBulletPerClipCounter++;
					// The check uses >, so with 15 bullets per clip a reload starts after the 16th
					// shot.
					if(usedBulletPerClipCounter > bulletsPerClip)
					{
						doneEnemyAI.SetGuardAttackMode(DoneEnemyAI.GuardAttackMode.Reload);
						usedBulletPerClipCounter = 0;
						ReloadNow();
					}
				}
                yield return new WaitForSeconds(fireRate);
            }
        }
        ShootingSequenceEnded();
    }

    private void ShootOneBullet()
    {
        //daha hızlı tepki versin diye hasar alırken ateş etmesin.
        AnimatorStateInfo animState = anim.GetCurrentAnimatorStateInfo(4);
        if (animState.IsName("Hit_Left") ||
            animState.IsName("Hit_Strong_Left") ||
            animState.IsName("Hit_Strong_Right") ||
            animState.IsName("Hit_Right"))
        {
            return;
        }

        PlayShootAnimation(true);
        
        // This is 1 at zero range, 0 at shootingDistance and negative beyond it. For example, with
        // a range of 10 and the player 4 away it is 0.6, which gives an error margin of 0.4 and 20
        // × 0.6 = 12 damage.
        float distClamp = (shootingDistance - Vector3.Distance(_transform.position, playerTransform.position)) / shootingDistance;
        shootingErrorMargin = 1f-distClamp;

        Vector3 errorOffset = Random.insideUnitSphere;
        // The aim point is the head plus a random offset inside a sphere scaled by the error
        // margin, so spread grows with distance.
        Vector3 shootDir = playerHeadForEnemies.position + errorOffset * shootingErrorMargin - bulletSpawnPoint.position;

        // If the ray hits nothing within shootingDistance on the masked layers, the shot has no
        // effect, particles or sound.
        if (Physics.Raycast(bulletSpawnPoint.position, shootDir, out hit, shootingDistance, shootingLayerMask))
        {
            // Either the Player tag or the head target transform itself counts as hitting the
            // player.
            if(hit.collider.CompareTag("Player") || hit.collider.transform == playerHeadForEnemies)
            {
                effectManager.OnEnemyAttackStart_LowMode(hit.point, Vector3.Distance(_transform.position, hit.point));
                float damageToPlayer = fireDamage * Mathf.Abs(distClamp);
                playerHealth.TakeDamage(damageToPlayer, _transform);
                StartCoroutine (ShowShootParticles(particlesKind_bloodEffect, hit));
            }
            else
            {
                effectManager.OnEnemyAttackStart_LowMode(hit.point, Vector3.Distance(_transform.position, hit.point));
                StartCoroutine (ShowShootParticles(particlesKind_fireSparks, hit));
                // The fly-by sound plays at a random point within 2 units of the player, not at
                // the impact.
                sfxManager.PlaySfxSound(playerTransform.position + Random.insideUnitSphere * 2, SfxManager.SfxKind.BulletsFlyBy);
            }
        }
    }

    private void PlayShootAnimation(bool _shooting)
    {
        anim.SetBool("ShootAnimationNow", _shooting);
    }

    private void ReloadNow()
    {
        StartCoroutine(WaitForReload());
        // The reload animation bool is pulsed for 0.25 seconds, while Shoot mode returns only
        // after reloadWaitTime.
        Anim_SetBoolOnAndOff(anim,"EnemyIsReloading", 0.25f);
    }

    private IEnumerator WaitForReload()
    {
        yield return new WaitForSeconds(reloadWaitTime);
        doneEnemyAI.SetGuardAttackMode(DoneEnemyAI.GuardAttackMode.Shoot);
    }

    private IEnumerator ShowShootParticles(int _kind, RaycastHit _hit)
    {
        if(_kind == particlesKind_fireSparks)
        {
            fireSparks.transform.position = _hit.point;
            // Turns the spark object's up axis to match the surface normal at the impact.
            fireSparks.transform.rotation = Quaternion.FromToRotation(Vector3.up, _hit.normal);
            yield return new WaitForSeconds(showParticlesTime);
            fireSparks.transform.position = poolPosition;
        }
        else if(_kind == particlesKind_bloodEffect)
        {
            // Blood effects are handled by BloodManager from the hit data, and this coroutine
            // never waits for them.
            bloodManager.BloodDamage(_hit);
        }
    }

    //animstion methods
    public void Anim_SetInt(Animator _animator, string _parameterName, int _parameterValue)
    {
        _animator.SetInteger(_parameterName,_parameterValue);
    }
    public void Anim_SetBoolOn(Animator _animator, string _boolParameterName)
    {
        _animator.SetBool(_boolParameterName,true);
    }
    public void Anim_SetBoolOff(Animator _animator, string _boolParameterName)
    {
        _animator.SetBool(_boolParameterName,false);
    }
    public void Anim_SetBoolOnAndOff(Animator _animator, string _boolParameterName, float _waitTime)
    {
        // These coroutines run on this component, so the bool is set back to false only if the
        // component stays active for the wait.
        StartCoroutine(Cor_Anim_SetBoolOnAndOff( _animator,  _boolParameterName,  _waitTime));
    }
    private IEnumerator Cor_Anim_SetBoolOnAndOff(Animator _animator, string _boolParameterName, float _waitTime)
    {
        _animator.SetBool(_boolParameterName,true);
        yield return new WaitForSeconds(_waitTime);
        _animator.SetBool(_boolParameterName,false);

    }
}
