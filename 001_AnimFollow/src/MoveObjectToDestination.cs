using UnityEngine;

/// <summary>
/// Thrown fire axe flying in a straight line to its destination, turned to the player's yaw. What
/// its path meets is passed to the ThrowedLinearMovementCollisionManagement of its children and
/// the axe sticks there; a hit guard keeps it, a forced stop lets it fall with physics.
/// </summary>
public class MoveObjectToDestination : MonoBehaviour
{
	public float speed = 30;
	public LayerMask collisionLayerMask = -1;

	private Vector3 destination;
	private bool moving;
	private Rigidbody body;
	private ThrowedLinearMovementCollisionManagement collisionManagement;

	public void Initialize(Vector3 _destination, float _yaw)
	{
		destination = _destination;
		transform.eulerAngles = new Vector3(0, _yaw, 0);
		body = GetComponent<Rigidbody>();
		if (body)
			body.isKinematic = true;
		collisionManagement = GetComponentInChildren<ThrowedLinearMovementCollisionManagement>();
		moving = true;
	}

	void Update()
	{
		if (!moving)
			return;

		Vector3 next = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
		Vector3 step = next - transform.position;

		RaycastHit hit;
		if (step != Vector3.zero && FirstHitOnPath(step, out hit))
		{
			moving = false;
			transform.position = hit.point;
			collisionManagement.CollisionHappened(hit);
			return;
		}

		transform.position = next;
		if (next == destination)
			ForcedStopMovingEnablingPhysics();
	}

	private bool FirstHitOnPath(Vector3 _step, out RaycastHit _firstHit)
	{
		_firstHit = new RaycastHit();
		bool found = false;
		RaycastHit[] hits = Physics.RaycastAll(transform.position, _step.normalized, _step.magnitude, collisionLayerMask);
		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].collider.isTrigger || hits[i].transform.IsChildOf(transform) || hits[i].collider.CompareTag("Player"))
				continue;
			if (!found || hits[i].distance < _firstHit.distance)
			{
				_firstHit = hits[i];
				found = true;
			}
		}
		return found;
	}

	/// <summary>
	/// The axe stops inside the hit guard and moves with it.
	/// </summary>
	public void HittedEnemy(ContactPoint _contact)
	{
		moving = false;
		transform.position = _contact.point;
		transform.parent = _contact.otherCollider.transform;
	}

	public void ForcedStopMovingEnablingPhysics()
	{
		moving = false;
		if (body)
		{
			body.isKinematic = false;
			body.useGravity = true;
		}
	}
}
