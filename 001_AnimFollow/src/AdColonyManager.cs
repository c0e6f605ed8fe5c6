/*
 * Routes rewarded-video requests to the AdColonyMain on the same GameObject and, when a video
 * ends, grants the reward that matches the last request. Each Request method sets exactly one of
 * four flags, then asks AdColonyMain to play. AdColonyMain calls VideoFinished back, which acts on
 * the first set flag and then clears them all.
 */
using UnityEngine;

public class AdColonyManager : MonoBehaviour
{

	private AdColonyMain adColonyMain;

	private PlayerLivesManager playerLivesManager;
	private DoActionsToEarnMoneyManager doActionsToEarnMoneyManager;
	private UAdvertisingManager uAdvertisingManager;

	private string adcolonyEndingString = "???";

    private bool diamondsRequest;
	private bool lifeRequest;
	private bool backToLifeRequest;
	private bool loadingRequest;

    void Start()
	{
		uAdvertisingManager = GetComponent<UAdvertisingManager> ();

		doActionsToEarnMoneyManager = GetComponent<DoActionsToEarnMoneyManager> ();

		adColonyMain = GetComponent<AdColonyMain> ();

		// Initialize sets the zone ID that PlayAVideo and CheckAdAvailability query, so it must
		// run before any request.
		adColonyMain.Initialize ();
	}

	public void TEST_RequestVideo()
	{
		adcolonyEndingString = "REQUEST";

		adColonyMain.PlayAVideo ();
	}

	public bool CheckADColonyIsAvailable()
	{
		return adColonyMain.CheckAdAvailability ();
	}

	public void RequestVideoADForLoading()
	{
		diamondsRequest = false;
		
		lifeRequest = false;

		backToLifeRequest = false;
		
		loadingRequest = true;

		adColonyMain.PlayAVideo ();
	}

	public void RequestVideoADForBackToLife()
	{
		diamondsRequest = false;

		lifeRequest = false;

		backToLifeRequest = true;
		
		loadingRequest = false;
		
		adColonyMain.PlayAVideo ();
	}
	
	public void RequestVideoADForLifes()
	{
		diamondsRequest = false;

		lifeRequest = true;

		backToLifeRequest = false;
		
		loadingRequest = false;
		
		adColonyMain.PlayAVideo ();
	}
	
	public void RequestVideoADForDiamonds()
	{
		diamondsRequest = true;

		lifeRequest = false;

		backToLifeRequest = false;
		
		loadingRequest = false;
		
		adColonyMain.PlayAVideo ();
	}
	
	/// <summary>
	/// Flags are checked in this order, and a loading request grants nothing.
	/// </summary>
	public void VideoFinished()
	{
		if (diamondsRequest) 
		{
			doActionsToEarnMoneyManager.AD_WatchedForDiamonds();
		} 
		else if (lifeRequest) 
		{
			doActionsToEarnMoneyManager.AD_WatchedForLifeCompleted();
		} 
		else if (backToLifeRequest) 
		{
			uAdvertisingManager.BackToLifeAdWatchedCallback();
		} 
		else if (loadingRequest) 
		{
		
		}

		// Clearing every flag means a later finish callback with no new request grants no reward.
		diamondsRequest = false;
		lifeRequest = false;
		backToLifeRequest = false;
		loadingRequest = false;
	}
}
