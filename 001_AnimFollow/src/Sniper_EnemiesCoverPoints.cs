/*
 * CoverPointData pairs a distance to the player with a line-of-sight flag. In Start,
 * Sniper_EnemiesCoverPoints caches its own transform and the transform of the object named
 * PlayerHeadForEnemies.
 */
using UnityEngine;

public class CoverPointData
{
	public float distanceToPlayer;
	public bool seePlayer;

	public CoverPointData(float _distanceToPlayer,bool _seePlayer)
	{
		distanceToPlayer = _distanceToPlayer;
		seePlayer = _seePlayer;
	}
}

public class Sniper_EnemiesCoverPoints : MonoBehaviour 
{
	private Transform playerTransform;
	private Transform _transform;
	public float distanceToPlayer;
	public bool seePlayer;

	public LayerMask coverLayerMask;

	private float enemyEyesHeigth = 10.0f;

	// Use this for initialization
	void Start () 
	{
		playerTransform = GameObject.Find("PlayerHeadForEnemies").transform;
		_transform = transform;
	}

}
