using UnityEngine;

/// <summary>
/// Drives an animator's "Speed" and "Direction" parameters from a desired speed and angle, damped
/// so the blend trees change smoothly.
/// </summary>
public class Locomotion
{
	public float speedDampTime = 0.1f;
	public float directionDampTime = 0.2f;

	private Animator animator;
	private int speedId;
	private int directionId;

	public Locomotion(Animator _animator)
	{
		animator = _animator;
		speedId = Animator.StringToHash("Speed");
		directionId = Animator.StringToHash("Direction");
	}

	public void Do(float _speed, float _direction)
	{
		animator.SetFloat(speedId, _speed, speedDampTime, Time.deltaTime);
		animator.SetFloat(directionId, _direction, directionDampTime, Time.deltaTime);
	}
}
