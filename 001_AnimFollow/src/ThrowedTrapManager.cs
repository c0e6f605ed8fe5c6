using UnityEngine;
using System.Collections;

/// <summary>
/// Thrown electric trap. Once it lands it draws the guards in range to it (StealthEnemyCollector);
/// the first guard that touches it gets the shock: killed when the trap kills, otherwise stunned
/// for the stun time. The trap is used up by the shock.
/// </summary>
public class ThrowedTrapManager : MonoBehaviour
{
	public float colliderActivationRetard = 0.1f;
	public float audioVolume = 1;

	private bool throwedWeaponKill;
	private float stunTime = 15;
	private float trapRange = 5;
	private bool landed;
	private bool trapUsed;
	private StealthEnemyCollector stealthEnemyCollector;
	private UsefullResources usefullResources;

	void Start()
	{
		StartCoroutine(ActivateCollisions());
		stealthEnemyCollector = GetComponentInChildren<StealthEnemyCollector>();
		usefullResources = GameObject.FindWithTag("UsefullScripts").GetComponent<UsefullResources>();
	}

	IEnumerator ActivateCollisions()
	{
		yield return new WaitForSeconds(colliderActivationRetard);
		GetComponent<Collider>().enabled = true;
	}

	public void SetThrowedWeaponParameters(bool _killing, float _stunTime, float _range)
	{
		throwedWeaponKill = _killing;
		stunTime = _stunTime;
		// A zero range keeps the default
		if (_range != 0)
			trapRange = _range;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (trapUsed)
			return;

		foreach (ContactPoint contact in collision.contacts)
		{
			GameObject other = contact.otherCollider.gameObject;
			if (other.CompareTag("Enemy") || other.CompareTag("Enemy_Gun_Collider") || other.CompareTag("Enemy_Gun_Collider_Head"))
			{
				DoneEnemyHealth guardHealth = other.GetComponentInParent<DoneEnemyHealth>();
				if (guardHealth)
				{
					ShockGuard(guardHealth, contact);
					return;
				}
			}
			else if (!landed && !other.CompareTag("Player"))
			{
				landed = true;
				AudioSource.PlayClipAtPoint(usefullResources.throwEcelctrikTrapkHitGround, transform.position, audioVolume);
				stealthEnemyCollector.DistractEnemiesAroundThis(trapRange);
			}
		}
	}

	private void ShockGuard(DoneEnemyHealth _guardHealth, ContactPoint _contact)
	{
		trapUsed = true;
		Instantiate(usefullResources.electrickShock, _contact.point, Quaternion.identity);
		AudioSource.PlayClipAtPoint(usefullResources.enemyHitted, transform.position, audioVolume);
		if (throwedWeaponKill)
			_guardHealth.ApplyThrowedWeaponDamage(true, 1000, _contact.normal);
		else
			_guardHealth.StunThisGuard(stunTime);
		stealthEnemyCollector.Disable();
		Destroy(gameObject);
	}
}
