using System;
using UnityEngine;

/// <summary>
/// Saved shop purchases by weapon id (0 = not bought), on the object tagged "PlayerInformation".
/// </summary>
[Serializable()]
public class PurchasedWeaponSave : MonoBehaviour
{
	public int[] PurchasedWeapon = new int[10];

	public void ResetAllPurchasedWeapons()
	{
		for (int i = 0; i < PurchasedWeapon.Length; i++)
		{
			PurchasedWeapon[i] = 0;
		}
	}
}
