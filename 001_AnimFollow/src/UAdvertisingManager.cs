using UnityEngine;

/// <summary>
/// Video ads on the UsefullScripts object, played through the AdColonyManager beside it: one ad
/// during loading every showAdDuringLoadingLimit mission starts, ads to come back to life, and the
/// ad that doubles a level's earnings. Each is shown only when an ad is available.
/// </summary>
public class UAdvertisingManager : MonoBehaviour
{
	private AdColonyManager adColonyManager;
	private AdColonyMain adColonyMain;
	private PlayerInformation playerInformation;
	private int loadingsSinceLastAd = 0;
	
	void Start ()
	{
		adColonyManager = GetComponent<AdColonyManager>();
		adColonyMain = GetComponent<AdColonyMain>();
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
	}
	
	public bool CheckAdvertisingAvailability ()
	{
		return adColonyManager.CheckADColonyIsAvailable();
	}
	
	public void ShowAdDuringLoading ()
	{
		loadingsSinceLastAd++;
		if (loadingsSinceLastAd >= playerInformation.showAdDuringLoadingLimit && CheckAdvertisingAvailability())
		{
			loadingsSinceLastAd = 0;
			adColonyManager.RequestVideoADForLoading();
		}
	}
	
	public void BackToLifeButtonPressed_WatchAd ()
	{
		if (CheckAdvertisingAvailability())
			adColonyManager.RequestVideoADForBackToLife();
	}
	
	// Called when a back-to-life ad has been watched to the end.
	public void BackToLifeAdWatchedCallback ()
	{
		GameObject.FindGameObjectWithTag("GameController").GetComponent<BackToLifeScreenManager>().BackToLifeAdWatched();
	}
	
	public void WatchUADForDoubleEarnings ()
	{
		if (CheckAdvertisingAvailability())
		{
			AdColony.OnVideoFinished += DoubleEarningsAdWatched;
			adColonyMain.PlayAVideo();
		}
	}
	
	// Called when the double-earnings ad has been watched to the end.
	void DoubleEarningsAdWatched (bool ad_was_shown)
	{
		AdColony.OnVideoFinished -= DoubleEarningsAdWatched;
		GameObject.FindGameObjectWithTag("GameController").GetComponent<EndLevelController>().GetEndLevelScreenManagerReference().AdWatchedForDoubleEarningCompleted();
	}
}
