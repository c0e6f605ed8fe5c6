using UnityEngine;

/// <summary>
/// Brain-host chip on the Player: while a guard is controlled the stick drives that guard's
/// animator (actualControlledGuardAnimator) and the player cannot be discovered.
/// ReturnToControlPlayer gives the controls back to the player.
/// </summary>
public class TakeControlOfGuardManager : MonoBehaviour
{
	public bool playerCannotBeDiscovered;
	public Animator actualControlledGuardAnimator;

	private LocomotionModeButton locomotionModeButton;

	void Start()
	{
		locomotionModeButton = GameObject.Find("ButtonLocomotionMode").GetComponent<LocomotionModeButton>();
	}

	/// <summary>
	/// The guard's own AI and agent stop while its animator takes the player's controls.
	/// </summary>
	public void TakeControlOfGuard(DoneEnemyAI _guardAI)
	{
		_guardAI.enabled = false;
		_guardAI.nav.enabled = false;
		actualControlledGuardAnimator = _guardAI.GetComponent<Animator>();
		playerCannotBeDiscovered = true;
		locomotionModeButton.SetLocomotionForGuardControl(actualControlledGuardAnimator);
	}

	public void ReturnToControlPlayer()
	{
		if (actualControlledGuardAnimator)
		{
			actualControlledGuardAnimator.SetFloat("Speed", 0);
			actualControlledGuardAnimator.SetFloat("Direction", 0);
			DoneEnemyAI guardAI = actualControlledGuardAnimator.GetComponent<DoneEnemyAI>();
			if (guardAI)
			{
				// Its Update switches the agent back on.
				guardAI.enabled = true;
				guardAI.ResetAllVariablesForBackFromBrainHost();
			}
		}
		actualControlledGuardAnimator = null;
		playerCannotBeDiscovered = false;
		locomotionModeButton.SetLocomotionForPlayerControl();
	}
}
