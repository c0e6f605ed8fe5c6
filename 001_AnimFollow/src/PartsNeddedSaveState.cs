using System;
using UnityEngine;

/// <summary>
/// Saved weapon parts, indexed by weapon id: the parts owned and the parts a weapon needs before
/// it can be built. On the object tagged "PlayerInformation".
/// </summary>
[Serializable()]
public class PartsNeddedSaveState : MonoBehaviour
{
	public int[] PartsOfWeapons = new int[10];
	public int[] PartsNedeedOfWeapons = new int[10];

	public void AddOnePart(int _weaponID)
	{
		PartsOfWeapons[_weaponID]++;
	}
}
