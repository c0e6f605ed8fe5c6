using UnityEngine;

/// <summary>
/// Touch control shown in the world and turned toward the player camera: on a guard
/// ("TouchControl_StealthEnemyAttack") a tap stuns the guard, kills a stunned guard with a knife
/// or starts dragging the body; on a hide place it counts the bodies hidden there.
/// </summary>
public class TouchControlFacePlayer : MonoBehaviour
{
	public enum GuardButtonInteractionState
	{
		MoveAround,
		Dragging
	}

	public GuardButtonInteractionState guardButtonInteractionState = GuardButtonInteractionState.MoveAround;
	public int hiddenDeadBodies;

	private AnimationControllerAndSync animationControllerAndSync;
	private DoneEnemyHealth guardHealth;
	private Animator guardAnimator;
	private Transform playerCameraTransform;

	void Start()
	{
		animationControllerAndSync = GameObject.FindGameObjectWithTag("Player").GetComponent<AnimationControllerAndSync>();
		playerCameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
		guardHealth = GetComponentInParent<DoneEnemyHealth>();
		if (guardHealth)
			guardAnimator = guardHealth.GetComponent<Animator>();
	}

	void LateUpdate()
	{
		transform.rotation = Quaternion.LookRotation(transform.position - playerCameraTransform.position);
	}

	/// <summary>
	/// Tap on the guard's control: what the player does depends on the guard's state.
	/// </summary>
	public void SetAnimationContAndSyncParameter()
	{
		switch (guardHealth.guardHealthStatus)
		{
		case DoneEnemyHealth.GuardHealthStatus.Alive:
			if (animationControllerAndSync.StealthAttackAvailable())
				animationControllerAndSync.StartStunGuard(guardAnimator, guardHealth);
			break;
		case DoneEnemyHealth.GuardHealthStatus.BeingStunned:
			if (animationControllerAndSync.KnivesAvailable())
				animationControllerAndSync.StartKillGuard(guardAnimator, guardHealth);
			else
				StartDragging();
			break;
		case DoneEnemyHealth.GuardHealthStatus.Dead:
			StartDragging();
			break;
		}
	}

	private void StartDragging()
	{
		if (guardButtonInteractionState == GuardButtonInteractionState.MoveAround)
		{
			guardButtonInteractionState = GuardButtonInteractionState.Dragging;
			animationControllerAndSync.StartMovingGuard(guardHealth, this);
		}
	}

	public void SetGuardButtonInteractionState(GuardButtonInteractionState _state)
	{
		guardButtonInteractionState = _state;
	}

	public void AddDeadBodyToThisHidePlace()
	{
		hiddenDeadBodies++;
	}
}
