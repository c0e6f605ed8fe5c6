using System;
using UnityEngine;

/// <summary>
/// Values of one chip for each player level (PlayerLevelManager.chipInformationByLevels), indexed
/// by the player level.
/// </summary>
[Serializable]
public class chipUpgradeInformation
{
	public float[] effectDuration;
	public float[] range;
	public float[] waitTimeToRecharge;
	public float[] waitTimeForBrainVision;
}
