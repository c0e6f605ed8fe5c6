using UnityEngine;

/// <summary>
/// Throw attack of the selected throwable, on the throw button ("buttonWeaponDistractionThrow"
/// of ButtonSelectionManager, next to ThrowMeleeButton). Releasing the fire button in throw mode
/// throws the weapon at the aiming point ThrowMeleeButton keeps on the ground: the explosive
/// distraction (id 7) or the equipped melee weapon.
/// </summary>
public class DistractionAttackButton : MonoBehaviour
{
	public GameObject aimingPoint;
	public int explosiveDistractionID = 7;

	private GameObject player;
	private ThrowMeleeButton throwMeleeButton;

	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		throwMeleeButton = GetComponent<ThrowMeleeButton>();
	}

	public void ShootButtonPressed(int _weaponID)
	{
		// Received by ThrowEquippedWeaponManager on the player
		if (_weaponID == explosiveDistractionID)
			player.SendMessage("ThrowExplosiveDistraction", aimingPoint.transform.position);
		else
			player.SendMessage("ThrowDistraction", aimingPoint.transform.position);
	}

	/// <summary>
	/// Leaves throw mode without touching the player animator.
	/// </summary>
	public void ForceExitFromThrowModeWithoutAnimatorModifiers()
	{
		throwMeleeButton.ExplosiveDistractionSelected();
	}
}
