using UnityEngine;

/// <summary>
/// Equipped weapon ids and throwable counters on the equipment page ("MenuEquipmentPage"), read by
/// the fight, throw and selector code. Character writes the equipped ids (0 = nothing equipped);
/// knives and explosive distractions (id 7) are counted here as they are picked and used.
/// </summary>
public class CharacterEquipmentCheck : MonoBehaviour
{
	// Not save data: the save keeps the equipped ids in EquipmentInventoryContentSaveState, whose
	// load re-equips the weapons (and Item.PickUpItem refuses a weapon whose id is listed here).
	[System.NonSerialized] public int fireWeaponIDWeaponEquipped;
	[System.NonSerialized] public int meleeIDWeaponEquipped;
	[System.NonSerialized] public int distractionIDWeaponEquipped;
	public int knivesNumberInInventory;
	public int distraction7NumberInInventory;
	// Uses left of each melee weapon, indexed by weapon id (MeleeWeaponResistanceSave)
	public int[] meleeWeaponResistance = new int[0];

	public void AddOneDistraction7()
	{
		distraction7NumberInInventory++;
	}

	public void SetDistraction7Count(int _count)
	{
		distraction7NumberInInventory = _count;
	}

	public void SetMeleeWeaponResistenceList(int[] _meleeWeaponResistance)
	{
		meleeWeaponResistance = _meleeWeaponResistance;
	}
}
