using System;
using UnityEngine;

/// <summary>
/// State of one brain chip (ChipLevelSaveState.chipInformation[], index = item id - 6): its
/// level, the values of that level and whether it is equipped and running. timerToRecharge counts
/// from activation through effectDuration and then waitTimeToRecharge.
/// </summary>
[Serializable]
public class ChipInformation
{
	// The chips' item ids (6, 7, 8), as shown on the item selector
	public enum ChipKind
	{
		Brain_HackerProtection = 6,
		Camo = 7,
		Ghost = 8
	}

	public int level;
	public float effectDuration;
	public float range;
	public float waitTimeToRecharge;
	public float waitTimeForBrainVision;
	public float timerToRecharge;
	public bool isEquipped;
	public bool isUsingNow;
}
