/*
 * Moves a NavMeshAgent enemy sideways toward a target while keeping it turned toward the player's
 * head, and turns the agent's desired velocity into the Animator's Speed and Direction floats.
 * Start disables agent rotation so this script alone sets facing. InitializeStrafe resets the
 * timer and target. UpdateStrafing issues the destination when setTargetDestination is raised and
 * ends the strafe walk after strafeWaitTime. Its timer adds Time.deltaTime, so the timing holds
 * only when it is called once per frame.
 */
using UnityEngine;

public class ShootingEnemy_ComplexStrafing : MonoBehaviour {

	private Transform _transform;
	protected NavMeshAgent agent;
	protected Animator animator;

	public bool setTargetDestination;

	public Transform target;
	private Transform playerTransform;
	public float rightFactor = 1f;
	public float leftFactor = 1f;
	public float startUpFactor = 1f;
	public float endUpFactor = 1f;

	public float speedManual;
	public float directionManual;
	public float findIncrement = 0.1f;
	public float findedAngle;

	private float strafeWaitTime = 5f;
	private float strafeTimer = 0f;

	private ShootingEnemy_AI shootingEnemy_AI;
	private ShootingEnemy_Shooting shootingEnemy_Shooting;

	private bool hasShooted;
	
	private RaycastHit rightHit, leftHit;
	
	public LayerMask layerMask;

	private void Start () {
		_transform = transform;
		agent = GetComponent<NavMeshAgent>();
		animator = GetComponent<Animator>();
		agent.updateRotation = false;
		
		shootingEnemy_AI = GetComponent<ShootingEnemy_AI>();
		shootingEnemy_Shooting = GetComponent<ShootingEnemy_Shooting>();

		playerTransform = GameObject.Find("PlayerHeadForEnemies").transform;
	}

	public void InitializeStrafe(float _strafeTime, Transform _target) {
		strafeTimer = 0f;

		strafeWaitTime = _strafeTime;
		target = _target;

		animator.SetBool("StrafeWalk", true);
	}
	
	public void UpdateStrafing() {
		if(AgentDone()) {
			animator.SetFloat("Speed", 0);
			animator.SetFloat("Direction", 0);
		} else {
			NavAnimationSetup();
		}

		// One-shot flag: it is cleared as soon as the destination is sent, so the agent gets one
		// SetDestination per raise.
		if(setTargetDestination == true) {
			animator.SetBool("StrafeWalk", true);
			setTargetDestination = false;

			agent.SetDestination(target.position);
		}

		strafeTimer += Time.deltaTime;

		// Flips once a third of the strafe time has passed; with strafeWaitTime 5 that is after
		// about 1.67 s. It is reset when the strafe ends.
		if(hasShooted == false && strafeTimer > strafeWaitTime/3) {
			hasShooted = true;
		}

		if(strafeTimer > strafeWaitTime) {
			animator.SetBool("StrafeWalk", false);
			hasShooted = false;
			strafeTimer = 0f;
		}
	}
	
	private void NavAnimationSetup() {
		Vector3 dirToTarget = playerTransform.position - _transform.position;
		dirToTarget.y = _transform.position.y;
		
		Quaternion dirLook = Quaternion.LookRotation(dirToTarget);

		_transform.rotation = dirLook;
		// Keeps only the yaw, so the enemy never pitches or rolls toward the head.
		_transform.eulerAngles = new Vector3(0, _transform.eulerAngles.y, 0);

		// The agent strafes at a speed of 1; a speed of 0 would keep its desired velocity at zero, so
		// it would never start moving.
		agent.speed = 1;

		float angle = FindAngle(_transform.forward, target.position - _transform.position, _transform.up);
		
		findedAngle = angle;

		Debug.DrawLine(_transform.position + Vector3.up, target.position*(angle) + Vector3.up, Color.yellow);

		float speed = 1;
		
		if (angle > 0) 
		{
			// target is on the right
			speed = 1;
		}
		else 
		{
			// it's on the left
			speed = -1;
		}

		// desiredVelocity.normalized.sqrMagnitude is 1 while the agent wants to move and 0 when it
		// does not. Speed is therefore ±1 plus speedManual, or just speedManual when idle. The
		// sign comes from the side of the target.
		animator.SetFloat("Speed", speed*agent.desiredVelocity.normalized.sqrMagnitude + speedManual);

		float direction = 1;

		// A positive dot means the desired motion points to the enemy's right, so Direction
		// becomes +1; otherwise it becomes -1.
		float reverseDot = Vector3.Dot(_transform.right, agent.desiredVelocity);

		if(reverseDot > 0) {
			direction = 1;
		} else {
			direction = -1;
		}
		
		animator.SetFloat("Direction", direction*agent.desiredVelocity.normalized.sqrMagnitude + directionManual);
	}

	/// <summary>
	/// True only after the path is computed and the remaining distance is within stopping distance.
	/// </summary>
	protected bool AgentDone() {
		return !agent.pathPending && AgentStopping();
	}
	
	protected bool AgentStopping()	{
		return agent.remainingDistance <= agent.stoppingDistance;
	}
	
	/// <summary>
	/// Returns a signed angle in radians. Forward (0,0,1) to (1,0,0) gives 90°, the cross product
	/// (0,1,0) agrees with up, so the result is +π/2 ≈ 1.571. A target to the left gives a negative
	/// value. A zero vector returns 0.
	/// </summary>
	private float FindAngle(Vector3 fromVector, Vector3 toVector, Vector3 upVector) {
		if (toVector == Vector3.zero) {
			return 0;
		}
		
		float angle = Vector3.Angle(fromVector, toVector);
		Vector3 normal = Vector3.Cross(fromVector, toVector);
		angle *= Mathf.Sign(Vector3.Dot(normal, upVector));
		angle *= Mathf.Deg2Rad;
		return angle;
	}
}
