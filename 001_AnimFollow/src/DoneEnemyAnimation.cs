using UnityEngine;
using System.Collections;

/// <summary>
/// Turns the guard and feeds its animator from the nav agent. The moving kind decides where the
/// guard looks while it walks: along the path, at the player, at its personal sighting or around.
/// </summary>
public class DoneEnemyAnimation : MonoBehaviour
{
	public enum GuardMovingKind
	{
		Normal,
		StrafingLookAtPlayer,
		StrafingLookAtPersonalSight,
		StrafingLookingAround,
		StrafingLookAtPath
	}

	public GuardMovingKind guardMovingKind;
	public int animationGesturesID_PickFromGroundAndDontKnow = 1;
	public float turnSmoothing = 5f;
	public float lookAroundSpeed = 45f;	// Degrees per second while looking around
	public float gestureTime = 0.25f;

	private Transform _transform;
	private NavMeshAgent nav;
	private Animator anim;
	private DoneEnemySight enemySight;
	private Transform player;
	private Locomotion locomotion;
	private bool isTurning;

	// Called by DoneEnemyAI.Awake, before this component's own messages.
	public void Initialize()
	{
		_transform = transform;
		nav = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		enemySight = GetComponent<DoneEnemySight>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		locomotion = new Locomotion(anim);
		// The guard's facing is set here, so it can strafe while the agent moves it.
		nav.updateRotation = false;
	}

	public void ManageLocomotionAnimation()
	{
		Vector3 velocity = nav.desiredVelocity;

		switch (guardMovingKind)
		{
		case GuardMovingKind.Normal:
			TurnTowards(velocity);
			break;
		case GuardMovingKind.StrafingLookAtPlayer:
			TurnTowards(player.position - _transform.position);
			break;
		case GuardMovingKind.StrafingLookAtPersonalSight:
			TurnTowards(enemySight.personalLastSighting - _transform.position);
			break;
		case GuardMovingKind.StrafingLookingAround:
			_transform.Rotate(0f, lookAroundSpeed * Time.deltaTime, 0f);
			break;
		case GuardMovingKind.StrafingLookAtPath:
			TurnTowards(nav.destination - _transform.position);
			break;
		}

		// Speed and angle of the movement relative to where the guard faces.
		Vector3 localVelocity = _transform.InverseTransformDirection(velocity);
		float angle = Mathf.Atan2(localVelocity.x, localVelocity.z) * Mathf.Rad2Deg;
		locomotion.Do(velocity.magnitude, velocity.sqrMagnitude > 0.01f ? angle : 0f);
	}

	// While waiting on a waypoint the guard turns to the waypoint's forward.
	public void LookWaypointForward(Transform _waypoint)
	{
		TurnTowards(_waypoint.forward);
	}

	public void GuardLookAt(Vector3 _point)
	{
		TurnTowards(_point - _transform.position);
	}

	public void ResetTurningState()
	{
		isTurning = false;
		anim.SetBool("Turning", false);
	}

	public void SetGuardGesturesAnimation(int _gestureID)
	{
		StartCoroutine(PlayGesture(_gestureID));
	}

	IEnumerator PlayGesture(int _gestureID)
	{
		anim.SetInteger("GestureID", _gestureID);
		yield return new WaitForSeconds(gestureTime);
		anim.SetInteger("GestureID", 0);
	}

	void TurnTowards(Vector3 _direction)
	{
		_direction.y = 0f;
		if (_direction.sqrMagnitude < 0.0001f)
		{
			if (isTurning)
				ResetTurningState();
			return;
		}
		Quaternion targetRotation = Quaternion.LookRotation(_direction);
		_transform.rotation = Quaternion.Slerp(_transform.rotation, targetRotation, turnSmoothing * Time.deltaTime);
		// The turning animation plays while more than 10 degrees are left.
		bool turning = Quaternion.Angle(_transform.rotation, targetRotation) > 10f;
		if (turning != isTurning)
		{
			isTurning = turning;
			anim.SetBool("Turning", turning);
		}
	}
}
