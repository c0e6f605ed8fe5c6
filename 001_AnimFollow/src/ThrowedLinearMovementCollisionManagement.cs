/*
 * Handles the hit of a thrown weapon that moves in a straight line. ThrowWithAnim calls
 * SetThrowedWeaponParameters right after spawning it. Start then finds the child
 * StealthEnemyCollector and the scene helpers, and enables the collider after
 * colliderActivationRetard. CollisionHappened acts only on the first hit: it kills or stuns a
 * guard, damages a shooting enemy, or sends every guard in the collector's list to the hit point.
 * After any of these it plays one sound and disables the collector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class ThrowedLinearMovementCollisionManagement : MonoBehaviour
{
	private StealthEnemyCollector stealthEnemyCollector;
	bool hasJustCollided;
	SphereCollider sphereCollider;
	bool throwedWeaponKill;
	private Transform _transform;
	public float colliderActivationRetard = 0.1f;
	public bool audioPlayed;
	
	public float destoryObjectWaitTime = 10;
	AudioClip hitEnemyAudioClip; 
	AudioClip hitSomethingAudioClip; 
	UsefullResources usefullResources;
	
	private PlayerEnemySight_Optim playerEnemySight_Optim;
	/// <summary>
	/// Kept at 15 when SetThrowedWeaponParameters is never called.
	/// </summary>
	private float stunTime = 15;
	
	public string hitSomethingAudioEffectName = "Audio/AmbientInteraction/MeleeThrowedHit";
	public float audioVolume = 0.6f;
	
	
	void Start()
	{
		_transform = transform;
		StartCoroutine(ActivateCollisions());
		stealthEnemyCollector = GetComponentInChildren<StealthEnemyCollector>();
		sphereCollider = GetComponentInChildren<SphereCollider>();
		playerEnemySight_Optim = GameObject.Find("PlayerSphereCollider").GetComponent<PlayerEnemySight_Optim>();
		usefullResources = GameObject.FindWithTag("UsefullScripts").GetComponent<UsefullResources>();
		
		hitEnemyAudioClip = usefullResources.enemyHitted;
		// A field of UsefullResources by that name, else a Resources path.
		hitSomethingAudioClip = usefullResources.AudioClipNamed(hitSomethingAudioEffectName);
	}
	
	public void CollisionHappened(RaycastHit _hitInfo)
	{
		// hasJustCollided is never reset, so only the first reported hit takes effect.
		if(!hasJustCollided)
		{
		// Enemy body and gun colliders are all treated as a hit on the guard whose health sits on
		// a parent. A killing weapon deals its damage; any other stuns the guard for stunTime.
		if(_hitInfo.collider.gameObject.CompareTag("Enemy") || _hitInfo.collider.gameObject.CompareTag("Enemy_Gun_Collider") || _hitInfo.collider.gameObject.CompareTag("Enemy_Gun_Collider_Head"))
		{
			if(throwedWeaponKill)
				_hitInfo.collider.gameObject.GetComponentInParent<DoneEnemyHealth>().ApplyThrowedWeaponDamage(throwedWeaponKill, 1000, _hitInfo.normal);
			else
				_hitInfo.collider.gameObject.GetComponentInParent<DoneEnemyHealth>().StunThisGuard(stunTime);

			// Alerts about the hit point whether the guard was killed or stunned.
			playerEnemySight_Optim.EnemyAlarmedForSomethingHappened(_hitInfo.point);
			
			hasJustCollided = true;
			
			if(!audioPlayed)
			{
				audioPlayed = true;
				AudioSource.PlayClipAtPoint(hitEnemyAudioClip, _transform.position, audioVolume);
			}
			
			stealthEnemyCollector.Disable();
		}
		else if(_hitInfo.collider.gameObject.CompareTag("ShootingEnemy"))
		{
			// A weapon that does not kill only makes the enemy flinch; only a kill removes the weapon later.
			_hitInfo.collider.gameObject.GetComponent<ShootingEnemy_Health>().ApplyThrowedWeaponDamage(throwedWeaponKill, 1000, _hitInfo.normal);
			hasJustCollided = true;
			
			if(!audioPlayed)
			{
				audioPlayed = true;
				AudioSource.PlayClipAtPoint(hitEnemyAudioClip, _transform.position, audioVolume);
			}
			
			stealthEnemyCollector.Disable();
			if(throwedWeaponKill)
				StartCoroutine(TimedDestroy(destoryObjectWaitTime));
		}
		else if(!_hitInfo.collider.gameObject.CompareTag("Player"))
		{
			// A hit on anything other than the player sends each guard now inside the collector's
			// sphere to the hit point.
			for(int i = 0; i < stealthEnemyCollector.enemiesList.Count; i++){
				stealthEnemyCollector.enemiesList[i].EnemyDistracted(_hitInfo.point);
			}

			
			hasJustCollided = true;
			
			if(!audioPlayed)
			{
				audioPlayed = true;
				AudioSource.PlayClipAtPoint(hitSomethingAudioClip, _transform.position, audioVolume);
			}
			stealthEnemyCollector.Disable();
		}
		}
	}
	
	void PlayAudioClip(AudioClip clip)
	{
		AudioSource.PlayClipAtPoint(clip, transform.position);
	}
	
	IEnumerator ActivateCollisions()
	{
		// The collider stays off for colliderActivationRetard seconds (0.1 by default) after
		// Start.
		yield return new WaitForSeconds(colliderActivationRetard);
		GetComponent<Collider>().enabled = true;
	}
	
	public void SetThrowedWeaponParameters(bool _killing, float _stunTime, float _range)
	{
		throwedWeaponKill = _killing;
		stunTime = _stunTime;
		
		if(_range != 0)//just set the range if we know it
		{
			// Looked up here because this runs right after Instantiate, before Start has set
			// sphereCollider. A range of 0 keeps the prefab's radius.
			sphereCollider = GetComponentInChildren<SphereCollider>();
			sphereCollider.radius = _range;
		}
		
	}
	
	IEnumerator TimedDestroy(float _waitTime)
	{
		// Only started after hitting a shooting enemy with a killing weapon.
		yield return new WaitForSeconds(_waitTime);
		
		Destroy(gameObject);
		
	}
}
