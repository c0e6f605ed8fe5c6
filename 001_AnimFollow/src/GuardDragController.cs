/*
 * Pulls a ragdoll body toward a hand transform through the SpringJoint on springObject. Initialize
 * stores the hand and the ragdoll Rigidbody, connects it to the joint with spring, damper and
 * maxDistance, and starts DragUpdate. DragUpdate runs once per frame: it moves the kinematic
 * spring object to the hand, sets the anchor and applies drag. It stops when StopDragging clears
 * dragging or the body is gone, then disconnects the joint. Start must run before Initialize so
 * the joint references exist.
 */
using System.Collections;
using UnityEngine;

public class GuardDragController : MonoBehaviour
{
	private Transform dragPointTransform;
	private GameObject toBeDraggedObject;
	private DoneEnemyHealth currentEnemyHealth;
	public GameObject springObject;
	private Rigidbody dragRigidBody;
	private Rigidbody springRigidBody;
	private SpringJoint springJoint;
	private AnimationControllerAndSync animationControllerAndSync;
	private float originalMass;
	private float originalDrag;
	//useful to attach joint to center of mass of the dragged body
	public bool attachToCenterOfMass = false;
	public bool keepRotation = false;
	public bool dragging = false;
	public float spring = 50.0f;
	public float damper = 5.0f;
	public float drag = 10.0f;
	public float angularDrag = 5.0f;
	public float distance = 0.2f;

	void Start()
	{
		springRigidBody = springObject.GetComponent<Rigidbody>();
		springJoint = springObject.GetComponent<SpringJoint>();
		animationControllerAndSync = GetComponent<AnimationControllerAndSync>();
	}

	public void Initialize(GameObject _playerHand, DoneEnemyHealth _enemyHealth)
	{
		dragPointTransform = _playerHand.transform;
		toBeDraggedObject = _enemyHealth.ragdollBody.gameObject;
		dragRigidBody = toBeDraggedObject.GetComponent<Rigidbody>();
		originalMass = dragRigidBody.mass;
		originalDrag = dragRigidBody.drag;
		dragging = true;
		springJoint.connectedBody = dragRigidBody;
		springJoint.spring = spring;
		springJoint.damper = damper;
		springJoint.maxDistance = distance;
		StartCoroutine(DragUpdate());
	}

	public void StopDragging()
	{
		dragging = false;
	}

	IEnumerator DragUpdate()
	{
		// Skips the frame in which Initialize ran before the first pull.
		yield return null;

		while(dragging)
		{
			yield return null;
			// A destroyed Rigidbody compares equal to null in Unity; the guard is then told to
			// stop moving and the loop ends.
			if(dragRigidBody == null)
			{
				animationControllerAndSync.StopMovingGuard();

				break;
			}

			if(springJoint.connectedBody != null)
			{
				springRigidBody.isKinematic = true;
				// The joint object is first placed on the body so the anchor is computed from
				// there, then moved onto the hand further down.
				springJoint.transform.position = dragRigidBody.transform.position;
				if(attachToCenterOfMass)
				{
					// Rotates the center-of-mass offset by this object's transform, adds the body
					// position, then converts the point into the joint's local space.
					Vector3 anchor = transform.TransformDirection(dragRigidBody.centerOfMass) + dragRigidBody.transform.position;
					anchor = springJoint.transform.InverseTransformPoint(anchor);
					springJoint.anchor = anchor;
				}
				else
				{
					springJoint.anchor = Vector3.zero;
				}
				springJoint.connectedBody.drag = drag;
				springJoint.connectedBody.angularDrag = angularDrag;
				springJoint.transform.position = dragPointTransform.position;
			}	
		}

		// Disconnecting leaves the body free once dragging ends or the body disappears.
		springJoint.connectedBody = null;
	}
}
