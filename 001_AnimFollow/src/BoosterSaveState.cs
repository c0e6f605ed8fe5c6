using System;
using UnityEngine;

/// <summary>
/// Saved boosters: each record is one purchased booster and the timer of its effect. A free record
/// has id -1.
/// </summary>
[Serializable()]
public class BoosterSaveState : MonoBehaviour
{
	[Serializable]
	public class PurchasedBooster
	{
		public int id = -1;
		public string name = string.Empty;
		public bool isUsedNow;
		public bool isSospended;
		public bool isInternetTime;
		public DateTime StartTime;
		public DateTime FinishTime;
		public float WaitingTime;
		public TimeSpan RemainingTime;
		public float offlineTimer;
	}

	public PurchasedBooster[] PurchasedBoosterList = new PurchasedBooster[0];
}
