using UnityEngine;

/// <summary>
/// The walking teddy bear inside the thrown teddy (ThrowedTeddyBearManager): it walks on the
/// ground to its waypoint, marked by destination particles until it explodes.
/// </summary>
public class TeddyBearMotionController : MonoBehaviour
{
	public float walkSpeed = 1.0f;
	public GameObject destinationParticlesSource;

	private GameObject destinationParticles;
	private Vector3 nextWaypoint;
	private bool walking;

	public void SetNextWaypoint(Vector3 _waypoint)
	{
		nextWaypoint = _waypoint;
		walking = true;
		if (destinationParticlesSource)
			destinationParticles = Instantiate(destinationParticlesSource, _waypoint, Quaternion.identity) as GameObject;
	}

	void Update()
	{
		if (!walking)
			return;

		Vector3 target = new Vector3(nextWaypoint.x, transform.position.y, nextWaypoint.z);
		if (target != transform.position)
			transform.rotation = Quaternion.LookRotation(target - transform.position);
		transform.position = Vector3.MoveTowards(transform.position, target, walkSpeed * Time.deltaTime);
		if (transform.position == target)
			walking = false;
	}

	public void DestroyDestinationParticles()
	{
		if (destinationParticles)
			Destroy(destinationParticles);
	}
}
