using System;
using UnityEngine;

/// <summary>
/// Saved resistance (uses left) and stun time of each melee weapon, indexed by weapon id, on the
/// object tagged "PlayerInformation".
/// </summary>
[Serializable()]
public class MeleeWeaponResistanceSave : MonoBehaviour
{
	public int[] meleeWeaponResistance = new int[10];
	public float[] meleeWeaponStunTimeFloat = new float[10];

	public void ResetAllPurchasedResistanceAndStunTime()
	{
		for (int i = 0; i < meleeWeaponResistance.Length; i++)
		{
			meleeWeaponResistance[i] = 0;
		}
		for (int i = 0; i < meleeWeaponStunTimeFloat.Length; i++)
		{
			meleeWeaponStunTimeFloat[i] = 0;
		}
	}
}
