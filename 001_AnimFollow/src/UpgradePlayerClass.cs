using System;
using UnityEngine;

/// <summary>
/// One player-level upgrade step (PlayerLevelManager.upgradePlayerValues): its price, its wait
/// time and the timer of the running upgrade.
/// </summary>
[Serializable]
public class UpgradePlayerClass
{
	public int upgradeCost;
	public int upgradeDiamondsCost;
	public float upgradeWaitTimeSeconds;
	public string upgradeWaitTimeString;

	public bool isInternetTime;
	public bool boughtWithDiamond;
	public DateTime StartTime;
	public DateTime FinishTime;
	public TimeSpan RemainingTime;
	public float offlineTimer;
}
