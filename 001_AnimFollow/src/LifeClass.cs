using System;
using UnityEngine;

/// <summary>
/// Timer of the life being regenerated (PlayerLevelManager.life).
/// </summary>
[Serializable]
public class LifeClass
{
	public bool isInternetTime;
	public bool boughtWithDiamonds;
	public bool remainingTimeIsSetted;
	public DateTime StartTime;
	public DateTime FinishTime;
	public TimeSpan RemainingTime;
	public float offlineTimer;
}
