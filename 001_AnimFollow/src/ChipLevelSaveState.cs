using System;
using UnityEngine;

/// <summary>
/// Saved chip state (level and current values of each chip), on the object tagged
/// "PlayerInformation".
/// </summary>
[Serializable()]
public class ChipLevelSaveState : MonoBehaviour
{
	public ChipInformation[] chipInformation;

	/// <summary>
	/// A picked chip raises the level of that chip by one. Sent by UO_Item as a message and called
	/// by EndLevelScreenManager.
	/// </summary>
	public void AddOneChip(int _chipID)
	{
		chipInformation[_chipID].level++;
	}
}
