/*
 * Holds the ids of the equipped fire, melee and distraction weapons and two items plus a chip. The
 * ids are exchanged as three-element int arrays in that fixed order, and 0 for melee or
 * distraction is stored as -1.
 */
using UnityEngine;

public class EquippedWeaponAndItems : MonoBehaviour {

	public int equippedFireWeapon;
	public int equippedMeleeWeapon;
	public int equippedDistractionWeapon;
	
	public int equippedItem1;
	public int equippedItem2;
	public int equippedChip;
	
	/// <summary>
	/// Id treated as empty for the melee and distraction slots.
	/// </summary>
	private int zeroCompare = 0;

	/// <summary>
	/// The array needs at least three entries. For example, {5, 0, 2} stores 5, -1, 2; the fire
	/// weapon is copied unchanged.
	/// </summary>
	void SetEquippedWeaponsID(int[] _equippedWeaponsIDList)
	{
		equippedFireWeapon = _equippedWeaponsIDList[0];
		
		if (_equippedWeaponsIDList[1] == zeroCompare)
			equippedMeleeWeapon = -1;
		else
			equippedMeleeWeapon = _equippedWeaponsIDList[1];
		
		if (_equippedWeaponsIDList[2] == zeroCompare)
			equippedDistractionWeapon = -1;
		else
			equippedDistractionWeapon = _equippedWeaponsIDList[2];
	}
	
	/// <summary>
	/// Returns the stored -1 values, so passing the result back to the setter keeps -1 rather than
	/// 0.
	/// </summary>
	public int[] GetEquippedWeaponsID()
	{
		int[] equippedWeaponsIDList = new int[3];
		
		equippedWeaponsIDList[0] = equippedFireWeapon;
		equippedWeaponsIDList[1] = equippedMeleeWeapon;
		equippedWeaponsIDList[2] = equippedDistractionWeapon;
		
		return equippedWeaponsIDList;
	}


	
	/// <summary>
	/// Copies all three ids as given, with no empty-slot mapping.
	/// </summary>
	void SetEquippedItemsID(int[] _equippedItemsIDList)
	{
		equippedItem1 = _equippedItemsIDList[0];
		equippedItem2 = _equippedItemsIDList[1];
		equippedChip = _equippedItemsIDList[2];
	}
	
	public int[] GetEquippedItemsID()
	{
		int[] equippedItemsIDList = new int[3];
		
		equippedItemsIDList[0] = equippedItem1;
		equippedItemsIDList[1] = equippedItem2;
		equippedItemsIDList[2] = equippedChip;
		
		return equippedItemsIDList;
	}
	
	
	
	
	
	public void SetFireGunIfNoWeaponEquipped()
	{
		// Ids below 1, such as 0 or -1, become 1.
		if (equippedFireWeapon < 1)
			equippedFireWeapon = 1;
	}
}
