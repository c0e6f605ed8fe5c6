using UnityEngine;

/// <summary>
/// Drives the main-screen rate-app prompt and the cheat-detected, no-internet and connecting
/// screens. Showing any of them turns the interface controllers and map lights off, and hiding it
/// turns them back on.
/// </summary>
public class RateAppScreenManager : MonoBehaviour
{
	#region PUBLIC VARIABLES

	#region MAIN TEXT

	public TextMesh mainRateAppText, yesButtonText, laterButtonText;
	
	#endregion
	
	public string rateAppMainText_ITA, rateAppMainText_ENG, yesText_ITA, yesText_ENG, laterText_ITA, laterText_ENG;
	
	public int enteredInMainScreenLimit = 7;
	
	public GameObject[] mapLights = new GameObject[0];

	#endregion
	
	#region PRIVATE VARIABLES

	private DoActionsToEarnMoneyManager doActionsToEarnMoneyManager; // Script dove definire le azioni da compiere per acquisire diamanti e soldi
	private PlayerInformation playerInformation;
	private InGameTutorialSave inGameTutorialSave;
	private ShopTutorialManager shopTutorialManager;
	public GameObject cheatDetectedScreen;
	public TextMesh cheatDetectedTextMesh;
	string cheatDetectedMainText;
	public string cheatDetectedMain_ITA, cheatDetectedMain_ENG;
	string cheatDetectedForShopText;
	public string cheatDetectedForShopText_ITA, cheatDetectedForShopText_ENG;

	private GetWWWTimeCS getWWWTimeCS;
	public GameObject connectToInternet_ErrorScreen,connectingToInternet_CheckingScreen;

	public GameObject rateAppScreen;
	
	private string languageDetected;
	#endregion
	
	#region START

	private void Awake()
	{
		// The language is matched by its enum name, so only Italian gets the _ITA texts and every
		// other system language gets the _ENG ones.
		languageDetected = Application.systemLanguage.ToString();
		if (languageDetected == "Italian")
		{
			mainRateAppText.text = rateAppMainText_ITA;
			yesButtonText.text = yesText_ITA;
			laterButtonText.text = laterText_ITA;
			
			// CHEAT DETECTED SCREEN
			cheatDetectedMainText = cheatDetectedMain_ITA;
			cheatDetectedForShopText = cheatDetectedForShopText_ITA;
		}
		else
		{
			mainRateAppText.text = rateAppMainText_ENG;
			yesButtonText.text = yesText_ENG;
			laterButtonText.text = laterText_ENG;
			
			// CHEAT DETECTED SCREEN
			cheatDetectedMainText = cheatDetectedMain_ENG;
			cheatDetectedForShopText = cheatDetectedForShopText_ENG;
		}
	} // END AWAKE
	

	private void Start()
	{
		// Each tag must exist in the scene, otherwise the GetComponent call on the null result
		// throws.
		playerInformation = GameObject.FindGameObjectWithTag ("PlayerInformation").GetComponent<PlayerInformation>();
		inGameTutorialSave = GameObject.FindGameObjectWithTag ("PlayerInformation").GetComponent<InGameTutorialSave>();
		doActionsToEarnMoneyManager = GameObject.FindGameObjectWithTag ("UsefullScripts").GetComponent<DoActionsToEarnMoneyManager>();
		getWWWTimeCS = GameObject.FindGameObjectWithTag ("UsefullScripts").GetComponent<GetWWWTimeCS>();
		shopTutorialManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<ShopTutorialManager>();
		
		if (!playerInformation.reviewOnStoreDone)
		{
			// Entries count only once the tutorial allows the rate window, so earlier visits never
			// bring the prompt closer.
			if (inGameTutorialSave.canRateAppWindowsBeShown)
			{
				playerInformation.enteredInMainScreenCounter++;
			} // END SHOP TUTORIAL IS ENDED
			
			// The test is strictly greater, so with the default limit of 7 the prompt first shows
			// on the 8th counted entry. It then shows on every entry until the counter is reset or
			// a review is marked done.
			if (playerInformation.enteredInMainScreenCounter > enteredInMainScreenLimit)
			{
				// SHOW THE RATE SCREEN
				ShowRateScreen(true);
			} // END ENTERED IN MAIN SCREEN > 7
			else
			{
				// DON'T SHOW THE RATE SCREEN
				ShowRateScreen(false);
			} // END ENTERED IN MAIN SCREEN <= 7
		} // END CHECK IF REVIEW ON STORE IS DONE
		else
		{
			// REVIEW SU STORE GIA' EFFETTUATA -> NON MOSTRARE RATEAPP
			ShowRateScreen(false);
		} // END REVIEW ON STORE ALREADY DONE
	} // END START
	
	#endregion
	
	#region GUI BUTTONS
		
	public void RateAppButtonPressed_Yes()
	{
		doActionsToEarnMoneyManager.ReviewButtonClickedToEarnDiamonds();
		
		ShowRateScreen(false);
	} // END RATE APP BUTTON PRESSED YES


	public void RateAppButtonPressed_No()
	{
		doActionsToEarnMoneyManager.ReviewButtonNoPressed();
		
		ShowRateScreen(false);
	} // END RATE APP BUTTON PRESSED NO


	/// <summary>
	/// Later puts the counter back to 0, so the prompt waits another 8 counted entries at the
	/// default limit.
	/// </summary>
	public void RateAppButtonPressed_Later()
	{
		// CHIUDI SCHERMATA
		ResetEnteredInMainScreenTimes();
		
		ShowRateScreen(false);
	} // END RATE APP BUTTON PRESSED LATER
	
	private void ShowRateScreen(bool _show)
	{
		// With the tutorial gate closed, only the rate screen is hidden. Controllers and lights
		// keep their current state.
		if (inGameTutorialSave.canRateAppWindowsBeShown)
		{
			// DISABILITA OGNI CONTROLLER PRESENTE
			shopTutorialManager.EnableEveryInterfaceController(!_show);
			rateAppScreen.SetActive(_show);
			for (int lights = 0; lights < mapLights.Length; lights++)
			{
				mapLights[lights].SetActive(!_show);
			} // END (int lights = 0; lights < mapLights.Length; lights++)
		} // END CHECK IF CAN RATE BOX BE SHOWN EVEN IF THE THRESHOLD IS ABOVE A VALUE
		else
		{
			// NON MOSTRARE
			rateAppScreen.SetActive(false);
		} // END CHECK IF THE SHOP TUTORIAL IS ENDED
	} // END SHOW RATE APP SCREEN


	/// <summary>
	/// Private and called only from CheatOkButtonPressed. It also puts back the main cheat text.
	/// </summary>
	private void ShowCheatDetectedScreen (bool _show)
	{
		cheatDetectedTextMesh.text = cheatDetectedMainText;
		shopTutorialManager.EnableEveryInterfaceController(!_show);
		cheatDetectedScreen.SetActive(_show);
		for (int lights = 0; lights < mapLights.Length; lights++)
		{
			mapLights[lights].SetActive(!_show);
		} // END (int lights = 0; lights < mapLights.Length; lights++)
	} // END CHEAT DETECTED SCREEN


	public void ShowCheatDetectedForShop (bool _show)
	{	
		cheatDetectedTextMesh.text = cheatDetectedForShopText;
		shopTutorialManager.EnableEveryInterfaceController(!_show);
		cheatDetectedScreen.SetActive(_show);
		for (int lights = 0; lights < mapLights.Length; lights++)
		{
			mapLights[lights].SetActive(!_show);
		} // END (int lights = 0; lights < mapLights.Length; lights++)
	} // END CHEAT DETECTED FOR SHOP METHOD
	
	
	/// <summary>
	/// Hides the shared cheat screen whichever text it was showing.
	/// </summary>
	public void CheatOkButtonPressed ()
	{
		ShowCheatDetectedScreen(false);
	} // END CHEAT OK BUTTON PRESSED
	
	#endregion
	
	#region MANAGE RATE APP
	
	public void ResetEnteredInMainScreenTimes()
	{
		playerInformation.enteredInMainScreenCounter = 0;
	} // END RESET ENTERED IN MAIN SCREEN TIMES
	
	#endregion
	
	#region CONNECTION TO INTERNET
	
	/// <summary>
	/// Both branches hide the connecting screen; only the error screen depends on the result. The
	/// error screen is shown last, so the controllers and lights stay off under it.
	/// </summary>
	public void CheckInternetConnectionAvailability()
	{
		if (getWWWTimeCS.CheckIfInternetConnectionIsAvailable())
		{
			Debug.Log("INTERENT IN MAIN SCREEN IS AVAILABLE");
			ShowInteretConnectionError(false);
			ShowConnectingToInternet(false);
		}
		else
		{
			Debug.Log("INTERENT IN MAIN SCREEN IS NOT AVAILABLE");
			ShowConnectingToInternet(false);
			ShowInteretConnectionError(true);
		}
	} // END CHECK INTERNET CONNECTION METHOD
	
	
	public void RetryToConnectButtonPressed ()
	{
		StartCoroutine (RetryToConnectButtonPressedManagement ());
	} // END RETRY TO CONNECT
	
	
	/// <summary>
	/// The first recheck comes after 3 s. If still offline it asks again and waits 6 s more, so the
	/// final check runs 3 s or 9 s after the press.
	/// </summary>
	private System.Collections.IEnumerator RetryToConnectButtonPressedManagement ()
	{
		ShowInteretConnectionError(false);
		ShowConnectingToInternet(true);
		
		getWWWTimeCS.CheckInternetTimeNow();
		yield return new WaitForSeconds(3f);
		if (getWWWTimeCS.CheckIfInternetConnectionIsAvailable())
		{
			Debug.Log("INTERNET IS AVAILABLE IN RECHECK");
		}
		else
		{
			Debug.Log("INTERNET IS NOT AVAILABLE IN RECHECK");
			getWWWTimeCS.CheckInternetTimeNow();
			yield return new WaitForSeconds(6f);
		}
		
		CheckInternetConnectionAvailability();
	} // END RETRY TO CONNECT BUTTON PRESSED MANAGEMENT


	public void ShowInteretConnectionError (bool _show)
	{
		shopTutorialManager.EnableEveryInterfaceController(!_show);
		connectToInternet_ErrorScreen.SetActive(_show);
		for (int lights = 0; lights < mapLights.Length; lights++)
		{
			mapLights[lights].SetActive(!_show);
		} // END (int lights = 0; lights < mapLights.Length; lights++)
	} // END SHOW INTERNET ERROR


	public void ShowConnectingToInternet (bool _show)
	{
		shopTutorialManager.EnableEveryInterfaceController(!_show);
		connectingToInternet_CheckingScreen.SetActive(_show);
		for (int lights = 0; lights < mapLights.Length; lights++)
		{
			mapLights[lights].SetActive(!_show);
		} // END (int lights = 0; lights < mapLights.Length; lights++)
	} // END SHOW CONNECTING TO INTERNET
	
	#endregion
	
} // END CLASSE IN MAIN SCREEN PER LA RICHIESTA DELLA RECENSIONE DELL'APP SUL PLAY STORE
