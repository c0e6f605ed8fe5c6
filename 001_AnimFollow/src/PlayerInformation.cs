using System;
using UnityEngine;

/// <summary>
/// The player's profile on the persistent object tagged "PlayerInformation". The whole object tree
/// (with the other save components beside this one) is what the local and cloud saves store.
/// </summary>
[Serializable()]
public class PlayerInformation : MonoBehaviour
{
	// Money and rewards
	public int totalMoney;
	public int totalDiamonds;
	public int totalSkulls;
	public int startingMoney;
	public int startingDiamonds;

	// Lives
	public int actualNumberOfLives = 5;
	public int maxNumberOfLives = 5;
	public int actualMissingLives;
	public int gettedLifesFromAD;
	public int maxLifesFromAD = 3;

	// Starting values of the player bars, raised by PlayerLevelManager on each level
	public float StartingHealth = 100;
	public float StartingMentalHealth = 100;
	public float StartingStrength = 100;

	// Sniper bullets
	public int sniperNormalBulletsCount;
	public int sniperPerforatingBulletsCount;
	public int sniperExplosiveBulletsCount;
	public int sniperPoisonedBulletsCount;

	// Options
	public int optionQuality = 2;
	public bool optionShadowEnabled = true;
	public int optionPostProcessLevel;
	public bool optionEnableAudio = true;
	public bool optionEnableAutoFire;
	public float optionSwipeSensibility = 1;

	// Rate app and ads
	public bool reviewOnStoreDone;
	public int enteredInMainScreenCounter;
	public int showAdDuringLoadingLimit;

	/// <summary>
	/// Release number of the game that last stamped this save (see ReleaseUpdaterController).
	/// </summary>
	public float gameReleaseVersion;

	/// <summary>
	/// Play time carried with the save; the cloud slot with the longer time wins.
	/// </summary>
	public TimeSpan totalTimePlayed = TimeSpan.Zero;

	public void AddOneGoldSkull()
	{
		totalSkulls++;
	}

	public void ResetMoneyAndDiamondsAtStartingValues()
	{
		totalMoney = startingMoney;
		totalDiamonds = startingDiamonds;
	}
}
