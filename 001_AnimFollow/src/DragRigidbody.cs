using UnityEngine;

/// <summary>
/// Added by RagdollDragManager to a ragdoll part hit by a touch: while it exists the part's
/// rigidbody hangs on a spring that follows the finger, at the distance where it was picked.
/// Removing the component lets the part go.
/// </summary>
public class DragRigidbody : MonoBehaviour
{
	public float spring = 50.0f;
	public float damper = 5.0f;
	public float drag = 10.0f;
	public float angularDrag = 5.0f;
	public float distance = 0.2f;

	private Rigidbody body;
	private SpringJoint springJoint;
	private Camera dragCamera;
	private float dragDistance;
	private float oldDrag;
	private float oldAngularDrag;

	void Start()
	{
		dragCamera = Camera.main;
		body = GetComponentInParent<Rigidbody>();

		GameObject dragger = new GameObject("Rigidbody dragger");
		dragger.AddComponent<Rigidbody>().isKinematic = true;
		dragger.transform.position = body.position;
		springJoint = dragger.AddComponent<SpringJoint>();
		springJoint.spring = spring;
		springJoint.damper = damper;
		springJoint.maxDistance = distance;
		springJoint.connectedBody = body;

		dragDistance = Vector3.Distance(dragCamera.transform.position, body.position);
		oldDrag = body.drag;
		oldAngularDrag = body.angularDrag;
		body.drag = drag;
		body.angularDrag = angularDrag;
	}

	void Update()
	{
		Ray ray = dragCamera.ScreenPointToRay(Input.mousePosition);
		springJoint.transform.position = ray.GetPoint(dragDistance);
	}

	void OnDestroy()
	{
		if (body)
		{
			body.drag = oldDrag;
			body.angularDrag = oldAngularDrag;
		}
		if (springJoint)
			Destroy(springJoint.gameObject);
	}
}
