using UnityEngine;

/// <summary>
/// What one mission asks for, shown on its confirmation screen.
/// </summary>
[System.Serializable]
public class RequiredForMission
{
	public RequiredWeaponKind[] requiredWeapons = new RequiredWeaponKind[0];
	public RequiredItemKind[] requiredItems = new RequiredItemKind[0];
	public RequiredPlayerLevels requiredPlayerLevel = RequiredPlayerLevels.None;
}
