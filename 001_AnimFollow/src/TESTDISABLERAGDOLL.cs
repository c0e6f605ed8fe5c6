using UnityEngine;

/// <summary>
/// Strips the ragdoll from this character and disables the ragdoll scripts.
/// </summary>
public class TESTDISABLERAGDOLL : MonoBehaviour
{
	// REFERIMENTI AGLI SCRIPT
	public FallController fallController;
	public FallRagdollHelper fallRagdollHelper;

	void Start ()
	{
		// OTTENGO I RIFERIMENTI AI
		// RIGIDBODIES E JOINTS (JOINTS SOLO PER ELIMINARE IL RAGDOLL E ATTIVA LE LEGGI FISICHE
		// MA SENZA RAGDOLL )
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		CharacterJoint[] jointes = GetComponentsInChildren<CharacterJoint>();
		// Joints go first since each CharacterJoint depends on a Rigidbody.
		for (int jt = 0; jt < jointes.Length; jt++)
		{
			Destroy(jointes[jt]);
		} // END FOR JOINTS
		
		for (int rb = 0; rb < rigidbodies.Length; rb++)
		{
			Destroy(rigidbodies[rb]);
		} // END FOR RIGIDBODIES
		
		fallController = GetComponent<FallController>();
		fallRagdollHelper = GetComponent<FallRagdollHelper>();
		// DISABILITA GLI SCRIPTS
		fallController.enabled = false;
		fallRagdollHelper.enabled = false;
	}
}
