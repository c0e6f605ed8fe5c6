using UnityEngine;
using Reign;

/// <summary>
/// Title screen. Its OnGUI start button moves the camera to the loading cube and loads the saved
/// equipment and items. LateUpdate changes scene once both load flags are set. It also runs the
/// cloud login and save comparison.
/// </summary>
public class TitleScreen : MonoBehaviour
{
	#region PUBLIC VARS	
			
	public GameObject player_Controller, cameraPivot, GUI_Overlay, NotificationCenter, saveGameManager, equipmentInventoryContentSaved, itemInventoryContentSaved;
	
	#endregion VARIABLES
	
	#region PRIVATE VARS

	private MeshRenderer loadingCubeRendender;
	private GameObject mainCamera, cameraPositionLoading;
	private PlayerInformation playerInformation;
	private GameObject player;
	private SwipeRotation swipeRotation;
	private AudioListener playerAudioListener;
	private GameObject firebutton_GO;
	private GameObject GO_GunM9,GO_Shotgun;
	public bool startButtonPressed, startButtonEnabled, weaponLoadComplete, itemLoadComplete, introEnded, skipButtonEnabled;
	private float skipButtonVisibilityWaitTime = 3f; // DOPO 3 SECONDI VISUALIZZA IL BOTTONE DI SKIP SE ANCORA NON E' STATO PREMUTO
	
	// MASK PER USARE IL RAYCAST SENZA COLPIRE NIENTE
	public LayerMask nullMask;
	public bool logInCycleCompelted;

	// TEST ANIMATIONS
	public TitleScreenAnimations titleScreenAnimations;
	private float skipTimer;

	// DIMENSIONI BOTTONE DI SKIP
	public Rect skipButtonRectangle;
	public float skipButtonRectangleX;
	public float skipButtonRectangleY;
	public float skipButtonRectangleWidth;
	public float skipButtonRectangleHeight;

	// TASTO PER AFFIDARE LE MISURE DELLO SCHERMO INTERO
	
	private Rect fullScreenButtonRectangle;
	
	private float fullScreenButtonRectangleX;
	private float fullScreenButtonRectangleY = 50f;
	private float fullScreenButtonRectangleWidth = 100f;
	private float fullScreenButtonRectangleHeight = 100f;

	// GUISKIN
	public GUISkin guiSkin;

	// DIMENSIONI UTILIZZATE PER ADATTARE LA RISOLUZIONE AL VARIARE DELLE VARIE RISOLUZIONI
	private float originalWidth = 960f;					// DESIGN SIZE FOR WIDTH (LANDSCAPE)
	private float originalHeight = 640f;					// DESIGN SIZE FOR HEIGHT (LANDSCAPE)
	private float scaledWidth, scaledHeight;			// VARIABILI PER LE SCALE
	private float percent = 100f;
	
	private Vector3 scale;

	// Riferimento allo script contenente le variabili di "salvataggio" nel caso in cui i tutorial siano stati eseguittirfrf
	private InGameTutorialSave inGameTutorialSave;

	private ApplicationStateManager applicationStateManager;

	// VARIABILI PER VERIFICARE LA CONNESSIONE AI GOOGLE PLAY SERVICES
	private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
	private CloudSavedGamesManager cloudSavedGamesManager;
	public FPS_CounterForQuality fPS_CounterForQuality;
	private bool processingGoogleRequest, showGooglePlayServicesButton = true;
	public GameObject googlePlayServicesWaitScreen;
	public TextMesh googlePlayServicesTextMesh;
	private string googlePlayServicesText;
	private string googlePlayServicesText_ITA = "ATTENDERE PREGO\nCONNESSTIONE\nA GOOGLE PLAY SERVICES\nIN CORSO", googlePlayServicesText_ENG = "PLEASE WAIT\nTRYING TO CONNECT TO\nGOOGLE PLAY SERVICES";
	
	
	#endregion PRIVATE VARS
	
	
	// FUNCTIONS
	
	#region START FUNCTION
	
	private void Awake ()
	{
		// Keeps the device screen awake.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		googlePlayServicesWaitScreen.SetActive(false);
		// RITORNA LE DIMENSIONI DELLO SCHERMO IN BASE ALLA BASE DI 16/9 PER AFFIDARE LE DIMENSIONI AI VARI OGGETTI DELLA SCHERMATA
		// E ADATTARLI A OGNI RISOLUZIONE
		globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag ("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
		cloudSavedGamesManager = GameObject.FindGameObjectWithTag ("UsefullScripts").GetComponent<CloudSavedGamesManager>();
		// Button rects below are percentages of this scaled size.
		Vector2 tempMeHelpIGetCorrectAspectRatio = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
		
		
		scaledWidth = tempMeHelpIGetCorrectAspectRatio.x;
		scaledHeight = tempMeHelpIGetCorrectAspectRatio.y;

		// Assegna le variabili per il bottone di skip
		skipButtonRectangle = new Rect((skipButtonRectangleX / percent) * scaledWidth, (skipButtonRectangleY / percent) * scaledHeight, (skipButtonRectangleWidth / percent) * scaledWidth, (skipButtonRectangleHeight / percent) * scaledHeight);
		// With the defaults and a 960x640 scaled size this is (0, 320, 960, 640), covering the
		// lower half of the screen and beyond.
		fullScreenButtonRectangle = new Rect((fullScreenButtonRectangleX / percent) * scaledWidth, (fullScreenButtonRectangleY / percent) * scaledHeight, (fullScreenButtonRectangleWidth / percent) * scaledWidth, (fullScreenButtonRectangleHeight / percent) * scaledHeight);
		
		// ASSEGNAZIONE DI TUTTE LE VARIABILI DI OGNI SINGOLO OGGETTO
		player_Controller = GameObject.Find("Player_Controller");
		// Kept alive across the LoadLevel calls in LateUpdate. DontDestroyOnLoad applies only to
		// root objects.
		DontDestroyOnLoad(player_Controller);
		
		cameraPivot = GameObject.Find("PlayerCameraPivot");
		DontDestroyOnLoad(cameraPivot);
		
		GUI_Overlay = GameObject.Find("GUI_Overlay");
		DontDestroyOnLoad(GUI_Overlay);
		
		NotificationCenter = GameObject.Find("Default Notification Center");
		DontDestroyOnLoad(NotificationCenter);
		
		saveGameManager = GameObject.Find("Save Game Manager");
		DontDestroyOnLoad(saveGameManager);
		
		equipmentInventoryContentSaved = GameObject.FindGameObjectWithTag("EquipInventoryContentForSave");
		// The PlayerInformation-tagged object also carries PlayerInformation and
		// InGameTutorialSave, read below.
		itemInventoryContentSaved = GameObject.FindGameObjectWithTag("PlayerInformation");
		
		// ASSEGNO IL LOADING CUBE
		loadingCubeRendender = GameObject.Find("LoadingCube").GetComponent<MeshRenderer>();
		
		// ASSEGNA LA MAIN CAMERA LOADING E LA CAMERA POSITION LOADING
		mainCamera = GameObject.Find("MainCamera_Loading");
		cameraPositionLoading = GameObject.Find("CameraPositionLoading");

		// RIFERIMENTO AI PULSANTI FUOCO M9 E SHOTGUN
		firebutton_GO = GameObject.Find("ButtonFire");
		GO_GunM9 = GameObject.Find("GO_GunM9");
		GO_Shotgun = GameObject.Find("GO_Shotgun");
		
		// RIFERIMENTO AL PLAYER
		player = GameObject.FindGameObjectWithTag("Player");
		playerInformation = itemInventoryContentSaved.GetComponent<PlayerInformation>();
		inGameTutorialSave = itemInventoryContentSaved.GetComponent<InGameTutorialSave>();
		swipeRotation = player.GetComponent<SwipeRotation>();
		playerAudioListener = player.GetComponent<AudioListener>();
		
		// RIFERIMENTO AI VARI GAME CONTROLLER
		applicationStateManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<ApplicationStateManager>();
		
		// Runs the skip path at load, so the start button is enabled and the intro counts as ended
		// from the first frame.
		ForceToStartScreen();
		
		// ASSEGNAZIONE DELLE VARIABILI PER IL CLOUD ACCESS
		if (Application.systemLanguage == SystemLanguage.Italian)
			googlePlayServicesText = googlePlayServicesText_ITA;
		else
			googlePlayServicesText = googlePlayServicesText_ENG;
	} // END AWAKE
	
	#endregion START FUNCTION
	
	#region PUBLIC METHODS
	
	public void EnableStartButton ()
	{
		startButtonEnabled = true;
	} // END METODO ENABLE START BUTTON (methods called from title screen animations
	
	
	public void IntroIsEndedNormally ()
	{
		introEnded = true;
		titleScreenAnimations.ShowWithoutFade();
	} // END INTRO IS ENDED
	
	
	public void SkipButtonPressed ()
	{
		introEnded = true; // PER ESEGUIRE IN TIMESCALE , CIOE' NEL STESSO FRAME LA TIMESCALE = 0 E LE ALTRE OPERAZIONI LEGATE AL PREMERE IL TASTO DI AVVIO
		titleScreenAnimations.StartFade(); // AVVIA UN FADE DI COPERTURA PER FAR CAPIRE CHE LO SCHERMO STA USCENDO DALLA SCHERMATA PRINCIPALE
		
		fPS_CounterForQuality.SkipButtonPressed();
	} // END SKIP BUTTON PRESSED
	
	
	public void ForceToStartScreen ()
	{
		startButtonEnabled = true;
		introEnded = true;
		titleScreenAnimations.StartFade();
		
		fPS_CounterForQuality.SkipButtonPressed();
	} // END FORCE TO START SCREEN
	
	#endregion PUBLIC METHODS
	
	
	#region ONGUI (Gui Development)
	
	private void OnGUI ()
	{
		GUI.skin = guiSkin;
		
		// Maps the 960x640 design size onto the screen. For example 1920x1280 gives a scale of 2
		// on both axes.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		
		Matrix4x4 svMat = GUI.matrix; // Salva la matrice corrente
		
		// SCALA LA MATRICE
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		
			// Blocked while a cloud request is running and after the first press, so the loading
			// coroutine starts only once.
			if (!startButtonPressed && startButtonEnabled && !processingGoogleRequest)
			{
				if (GUI.Button (fullScreenButtonRectangle, string.Empty, guiSkin.button))
				{
					startButtonPressed = true;
					
					
					StartCoroutine (ShowLoadingScreenNow());
				} // END START BUTTON PRESSED
			} // END START BUTTON PRESSED
				
	} // END  ON GUI
	
	
	#endregion ONGUI
	
	
	#region METHODS
	
	/// <summary>
	/// Sets one of the two flags LateUpdate waits on before leaving the scene.
	/// </summary>
	private void WeaponLoadCompleted ()
	{
		weaponLoadComplete = true;
	} // END WEAPON LOAD COMPLETED
	
	
	private void ItemLoadCompleted ()
	{
		itemLoadComplete = true;
	} // END ITEM LOAD COMPLETED
	
	
	private System.Collections.IEnumerator ShowLoadingScreenNow ()
	{
		// RENDI VISIBILE IL LOADING CUBE
		loadingCubeRendender.enabled = true;
		
		// MUOVI LA CAMERA VERSO IL LOADING CUBE E DISTRUGGI LO SPEAKER
		mainCamera.SendMessage("DestroyBlackPlane");
		mainCamera.transform.position = cameraPositionLoading.transform.position;
		mainCamera.transform.rotation = cameraPositionLoading.transform.rotation;
		// ASPETTA 0.5 SECONDI
		yield return new WaitForSeconds(0.5f);
		ActionForButtonStartPressed();
	} // END METODO MOSTRA IL LOADING SCREEN
	
	
	private void ActionForButtonStartPressed ()
	{	
		// ASSEGNA SWIPE ROTATION
		swipeRotation.rotateSpeed = playerInformation.optionSwipeSensibility;
									
		// ASSEGNA AUDIO A PLAYER E AI PICKUP
		if (playerInformation.optionEnableAudio)
		{
			applicationStateManager.SetAudioValuesFromStartingLoading(true);
		} // END AUDIO ON
		else
		{
			applicationStateManager.SetAudioValuesFromStartingLoading(false);
		}
								
		
		// VERIFICA SE L'AUTOFIRE è ABILITATO OPPURE NO, E POI ABILITALO PER I BOTTONI M9 e SHOTGUN
		if (playerInformation.optionEnableAutoFire)
		{
			firebutton_GO.SendMessage ("AutoFireOption", true);
			GO_GunM9.SendMessage("SetAutoFire", true);
			GO_Shotgun.SendMessage("SetAutoFire", true);
		} // END AUTO FIRE ABILITATO
		else
		{
			firebutton_GO.SendMessage ("AutoFireOption", false);
			GO_GunM9.SendMessage("SetAutoFire", false);
			GO_Shotgun.SendMessage("SetAutoFire", false);
		} // END AUTO FIRE DISABILITATO
		
		
		// CARICA LE ARMI ED EQUIPAGGIAMENTO ED ITEM CHE COMPRA IL PLAYER 
		equipmentInventoryContentSaved.SendMessage("LoadEquipmentObject", inGameTutorialSave.shopTutorialIsEnded);
		itemInventoryContentSaved.SendMessage("LoadItemObject");		
	} // END ACTION FOR BUTTON START PRESSED
	
	
	private void LateUpdate ()
	{
		// PASSAGGIO AL LIVELLO SUCCESSIVO
		if (startButtonPressed && weaponLoadComplete && itemLoadComplete)
		{
			// SE E' LA PRIMA PARTITA -> INIZIA DALLA SCENA FIRSTLEVEL , ALTRIMENTI AVVIA LA MAIN SCREEN (SCHERMATE PRINCIPALE AL GIOCATORE)
			if (playerInformation.totalSkulls == 0)
			{				
				Application.LoadLevel("FirstLevel_Tutorial_Final");
			} // END SE TOTAL SKULL = 0 -> PRIMA PARTITA
			else // ALTRIMENTI VAI ALLA SCHERMATA PRINCIPALE DEL GIOCO (MAIN SCREEN)
			{
				/* 20_02_2016 ACCEDI AL FILE DELLA MAIN SCREEN PER DISEGNARLA OGGI [MAIN SCREEN METODO GUI - ONGUI]
				 * IN QUESTO MODO DIVIDO LA SCHERMATA CON I TASTI E LE ACTION ES FIRE DELLA M9 DEL FIRST LEVEL
				 * E DIVIDO PERFETTAMENTE I COMPONENTI DELLE SCREEN
				 */
				Application.LoadLevel("MainScreen");
			} // END SE SCHERMATA PRINCIPALE
		} // END PASSAGGIO AL LIVELLO SUCCESSIVO
		
		// ALLA FINE DELL'INTRO , IMPOSTA LA TIMESCALE A 1 , RIPRISTINANDO IL TEMPO ORDINARIO
		if (introEnded && Time.timeScale != 1f)
		{
			Time.timeScale = 1f;
			// 0.02 s is Unity's default 50 Hz physics step.
			Time.fixedDeltaTime = 0.02f;
		} // END IF INTRO ENDED AND TIMESCALE IS NOT RESETTED TO DEFAULT VALUE
	} // END LATE UPDATE
	
	
	// ACCEDI A GOOGLE PLAY SERVICES , VERIFICANDO SE IL SAVE GAME ONLINE E' MAGGIORE DEL SAVE GAME LOCALE
	private void GooglePlayServicesButtonPressed ()
	{
		// The flag blocks duplicate requests and the start button until
		// LogInCompleteCheckForSavedGames clears it.
		if (!processingGoogleRequest)
		{
			Debug.Log("ACCESSO A GOOGLE");
			googlePlayServicesWaitScreen.SetActive(true);
			processingGoogleRequest = true;
			
			// ESEGUI IL LOGIN TO CLOUD SERVICES E VEDI SE ALLA FINE SI E' AUTENTICATI
			cloudSavedGamesManager.LogInToGoogleCloudServicesAndSetAuthentication ();
		}
	} // END GOOGLE PLAY SERVICES BUTTON PRESSED
	
	
	public void SetLoginCycleComplete (bool _completed)
	{
		logInCycleCompelted = _completed;
		googlePlayServicesWaitScreen.SetActive(false);
	} // END SET LOGIN CYCLE COMPLETE
	
	
	/// <summary>
	/// On success the wait screen stays up until SetLoginCycleComplete. On failure the local save
	/// loads and the cycle completes at once.
	/// </summary>
	public void LogInCompleteCheckForSavedGames (bool _cloudAccessAuthenticated)
	{
		showGooglePlayServicesButton = !_cloudAccessAuthenticated;
		if (_cloudAccessAuthenticated)
			googlePlayServicesWaitScreen.SetActive(true);
		if (_cloudAccessAuthenticated)
		{
			Debug.Log("You've successfully logged in");
			LoadLocalSavedGameAndCheckForCloud();
		}
		else
		{
			Debug.Log ("Login failed for some reason");
			LoadLocalSavedGame();
		}
		
		//RESET BOOLEANA IN CASO DI FALLIMENTO AUTENTICAZIONE
		processingGoogleRequest = false;
	} // END LOG IN COMPLETE CHECK FOR SAVED GAMES
	
	
	public void LoadLocalSavedGameAndCheckForCloud ()
	{
		// Only slot 0 of this player's saves is loaded; with no saves nothing is loaded.
		if (LevelSerializer.SavedGames[LevelSerializer.PlayerName].Count > 0)
		{
			LevelSerializer.LoadNow(LevelSerializer.SavedGames[LevelSerializer.PlayerName][0].Data);
			cloudSavedGamesManager.StoreLocalTotalPlayTime(); // AGGIORNO LOCALTOTALPLAYERTIME
		} // END SAVED GAME COUNT > 0
		// The cloud check runs whether or not a local save was found.
		cloudSavedGamesManager.CheckAndManageCloudSaveGame();
	} // END LOAD LOCAL SAVED GAME METHOD
	
	
	public void LoadLocalSavedGame ()
	{
		if (LevelSerializer.SavedGames[LevelSerializer.PlayerName].Count > 0)
		{
			LevelSerializer.LoadNow(LevelSerializer.SavedGames[LevelSerializer.PlayerName][0].Data);
			// AGGIORNA LOCAL TOTAL PLAY TIME
			cloudSavedGamesManager.StoreLocalTotalPlayTime();
		} // END SAVED GAME COUNT > 0
		SetLoginCycleComplete(true);
	} // END LOAD LOCAL SAVED GAME METHOD
	
	
	public void CompareLocalAndCloudTotalPlayTime ()
	{
		// Compared in total seconds; equal or greater local time counts as in sync.
		if (cloudSavedGamesManager.GetStoredCloudTotalPlayTime().TotalSeconds > cloudSavedGamesManager.GetStoredLocalTotalPlayTime().TotalSeconds)
		{
			// MOSTRA IL MESSAGGIO DI AVVISO CHE IL LOCAL SAVE NON E' LO STESSO DEL CLOUD SAVE E CHE SEI CONNESSO
			// IN MODO TALE DA DARTI LA POSSIBILITA' DI SCARICARE IL SAVE GAME NEL CLOUD ANZICHE' CARICARLO NEL DISPOSITIVO AVENDO QUELLO IN LOCALE PIU' VECCHIO
			MessageBoxManager.Show("OLDER LOCAL SAVE", "LOAD FROM CLOUD? \n If you not load save from cloud, you will lose all the actual cloud progress", MessageBoxTypes.OkCancel, (MessageBoxResult _result) =>
			{
				// Ok loads the cloud save, whose load completes the login cycle. Cancel loads the
				// local save and completes the cycle.
				if (_result == MessageBoxResult.Ok)
				{
					cloudSavedGamesManager.LoadSavedGameFromCloud();
					return;
				}
				LoadLocalSavedGame();
			});
		}
		else
		{
			// TUTTO OK, MOSTRA UN MESSAGGIO DI AVVISO
			MessageBoxManager.Show("OK", "Cloud and local are in sync");
		}
	} // END COMPARE LOCAL AND CLOUD TOTAL PLAY TIME
	
	#endregion METHODS
} // END CLASSE TITLE SCREEN
