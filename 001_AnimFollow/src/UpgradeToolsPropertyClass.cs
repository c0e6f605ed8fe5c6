using System;
using UnityEngine;

/// <summary>
/// Timer of one tool upgrade in CreateItemManager (upgradeItemToolsProperty[],
/// upgradeWeaponToolsProperty[], one per tool level): started at StartTime, done at FinishTime
/// (internet time) or when offlineTimer passes RemainingTime without a connection. The diamond
/// price finishes it at once in the shop bar, in share of the time left.
/// </summary>
[Serializable]
public class UpgradeToolsPropertyClass
{
	public float upgradeWaitTimeSeconds;
	public int upgradeDiamondsCost;
	public bool isInternetTime;
	public bool boughtWithDiamond;
	public DateTime StartTime;
	public DateTime FinishTime;
	public TimeSpan RemainingTime;
	public float offlineTimer;
}
