using UnityEngine;

/// <summary>
/// Rewards on the UsefullScripts object: a life or diamonds for a watched ad, diamonds for a store
/// review. Ads are asked of the AdColonyManager beside it, only when one is available.
/// </summary>
public class DoActionsToEarnMoneyManager : MonoBehaviour
{
	public int diamondsForWatchedAd = 1;
	public int diamondsForReview = 10;
	public string reviewPageURL;
	
	private AdColonyManager adColonyManager;
	private PlayerInformation playerInformation;
	private PlayerLivesManager playerLivesManager;
	private SaveGameController saveGameController;
	
	void Start ()
	{
		adColonyManager = GetComponent<AdColonyManager>();
		saveGameController = GetComponent<SaveGameController>();
		GameObject playerInformationGO = GameObject.FindGameObjectWithTag("PlayerInformation");
		playerInformation = playerInformationGO.GetComponent<PlayerInformation>();
		playerLivesManager = playerInformationGO.GetComponent<PlayerLivesManager>();
	}
	
	public void WatchADToEarnLifes ()
	{
		if (adColonyManager.CheckADColonyIsAvailable())
			adColonyManager.RequestVideoADForLifes();
	}
	
	public void AD_WatchedForLifeCompleted ()
	{
		playerLivesManager.GetOneLifeFromWatchingAd();
	}
	
	public void AD_WatchedForDiamonds ()
	{
		playerInformation.totalDiamonds += diamondsForWatchedAd;
		saveGameController.DeleteOldAndSaveGameNow();
	}
	
	// The review page opens and the reward is given once; the prompt is not shown again.
	public void ReviewButtonClickedToEarnDiamonds ()
	{
		Application.OpenURL(reviewPageURL);
		playerInformation.reviewOnStoreDone = true;
		playerInformation.totalDiamonds += diamondsForReview;
		saveGameController.DeleteOldAndSaveGameNow();
	}
	
	// A refusal is final: the prompt is not shown again.
	public void ReviewButtonNoPressed ()
	{
		playerInformation.reviewOnStoreDone = true;
		saveGameController.DeleteOldAndSaveGameNow();
	}
}
