using UnityEngine;
using System.Collections;

/// <summary>
/// Slow motion on the GameController. A stun animation asks for it through StunCameraController:
/// after the animation's delay the stun clip plays and time slows for bulletTimeDuration real
/// seconds. Guards do not start shooting while it is on.
/// </summary>
public class BulletTimeController : MonoBehaviour
{
	public float bulletTimeScale = 0.2f;
	// Real seconds the slow motion lasts
	public float bulletTimeDuration = 1.0f;

	private bool bulletTimeActive;

	public void ActivateBulletTime_StunMode(float _bulletTimeRetard, AudioClip _clip)
	{
		StartCoroutine(StunBulletTime(_bulletTimeRetard, _clip));
	}

	IEnumerator StunBulletTime(float _bulletTimeRetard, AudioClip _clip)
	{
		yield return new WaitForSeconds(_bulletTimeRetard);

		if (_clip)
			AudioSource.PlayClipAtPoint(_clip, transform.position);

		bulletTimeActive = true;
		Time.timeScale = bulletTimeScale;
		// Scaled time runs slower, so the wait is scaled to last bulletTimeDuration real seconds
		yield return new WaitForSeconds(bulletTimeDuration * bulletTimeScale);
		Time.timeScale = 1;
		bulletTimeActive = false;
	}

	public bool GetBulletTimeState()
	{
		return bulletTimeActive;
	}

	// Sent by DoneLastPlayerSighting once no guard is alerted. Only a stun starts slow motion
	// here, so there is nothing to re-enable.
	public void ReenableBulletTimeForNextDiscovery()
	{
	}
}
