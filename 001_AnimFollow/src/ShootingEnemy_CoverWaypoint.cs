/*
 * Rates a cover point against the player's head. GetCoverPointInfo measures the distance and casts
 * a ray from enemy eye height over the point; it counts as seeing the player only when the first
 * collider hit is named PlayerHeadForEnemies. The results are stored in the public fields and
 * returned as a snapshot together with the usage flag that SetCoverPointIsUsed sets.
 */
using UnityEngine;

/// <summary>
/// Snapshot of one cover point's values. Later changes on the waypoint do not update it.
/// </summary>
public class ShootingEnemy_CoverPointData {
	public float distanceToPlayer;
	public bool seePlayer;
	public bool someOneIsUsingThis;

	public ShootingEnemy_CoverPointData(float _distanceToPlayer, bool _seePlayer, bool _someOneIsUsingThis) {
		distanceToPlayer = _distanceToPlayer;
		seePlayer = _seePlayer;
		someOneIsUsingThis = _someOneIsUsingThis;
	}
}

public class ShootingEnemy_CoverWaypoint : MonoBehaviour {
	private Transform playerTransform;
	private Transform _transform;

	public float distanceToPlayer;
	public bool seePlayer;

	public bool someOneIsUsingThis;

	public LayerMask coverLayerMask;

	private float enemyEyesHeigth = 1.6f;

	void Start () {
		playerTransform = GameObject.Find("PlayerHeadForEnemies").transform;
		_transform = transform;
	}

	public ShootingEnemy_CoverPointData GetCoverPointInfo () {
		bool seePlayer = false;

		float distanceToPlayer = Vector3.Distance(_transform.position, playerTransform.position);
		// The distance is measured from the base of the point, but the ray starts 1.6 units
		// higher, at eye height.
		Vector3 enemyDirection = playerTransform.position - (_transform.position + Vector3.up*enemyEyesHeigth);

		RaycastHit hit;

		// Only layers in coverLayerMask can block or be hit, so the player's head must be on one
		// of them to be seen.
		if(Physics.Raycast(_transform.position + Vector3.up*enemyEyesHeigth, enemyDirection, out hit, Mathf.Infinity, coverLayerMask)) {
			if(hit.collider.name == "PlayerHeadForEnemies") {
				seePlayer = true;
			}
		}

		this.distanceToPlayer = distanceToPlayer;
		this.seePlayer = seePlayer;

		return new ShootingEnemy_CoverPointData(distanceToPlayer, seePlayer, someOneIsUsingThis);
	}

	public void SetCoverPointIsUsed (bool _used) {
		someOneIsUsingThis = _used;
	}
}
