/*
 * Localises and drives the life-refill popups. Awake picks Italian or English for every button and
 * message from the inspector strings, and the public Show methods then toggle the confirmation
 * popup and the shared result screen. SetButtonsText takes the missing-life count from
 * PlayerInformation and the per-life price from PlayerLevelManager, both found on the object
 * tagged PlayerInformation, and shows their product as the diamond cost. Awake must run before any
 * Show call, because the language and the runtime-only message strings are filled in there.
 */
using UnityEngine;

public class LifeButtonsManager : MonoBehaviour {

	public TextMesh yesButtonTextMesh;
	public string yesButtonTextITA;
	public string yesButtonTextENG;
	
	public TextMesh buyButtonTextMesh;
	public string buyButtonTextITA;
	public string buyButtonTextENG;
	
	public TextMesh watchButtonTextMesh;
	public string watchButtonTextITA;
	public string watchButtonTextENG;
	
	public TextMesh confirmPurchaseTextMesh;
	public string confirmPurchaseTextITA;
	public string confirmPurchaseTextENG;
	
	public TextMesh diamondsCounterTextMesh;
	/// <summary>
	/// Runtime-only text in the chosen language, set only in Awake and used by SetButtonsText when
	/// the buy button was not pressed.
	/// </summary>
	string videoAdNotPossibleText;
	public string videoAdNotPossibleTextITA;
	public string videoAdNotPossibleTextENG;
	
	public GameObject lifeCompleteScreen_GO;
	public TextMesh backTextMesh;
	public string backButtonText;
	public string backButtonTextITA;
	public string backButtonTextENG;
	public TextMesh lifeCompleteTextMesh;
	string lifeCompleteText;
	public string lifeCompleteTextITA;
	public string lifeCompleteTextENG;
	
	public TextMesh lifeMainMessageTextMesh;
	string llifeMainMessage;
	public string lifeMainMessageTextITA = "Guarda la pubblicità\no usa i diamanti\nper ricevere\ndel coraggio!";
	public string lifeMainMessageTextENG = "Watch advertisement\nor use diamonds\nto receive\n some braveness!";
	string noDiamondsAvailableText;
	public string noDiamondsAvailableTextITA;
	public string noDiamondsAvailableTextENG;

	int numberOfDiamondsToDisplay;
	
	public GameObject lifeScreenConfirmation_GO;
	
	PlayerInformation playerInformation;
	PlayerLevelManager playerLevelManager;
	PlayerLivesManager playerLivesManager;

	string detectedLanguage;

	
	void Awake()
	{
		// Only the exact enum name "Italian" selects the ITA strings; every other system language,
		// unknown included, falls back to English.
		detectedLanguage = Application.systemLanguage.ToString();
		// All three components are looked up on the same tagged object; if no object carries the
		// tag, FindGameObjectWithTag returns null and these lines throw.
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		playerLevelManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLevelManager>();
		playerLivesManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLivesManager>();	
		
		lifeCompleteScreen_GO.SetActive(false);
		
		if(detectedLanguage == "Italian")
		{
			yesButtonTextMesh.text = yesButtonTextITA;
			buyButtonTextMesh.text = buyButtonTextITA;
			watchButtonTextMesh.text = watchButtonTextITA;
			confirmPurchaseTextMesh.text = confirmPurchaseTextITA;
			videoAdNotPossibleText = videoAdNotPossibleTextITA;
			backButtonText =  backButtonTextITA;
			backTextMesh.text = backButtonTextITA;
			lifeCompleteTextMesh.text = lifeCompleteTextITA;
			lifeMainMessageTextMesh.text = lifeMainMessageTextITA;
			lifeCompleteText = lifeCompleteTextITA;
			noDiamondsAvailableText = noDiamondsAvailableTextITA;
		}
		else
		{
			yesButtonTextMesh.text = yesButtonTextENG;
			buyButtonTextMesh.text = buyButtonTextENG;
			watchButtonTextMesh.text = watchButtonTextENG;
			confirmPurchaseTextMesh.text = confirmPurchaseTextENG;
			videoAdNotPossibleText = videoAdNotPossibleTextENG;
			backButtonText =  backButtonTextENG;
			backTextMesh.text = backButtonTextENG;		
			lifeCompleteTextMesh.text = lifeCompleteTextENG;
			lifeMainMessageTextMesh.text = lifeMainMessageTextENG;
			lifeCompleteText = lifeCompleteTextENG;
			noDiamondsAvailableText = noDiamondsAvailableTextENG;
		}
	}

	void Start () {

		// Missing lives are not recomputed on the title screen; elsewhere this refreshes the count
		// that SetButtonsText multiplies into a price.
		if(Application.loadedLevelName != "TitleScreen")
			playerLivesManager.CalculateMissingLives();
		
		// The confirmation object is hidden here only when assigned, while
		// ShowLifeScreenConfirmation activates it without a check.
		if(lifeScreenConfirmation_GO)
			lifeScreenConfirmation_GO.SetActive(false);
		
	}
	

	/// <summary>
	/// Refreshes the button labels and the diamond price for the chosen flow, then shows the
	/// confirmation popup.
	/// </summary>
	public void ShowLifeScreenConfirmation(bool _buyButtonPresed){

		if(_buyButtonPresed)
			SetButtonsText(_buyButtonPresed);
		else
			SetButtonsText(_buyButtonPresed);

		lifeScreenConfirmation_GO.SetActive(true);
	}


	public void ShowLifeCompleteScreen(bool _show)
	{

		// Both screens share one object and one text mesh, so the text is set on every call before
		// showing; otherwise it would keep whichever message was written last.
		lifeCompleteTextMesh.text = lifeCompleteText;
		lifeCompleteScreen_GO.SetActive(_show);

	}
	
	public void ShowNoDiamondsScreen(bool _show)
	{

		lifeCompleteTextMesh.text = noDiamondsAvailableText;
		
		lifeCompleteScreen_GO.SetActive(_show);
	}
	
	
	
	public void SetButtonsText(bool _buyButtonPresed)
	{
		// Price is missing lives times the per-life cost, e.g. 3 missing lives at 5 diamonds each
		// shows 15; with no missing lives it shows 0.
		numberOfDiamondsToDisplay = playerInformation.actualMissingLives * playerLevelManager.diamondsCostOfOneLife;
		diamondsCounterTextMesh.text =  numberOfDiamondsToDisplay.ToString();
		
		
		// The branches differ only in the confirmation text: the purchase prompt when buying,
		// otherwise the video-ad-not-possible message, which also resets the result-screen text to
		// the life-complete message.
		if(_buyButtonPresed)
		{
			if(detectedLanguage == "Italian")
			{
				yesButtonTextMesh.text = yesButtonTextITA;
				buyButtonTextMesh.text = buyButtonTextITA;
				watchButtonTextMesh.text = watchButtonTextITA;
				confirmPurchaseTextMesh.text = confirmPurchaseTextITA;
				backTextMesh.text = backButtonTextITA;
			}
			else
			{
				yesButtonTextMesh.text = yesButtonTextENG;
				buyButtonTextMesh.text = buyButtonTextENG;
				watchButtonTextMesh.text = watchButtonTextENG;
				confirmPurchaseTextMesh.text = confirmPurchaseTextENG;
				backTextMesh.text = backButtonTextENG;
			}
		}
		else
		{
			if(detectedLanguage == "Italian")
			{
				yesButtonTextMesh.text = yesButtonTextITA;
				buyButtonTextMesh.text = buyButtonTextITA;
				watchButtonTextMesh.text = watchButtonTextITA;
				confirmPurchaseTextMesh.text = videoAdNotPossibleText;
				backTextMesh.text = backButtonTextITA;
				lifeCompleteTextMesh.text = lifeCompleteTextITA;
			}
			else
			{
				yesButtonTextMesh.text = yesButtonTextENG;
				buyButtonTextMesh.text = buyButtonTextENG;
				watchButtonTextMesh.text = watchButtonTextENG;
				confirmPurchaseTextMesh.text = videoAdNotPossibleText;
				backTextMesh.text = backButtonTextENG;
				lifeCompleteTextMesh.text = lifeCompleteTextENG;
			}
		}
	}

}
