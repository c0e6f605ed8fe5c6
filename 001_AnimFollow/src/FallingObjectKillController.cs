using UnityEngine;
using System.Collections;

/// <summary>
/// A falling object released by a shot (WorldInteractionObjectManager): while it falls it kills
/// the sniper enemies it hits; once it has come to rest it stops and is frozen.
/// </summary>
public class FallingObjectKillController : MonoBehaviour {

	private Rigidbody _rigidbody;
	private bool isFalling;

	private float minFallTime = 1.0f;
	private float restVelocity = 0.1f;

	void Start () {
		_rigidbody = GetComponent<Rigidbody>();
	}

	public void StartCheckForDisable () {
		isFalling = true;
		StartCoroutine(CheckForDisable());
	}

	IEnumerator CheckForDisable () {
		yield return new WaitForSeconds(minFallTime);

		while(_rigidbody.velocity.magnitude > restVelocity){
			yield return null;
		}

		isFalling = false;
		_rigidbody.isKinematic = true;
	}

	void OnCollisionEnter (Collision collision) {
		if(isFalling){
			SniperEnemy_AI enemy = collision.gameObject.GetComponentInParent<SniperEnemy_AI>();

			if(enemy){
				enemy.ApplyAllDamegeWithRandomForce();
			}
		}
	}
}
