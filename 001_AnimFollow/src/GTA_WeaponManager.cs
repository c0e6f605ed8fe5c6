using UnityEngine;
using System.Collections;

/// <summary>
/// Shot effects of a gun: muzzle flash and bullet trail from trailStart, shot, empty and reload
/// sounds. Used by the guards' guns (OnEnemyAttackStart_LowMode) and by the player's gun through
/// messages.
/// </summary>
public class GTA_WeaponManager : MonoBehaviour
{
	public Transform trailStart;
	public LineRenderer bulletTrail;
	public GameObject muzzleFlash;
	public AudioClip shootClip;
	public AudioClip noAmmoClip;
	public AudioClip reloadClip;
	public float effectTime = 0.05f;

	void Start()
	{
		if (bulletTrail)
			bulletTrail.enabled = false;
		if (muzzleFlash)
			muzzleFlash.SetActive(false);
	}

	// A guard's shot: the trail runs from trailStart toward the hit point for the given distance.
	public void OnEnemyAttackStart_LowMode(Vector3 _hitPoint, float _distance)
	{
		Vector3 end = trailStart.position + (_hitPoint - trailStart.position).normalized * _distance;
		StartCoroutine(ShowShot(end));
	}

	// The player's shot: entry 0 is the end point of the bullet.
	void OnAttackStart(Vector3[] _bulletInfo)
	{
		StartCoroutine(ShowShot(_bulletInfo[0]));
	}

	void NoAmmoSfx()
	{
		AudioSource.PlayClipAtPoint(noAmmoClip, transform.position);
	}

	void ReloadSfx()
	{
		AudioSource.PlayClipAtPoint(reloadClip, transform.position);
	}

	IEnumerator ShowShot(Vector3 _end)
	{
		AudioSource.PlayClipAtPoint(shootClip, trailStart.position);
		if (bulletTrail)
		{
			bulletTrail.SetPosition(0, trailStart.position);
			bulletTrail.SetPosition(1, _end);
			bulletTrail.enabled = true;
		}
		if (muzzleFlash)
			muzzleFlash.SetActive(true);
		yield return new WaitForSeconds(effectTime);
		if (bulletTrail)
			bulletTrail.enabled = false;
		if (muzzleFlash)
			muzzleFlash.SetActive(false);
	}
}
