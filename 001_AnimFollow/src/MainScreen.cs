/*
 * Runs the main menu as one MonoBehaviour. Awake resolves scene references by tag or name, and
 * Start scales the IMGUI rectangles and hides every shop and equipment view. Update turns taps
 * into raycasts against 3D buttons, and OnGUI draws the upper bar with counters, a back button and
 * an internet warning. Update, OnGUI and the public entry methods all share the flags
 * enteredSpecificShop, enteredInMissionSelection, enteredInIAP and enteredInLifeScreen. Screens
 * that move the camera save its pose first, and the exit paths restore it. Starting a mission
 * spends a life at once and launches after a half-second coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainScreen : MonoBehaviour 
{	
	private AudioSource audioSource;
	/// <summary>
	/// Played through PlayButtonSound on the AudioSource of this same GameObject, once per accepted
	/// tap or GUI button click.
	/// </summary>
	public AudioClip allowSoundClip;	
	/// <summary>
	/// Played through PlayButtonSoundDeny for refused actions and for the back button.
	/// </summary>
	public AudioClip denySoundClip;							
	
	// Player Initialization
	public GameObject player_Controller;
	public GameObject cameraPivot;
	public GameObject GUI_Overlay;
	public GameObject NotificationCenter;
	public GameObject saveGameManager;
	
	/// <summary>
	/// Found by the "Player" tag in Awake. The equip button moves it to playerPosition_Equip, and
	/// every exit path puts it back at playerPosition_StartingPoint.
	/// </summary>
	public GameObject player;
	public CreateItemManager createItemManager;
	
	// Main Menu Initialization
	private ApplicationStateManager applicationStateManager;
	public GameObject mainCamera;
	private Ray ray;
	/// <summary>
	/// rayHitInfoBegin holds what the finger touched on TouchPhase.Began and rayHitInfo what it
	/// touched on TouchPhase.Ended. Many buttons compare the two, so a press only counts when the
	/// finger lifts over the same object it went down on.
	/// </summary>
	private RaycastHit rayHitInfoBegin = new RaycastHit();
	private RaycastHit rayHitInfo = new RaycastHit();
	public RaycastHit raycastHit = new RaycastHit();	
	/// <summary>
	/// Cleared whenever a shop, equipment, settings, IAP or life screen takes over, and set again
	/// by the exit paths.
	/// </summary>
	public bool bottomButtonEnabled = true;
	
	// Shop 3D objects declaration
	public GameObject shopItem;
	public GameObject shopWeapon;
	public GameObject shopBooster;
	public GameObject itemShopCamera;
	public GameObject weaponShopCamera;
	public GameObject boosterShopCamera;
	/// <summary>
	/// The three shop scroll bars. Only the bar of the shop the player entered is switched on, and
	/// every exit switches all three off by SendMessage("EnableScrollableBar", false).
	/// </summary>
	public GUITouchScroll _itemShopScrollBar;
	public GUITouchScroll _weaponShopScrollBar;
	public GUITouchScroll _boosterShopScrollBar;
	
	public GameObject equipmentUpgradePlayerMenu;
	public GameObject equipmentUpgradePlayerCamera;
	public EquipmentManager equipmentManager;
	
	public int cameraPositionIndex;
	public GameObject[] cameraPositionList = new GameObject[6];
	/// <summary>
	/// Reference resolution for OnGUI's scale matrix. A 1920x1280 screen gives a scale of (2, 2),
	/// so everything drawn is doubled.
	/// </summary>
	private float originalWidth = 960;  // define here the original resolution
    	private float originalHeight = 640; // you used to create your scene
    	private float scaledWidth;
    	private float scaledHeight;
    	private Vector3 scale;
    	/// <summary>
    	/// The inspector X/Y/Width/Height values are percentages. Start computes value / percent *
    	/// scaledWidth (or scaledHeight); for example X = 25 with scaledWidth 960 gives 240.
    	/// </summary>
    	private float percent = 100;
    	public GUISkin mainMenuWindowSkin;
    	
    	
    	public bool planeShopButtonsEnabled = false;
    	public bool planeMapButtonsEnabled = true;
	/// <summary>
	/// OnGUI draws the whole upper bar, including the back button and internet icon, only while
	/// this is true. Settings and the tutorial start clear it, and ReturnFromOptionInMainScreen
	/// sets it again.
	/// </summary>
	public bool upperBarEnabled = true;
	
	/// <summary>
	/// Central routing flag. While true and not in mission selection, Update skips the main-menu
	/// tap handler, runs only the IAP/life-screen handler and slides the bottom buttons down. OnGUI
	/// shows the back button while it is true.
	/// </summary>
	public bool enteredSpecificShop = false;
	
	// Upper Bar Declaration
	public Rect upperBarRectangle;
	public float upperBarRectangleX;
	public float upperBarRectangleY;
	public float upperBarRectangleWidth;
	public float upperBarRectangleHeight;
	
	public Rect goldNumberLabelRectangle;
	public Rect goldButtonRectangle;
	public Rect settingsButtonRectangle;
	public Rect shopButtonRectangle;
	
	public Rect moneyLabelRectangle;
	public float moneyLabelRectangleX;
	public float moneyLabelRectangleY;
	public float moneyLabelRectangleWidth;
	public float moneyLabelRectangleHeight;
	
	public Rect moneyButtonRectangle;
	public float moneyButtonRectangleX;
	public float moneyButtonRectangleY;
	public float moneyButtonRectangleWidth;
	public float moneyButtonRectangleHeight;
	
	
	public Rect diamondsLabelRectangle;
	public float diamondsLabelRectangleX;
	public float diamondsLabelRectangleY;
	public float diamondsLabelRectangleWidth;
	public float diamondsLabelRectangleHeight;
	
	public Rect diamondsButtonRectangle;
	public float diamondsButtonRectangleX;
	public float diamondsButtonRectangleY;
	public float diamondsButtonRectangleWidth;
	public float diamondsButtonRectangleHeight;
	
	public Rect addLifesButtonRectangle;
	public float addLifesButtonRectangleX;
	public float addLifesButtonRectangleY;
	public float addLifesButtonRectangleWidth;
	public float addLifesButtonRectangleHeight;
	
	public Rect backButtonRectangle;
	public float backButtonRectangleX;
	public float backButtonRectangleY;
	public float backButtonRectangleWidth;
	public float backButtonRectangleHeight;
	
	public Rect skullCounterRectangle;
	public float skullCounterRectangleX;
	public float skullCounterRectangleY;
	public float skullCounterRectangleWidth;
	public float skullCounterRectangleHeight;
	
	public Texture skullBackgroundTexture;
	public Rect skullBackgroundCounterRectangle;
	public float skullBackgroundCounterRectangleX;
	public float skullBackgroundCounterRectangleY;
	public float skullBackgroundCounterRectangleWidth;
	public float skullBackgroundCounterRectangleHeight;
	
	public Rect internetAdviceRectangle;
	public float internetAdviceRectangleX;
	public float internetAdviceRectangleY;
	public float internetAdviceRectangleWidth;
	public float internetAdviceRectangleHeight;
	
	/// <summary>
	/// Set when the no-internet icon is pressed. It keeps the full error button drawn until that
	/// button is pressed, or until the equipment menu bar becomes visible.
	/// </summary>
	private bool showErrorButton = false;
	private Rect errorButtonRectangle;
	/// <summary>
	/// These defaults are percentages too: 0, 0, 100, 100 becomes a Rect at the origin that is
	/// scaledWidth wide and scaledHeight high.
	/// </summary>
	private float errorButtonRectangleX = 0;
	private float errorButtonRectangleY = 0;
	private float errorButtonRectangleWidth = 100;
	private float errorButtonRectangleHeight = 100;
	
	public Texture2D scrollBarBackgroundTexture;
	public Rect scrollBarBackgroundRectangle;
	public float scrollBarBackgroundRectangleX;
	public float scrollBarBackgroundRectangleY;
	public float scrollBarBackgroundRectangleWidth;
	public float scrollBarBackgroundRectangleHeight;
	
	public Texture2D selectedItemStartingBackground;
	public Rect windowSelectedItemBackgroundRect;
	public float windowSelectedItemBackgroundRectX;
	public float windowSelectedItemBackgroundRectY;
	public float windowSelectedItemBackgroundRectWidth;
	public float windowSelectedItemBackgroundRectHeight;
	
	/// <summary>
	/// OnGUI draws the selected-item background only while enableBackGround is true. It draws the
	/// scroll-bar background only when both flags are true.
	/// </summary>
	public bool enableBackGround = false;
	public bool enableScrollBackGround = false;
	
	public int planeShowed;
	
	// Player Info National
	public PlayerInformation playerInformation;
	public PlayerLivesManager playerLivesManager;
	private MeshRenderer loadingCubeRenderer;
	private LoadingScreenManager loadingScreenManager;
	
	// Equipment initialization
	public GameObject menuInventory;
	public GameObject equipmentPage;
	// Mission Level Load Declaration	
	public LevelsSaveState levelSaveState;
	public MissionDisplayManager missionDisplayManager;
	public CreateFloatingMissions createFloatingMissions;
	
	[HideInInspector]
	public GameObject[] worldMeshList = new GameObject[4];
	
	/// <summary>
	/// The three 3D bottom buttons move together. Button 2's local y is the reference height that
	/// Update's slide animation tests.
	/// </summary>
	private GameObject cameraButton_1;
	private GameObject cameraButton_2;
	private GameObject cameraButton_3;
	
	/// <summary>
	/// Update raises the bottom buttons by 0.005 per frame until button 2 reaches Max in the main
	/// view. It lowers them by the same step toward Min while a screen takes over.
	/// </summary>
	public float mainMenuButtonHeightMax;
	public float mainMenuButtonHeightMin;
	
	/// <summary>
	/// Positions saved by HideBottomButton(true) and restored by HideBottomButton(false). Before
	/// the first save every entry is Vector3.zero.
	/// </summary>
	private Vector3[] mainMenuButtonLastPosition = new Vector3[3];
	
	/// <summary>
	/// Both branches of the raise step move the buttons the same way; this flag only records that
	/// the first climb to the maximum height has finished.
	/// </summary>
	bool firstCameraRun = true;
	
	/// <summary>
	/// Empty marker objects. Their position and rotation are copied onto mainCamera to frame each
	/// menu view. All four chapter selectors share cameraPosition_Chapter1, and the open-world
	/// selector uses cameraPosition_Tutorial.
	/// </summary>
	private GameObject cameraPosition_Build;
	private GameObject cameraPosition_Map;
	private GameObject cameraPosition_Null;
	private GameObject cameraPosition_PlayerEquip;
	private GameObject cameraPosition_Tutorial;
	private GameObject cameraPosition_Chapter1;
	private GameObject cameraPosition_Settings;
	private GameObject cameraPosition_IAP;
	private GameObject cameraPosition_LifeScreen;
	
	/// <summary>
	/// Moved to local y -10 while a mission list is shown and back to the origin by every exit
	/// path.
	/// </summary>
	private GameObject navigationBar;
	
	/// <summary>
	/// Filled in Awake from the "SelectMissionButton" tag. Start caches each button's
	/// ShowTouchedMission in showTouchedMissionList so the chapter selectors can search it by id.
	/// </summary>
	private GameObject[] selectMissionButtonsList;
	private List<ShowTouchedMission> showTouchedMissionList = new List<ShowTouchedMission>();
	
	/// <summary>
	/// enteredInMissionSelection keeps Update's main tap handler running even though a screen is
	/// open, and makes OnGUI show the back button. enteredInIAP and enteredInLifeScreen select
	/// Update's second handler, and each entry method clears the other one.
	/// </summary>
	private bool enteredInMissionSelection = false;
	private bool enteredInIAP = false;
	private bool enteredInLifeScreen = false;
	
	/// <summary>
	/// The selected chapter's container sits at local zero. The other three are pushed up to local
	/// y 10.
	/// </summary>
	private GameObject chapter1MissionContainer;
	private GameObject chapter2MissionContainer;
	private GameObject chapter3MissionContainer;
	private GameObject chapter4MissionContainer;
	
	/// <summary>
	/// Taken from "Mission_Tab_1". It receives the chapter number (1 to 4) so the mission panel can
	/// switch its background.
	/// </summary>
	private ShowTouchedMission showTouchedMissionBackground;
	/// <summary>
	/// Source of the per-chapter chapterNLastMissionSelected ids and of owLastMissionSelected,
	/// which reopen the last chosen mission.
	/// </summary>
	private ListOfMissionsForSave listOfMissionsForSave;
	
	// Save
	private GameObject playerPosition_Equip;
	private GameObject playerPosition_StartingPoint;
	
	/// <summary>
	/// Camera pose saved before a view moves the camera. Vector3.zero doubles as the "nothing
	/// saved" marker: every restore path tests for it, restores the pose, then resets both fields
	/// to zero and identity.
	/// </summary>
	private Vector3 lastMainCameraPosition;
	private Quaternion lastMainCameraRotation;
	
	/// <summary>
	/// Target pose for the camera while the tutorial scene loads.
	/// </summary>
	private GameObject cameraPositionLoading;
		
	private GameObject gameController;
	private SaveGameController saveGameController;	

	private bool newTouch = false;
	public float waitTimeForFinger = 0.050f;
	private float timerForFinger;
	
	/// <summary>
	/// Set once a mission or open-world start is accepted, and never cleared here. A second tap on
	/// a start button therefore cannot spend another life.
	/// </summary>
	bool missionSelectedAndStarted = false;
	
	/// <summary>
	/// Hidden in Awake. LifeDecreasementManager shows it and slides it down.
	/// </summary>
	private GameObject lifeDecreasement_GO;
	
	private InGameUpperBarManager inGameUpperBarManager;
	
	/// <summary>
	/// Starts as "OW_Mission_Tab_1". It is replaced by the last touched open-world mission button,
	/// or by the saved one when the open-world selector opens. Its GetCanEnterMission gates the
	/// open-world start.
	/// </summary>
	private OW_ShowTouchedMission ow_ShowTouchedMission_ActualMissionButton;
	
	private GetWWWTimeCS getWWWTimeCS;
	
	private UAdvertisingManager uAdvertisingManager;
	
	private ShopTutorialManager shopTutorialManager;
	
	/// <summary>
	/// Confirmation and deny panels, hidden in Awake. A StartMissionButton tap shows one of them
	/// and stores that button's LoadTouchedMission in loadTouchedMissionFromGoButton, which the
	/// confirm button then launches.
	/// </summary>
	private GameObject startMissionConfirmationScreen;
	private GameObject startMissionDenyScreen;
	private GameObject ow_startMissionDenyScreen;
	private LoadTouchedMission loadTouchedMissionFromGoButton;
	
	/// <summary>
	/// Hidden while a confirmation or deny panel is up, and shown again when one is dismissed or
	/// the player backs out.
	/// </summary>
	private GameObject selectedMissionIndicator;
	
	private DialogueSystem dialogueSystem;
	
	/// <summary>
	/// Free-diamond buttons. Awake detaches and hides them, EnterIAP shows them, and the back paths
	/// and GoToLifeScreen hide them again.
	/// </summary>
	private GameObject IAP_FreeButtons;
	private IAP_EarnDiamondsWorkingManager iap_EarnDiamondsWorkingManager;
	
	private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
	
	private RateAppScreenManager rateAppScreenManager;
	
	/// <summary>
	/// Found with the same tags as equipmentPage and menuInventory. RetrieveEquipmentID sends its
	/// messages to these two.
	/// </summary>
	private GameObject weaponsEquipmet;
	private GameObject itemsEquipmet;
	private ButtonSelectionManager weaponsButtonManager;
	
	private EquippedWeaponAndItems equippedWeaponAndItems;
	
	private CameraPostProcessingEffectManager cameraPostProcessingEffectManager;
		
	/// <summary>
	/// Set when IAP or the life screen is opened from mission selection.
	/// SetActiveInHierarchyBottomButton(true) then forces the main-view button layout instead of
	/// restoring saved states, because the chapter selector had hidden buttons 1 and 3.
	/// </summary>
	bool wasInMissionSelection;
		
	/// <summary>
	/// Scroll-bar visibility captured when the internet error opens. The same bars are switched
	/// back to these values when the error button is dismissed.
	/// </summary>
	private bool internetErrorPrevVisibility_Item; private bool internetErrorPrevVisibility_Weapon;
	private bool internetErrorPrevVisibility_Booster;
	private bool internetErrorPrevVisibility_EquipBaseWindow;
	private bool internetErrorPrevVisibility_EquipMenuBar;
	
	/// <summary>
	/// Every lookup here uses GameObject.Find or FindGameObjectWithTag. Both ignore inactive
	/// objects, so each target must be active when the scene starts; a missing one throws
	/// NullReferenceException on the GetComponent or SetActive that follows.
	/// </summary>
	private void Awake()
	{
		// Initialization
		getWWWTimeCS = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GetWWWTimeCS>();
		
		// The buttons are found and initialized while still active, then made a root object and
		// hidden. The stored reference stays usable later for SetActive(true), which a later Find
		// could not do.
		IAP_FreeButtons = GameObject.Find("1 - IAP_FreeButtons");
		iap_EarnDiamondsWorkingManager = IAP_FreeButtons.GetComponent<IAP_EarnDiamondsWorkingManager>();
		iap_EarnDiamondsWorkingManager.Initialize();
		IAP_FreeButtons.transform.parent = null;
		IAP_FreeButtons.SetActive(false);
		
		player = GameObject.FindGameObjectWithTag("Player");
		equippedWeaponAndItems = player.GetComponent<EquippedWeaponAndItems>();
		mainCamera = GameObject.FindGameObjectWithTag("MainMenuCamera");
		
		weaponsEquipmet = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
		itemsEquipmet = GameObject.FindGameObjectWithTag("MenuInventory");
		// Needs weaponsEquipmet and itemsEquipmet from the two lines above, so it must stay after
		// them.
		RetrieveEquipmentID();
		
		weaponsButtonManager = GameObject.Find("SelectWeaponButtonManager").GetComponent<ButtonSelectionManager>();
		
		playerPosition_Equip = GameObject.Find("PlayerPosition_Equip");
		playerPosition_StartingPoint = GameObject.Find("PlayerStartingPoint");
		
		itemShopCamera = GameObject.FindGameObjectWithTag("ItemShopCamera");
		weaponShopCamera = GameObject.FindGameObjectWithTag("WeaponShopCamera");
		boosterShopCamera = GameObject.FindGameObjectWithTag("BoosterShopCamera");

		shopItem = GameObject.FindGameObjectWithTag("ItemShop");
		shopWeapon = GameObject.FindGameObjectWithTag("WeaponShop");
		shopBooster = GameObject.FindGameObjectWithTag("BoosterShop");
		createItemManager = GameObject.FindGameObjectWithTag("CreateItemManager").GetComponent<CreateItemManager>();
		
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		// PlayerInformation and PlayerLivesManager live on the same tagged object, which also
		// holds ListOfMissionsForSave.
		playerLivesManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLivesManager>();
		
		loadingCubeRenderer = GameObject.FindGameObjectWithTag("LoadingCube").GetComponent<MeshRenderer>();
		loadingScreenManager = GameObject.FindGameObjectWithTag("LoadingCube").GetComponent<LoadingScreenManager>();
		
		equipmentUpgradePlayerMenu = GameObject.FindGameObjectWithTag("EquipmentMenu");
		equipmentUpgradePlayerCamera = GameObject.FindGameObjectWithTag("EquipmentCamera");
		equipmentManager = GameObject.FindGameObjectWithTag("EquipmentMenu").GetComponent<EquipmentManager>();
		
		menuInventory = GameObject.FindGameObjectWithTag("MenuInventory");
		equipmentPage = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
		
		gameController = GameObject.FindGameObjectWithTag("GameController");
		applicationStateManager = gameController.GetComponent<ApplicationStateManager>();
		
		saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
		
		shopTutorialManager = gameController.GetComponent<ShopTutorialManager>();
		dialogueSystem = gameController.GetComponent<DialogueSystem>();
		
		cameraButton_1 = GameObject.Find("CameraButton_#1");
		cameraButton_2 = GameObject.Find("CameraButton_#2");
		cameraButton_3 = GameObject.Find("CameraButton_#3");
		
		cameraPosition_Build = GameObject.Find("CameraPosition_Build");
		cameraPosition_Map = GameObject.Find("CameraPosition_Map");
		cameraPosition_Null = GameObject.Find("CameraPosition_NULL");
		cameraPosition_PlayerEquip = GameObject.Find("CameraPosition_PlayerEquip");
		cameraPosition_Chapter1 = GameObject.Find("Chapter_Position_#1");
		cameraPosition_Tutorial = GameObject.Find("Tutorial_Position");
		
		cameraPosition_Settings = GameObject.Find("CameraPosition_Settings");
		
		cameraPosition_IAP = GameObject.Find("CameraPosition_IAP");
		cameraPosition_LifeScreen = GameObject.Find("CameraPosition_LifeScreen");
		
		inGameUpperBarManager = gameController.GetComponent<InGameUpperBarManager>();
		// The life-screen confirmation starts hidden. The life-screen handler in Update opens it
		// through lifeButtonsManager.
		inGameUpperBarManager.GetLifeScreenConfirmationReference().SetActive(false);
		
		cameraPositionLoading = GameObject.Find("CameraPositionLoading");
		
		navigationBar = GameObject.Find("NavigationBar");
		
		chapter1MissionContainer = GameObject.Find("Chapter1MissionContainer");
		chapter2MissionContainer = GameObject.Find("Chapter2MissionContainer");
		chapter3MissionContainer = GameObject.Find("Chapter3MissionContainer");
		chapter4MissionContainer = GameObject.Find("Chapter4MissionContainer");
		
		// Default open-world button, so the open-world start check has a target before any
		// open-world tab is touched.
		ow_ShowTouchedMission_ActualMissionButton = GameObject.Find("OW_Mission_Tab_1").GetComponent<OW_ShowTouchedMission>();
		
		// Returns only active tagged objects. Start builds showTouchedMissionList from this array,
		// so a mission button inactive at load is never searched by the chapter selectors.
		selectMissionButtonsList = GameObject.FindGameObjectsWithTag("SelectMissionButton");
		
		showTouchedMissionBackground = GameObject.Find("Mission_Tab_1").GetComponent<ShowTouchedMission>();
		listOfMissionsForSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<ListOfMissionsForSave>();
		
		lifeDecreasement_GO = GameObject.Find("LifeDecreasementText");
		// Each of these panels is looked up while active and hidden right away. Later code can
		// show it through the stored reference.
		lifeDecreasement_GO.SetActive(false);
		
		startMissionConfirmationScreen = GameObject.Find("StartMissionConfirmationScreen");
		startMissionConfirmationScreen.SetActive(false);
		
		startMissionDenyScreen = GameObject.Find("StartMissionDenyScreen");
		startMissionDenyScreen.SetActive(false);
		
		ow_startMissionDenyScreen = GameObject.Find("OW_StartMissionDenyScreen");
		ow_startMissionDenyScreen.SetActive(false);
		
		selectedMissionIndicator = GameObject.Find("SelectedMissionIndicator");
		
		uAdvertisingManager = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<UAdvertisingManager>();
		
		rateAppScreenManager = GameObject.Find("#RateAppScreenContainer").GetComponent<RateAppScreenManager>();
		
		cameraPostProcessingEffectManager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPostProcessingEffectManager>();
		// Applies the saved post-processing level before the menu is first rendered.
		cameraPostProcessingEffectManager.SetPostProcessingEffects(playerInformation.optionPostProcessLevel);	
	}
	
	// Use this for initialization
	void Start () 
	{	

		// Initialization
		player_Controller = GameObject.Find("Player_Controller");
		// DontDestroyOnLoad only affects root objects, so these five must sit at the top of the
		// hierarchy to survive the scene loads started from this menu.
		DontDestroyOnLoad(player_Controller);
		
		cameraPivot = GameObject.Find("PlayerCameraPivot");
		DontDestroyOnLoad(cameraPivot);
		
		GUI_Overlay = GameObject.Find("GUI_Overlay");
		DontDestroyOnLoad(GUI_Overlay);
		
		NotificationCenter = GameObject.Find("Default Notification Center");
		DontDestroyOnLoad(NotificationCenter);
		
		saveGameManager = GameObject.Find("Save Game Manager");
		DontDestroyOnLoad(saveGameManager);		
		
		// Hidden until the tutorial start shows it during its scene load.
		loadingCubeRenderer.enabled = false;
		
		globalAspectRatioGuiManager_C  = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
		// Size that the percentage rectangles are scaled against. OnGUI's matrix scale is applied
		// on top of it.
		Vector2 vector2 = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
		scaledWidth = vector2.x;
		scaledHeight = vector2.y;
		
		// Picks the orthographic size of the main menu camera from the aspect index. For example,
		// index 3 sets 0.27. Any other index leaves the size set in the scene.
		int correctScale = globalAspectRatioGuiManager_C.GetCorrectScale();
		if(correctScale == 0) // Correct scale for 4:3
		{
			mainCamera.GetComponent<Camera>().orthographicSize = 0.37f;
		}
		else if(correctScale == 1) // Correct scale for 3:2
		{
			mainCamera.GetComponent<Camera>().orthographicSize = 0.33f;
		}
		else if(correctScale == 2) // Correct scale for 16:10
		{
			mainCamera.GetComponent<Camera>().orthographicSize = 0.285f;
		}
		else if(correctScale == 3) // Correct scale for 16:9
		{
			mainCamera.GetComponent<Camera>().orthographicSize = 0.27f;
		}
		
		// Percentage to pixels. With upperBarRectangleWidth 100 and scaledWidth 960, the bar is
		// 960 wide. With Y 5 and scaledHeight 640, it starts 32 down.
		upperBarRectangle 					= new Rect(upperBarRectangleX/percent*scaledWidth,upperBarRectangleY/percent*scaledHeight, 
											upperBarRectangleWidth/percent*scaledWidth, upperBarRectangleHeight/percent*scaledHeight);
		backButtonRectangle 					= new Rect(backButtonRectangleX/percent*scaledWidth,backButtonRectangleY/percent*scaledHeight, 
											backButtonRectangleWidth/percent*scaledWidth, backButtonRectangleHeight/percent*scaledHeight);										
		windowSelectedItemBackgroundRect 			= new Rect(windowSelectedItemBackgroundRectX/percent*scaledWidth,windowSelectedItemBackgroundRectY/percent*scaledHeight, 
											windowSelectedItemBackgroundRectWidth/percent*scaledWidth, windowSelectedItemBackgroundRectHeight/percent*scaledHeight);
		scrollBarBackgroundRectangle 				= new Rect(scrollBarBackgroundRectangleX/percent*scaledWidth,scrollBarBackgroundRectangleY/percent*scaledHeight, 
											scrollBarBackgroundRectangleWidth/percent*scaledWidth, scrollBarBackgroundRectangleHeight/percent*scaledHeight);
											
		moneyLabelRectangle 					= new Rect(moneyLabelRectangleX/percent*scaledWidth,moneyLabelRectangleY/percent*scaledHeight, 
											moneyLabelRectangleWidth/percent*scaledWidth, moneyLabelRectangleHeight/percent*scaledHeight);								
		moneyButtonRectangle 					= new Rect(moneyButtonRectangleX/percent*scaledWidth,moneyButtonRectangleY/percent*scaledHeight, 
											moneyButtonRectangleWidth/percent*scaledWidth, moneyButtonRectangleHeight/percent*scaledHeight);
		diamondsLabelRectangle 					= new Rect(diamondsLabelRectangleX/percent*scaledWidth,diamondsLabelRectangleY/percent*scaledHeight, 
											diamondsLabelRectangleWidth/percent*scaledWidth, diamondsLabelRectangleHeight/percent*scaledHeight);
		diamondsButtonRectangle					= new Rect(diamondsButtonRectangleX/percent*scaledWidth,diamondsButtonRectangleY/percent*scaledHeight, 
											diamondsButtonRectangleWidth/percent*scaledWidth, diamondsButtonRectangleHeight/percent*scaledHeight);
		addLifesButtonRectangle 					= new Rect(addLifesButtonRectangleX/percent*scaledWidth,addLifesButtonRectangleY/percent*scaledHeight, 
											addLifesButtonRectangleWidth/percent*scaledWidth, addLifesButtonRectangleHeight/percent*scaledHeight);
		
		skullBackgroundCounterRectangle = new Rect(skullBackgroundCounterRectangleX/percent*scaledWidth,skullBackgroundCounterRectangleY/percent*scaledHeight, 
											skullBackgroundCounterRectangleWidth/percent*scaledWidth, skullBackgroundCounterRectangleHeight/percent*scaledHeight);
		skullCounterRectangle 					= new Rect(skullCounterRectangleX/percent*scaledWidth, skullCounterRectangleY/percent*scaledHeight, 
											skullCounterRectangleWidth/percent*scaledWidth, skullCounterRectangleHeight/percent*scaledHeight);
		
		internetAdviceRectangle 				= new Rect(internetAdviceRectangleX/percent*scaledWidth, internetAdviceRectangleY/percent*scaledHeight, 
											internetAdviceRectangleWidth/percent*scaledWidth, internetAdviceRectangleHeight/percent*scaledHeight);
											
		// Built from the private defaults, so the error button fills the whole scaled area.
		errorButtonRectangle 					= new Rect(errorButtonRectangleX/percent*scaledWidth, errorButtonRectangleY/percent*scaledHeight, 
											errorButtonRectangleWidth/percent*scaledWidth, errorButtonRectangleHeight/percent*scaledHeight);
											
		// Only the main camera renders at start. Entering a shop swaps its camera in, and every
		// exit path restores this layout.
		equipmentUpgradePlayerCamera.GetComponent<Camera>().enabled = false;
		itemShopCamera.GetComponent<Camera>().enabled = false;
		weaponShopCamera.GetComponent<Camera>().enabled = false;
		boosterShopCamera.GetComponent<Camera>().enabled = false;
		
		mainCamera.GetComponent<Camera>().enabled = true;
		
		bottomButtonEnabled = true;
		
		// Called by message name, so each GUITouchScroll object must have a matching receiver
		// method. OnGUI calls EnableScrollableBar directly as well.
		_itemShopScrollBar.SendMessage("EnableScrollableBar",false);
		_weaponShopScrollBar.SendMessage("EnableScrollableBar",false);
		_boosterShopScrollBar.SendMessage("EnableScrollableBar",false);
		
		equipmentManager.EnableBaseWindow(false);
		equipmentManager.EnableEquipMenuBar(false);
		
		// Same hidden-equipment state that the back paths restore.
		menuInventory.SendMessage("ShowItemEquipment",false);
		equipmentPage.SendMessage("ShowWeaponEquipment",false);
	
		enableBackGround = false;
		enableScrollBackGround = false;
		enteredSpecificShop = false;
		
		enteredInMissionSelection = false;
		// Initial main-view layout: buttons 1 and 3 visible and button 2 hidden. Home swaps 1 and
		// 2, and the map button swaps them back.
		cameraButton_1.SetActive(true);
		cameraButton_2.SetActive(false);
		cameraButton_3.SetActive(true);
	
				
		// Caches the component for each button in the same order as the tagged array.
		for(int i = 0; i < selectMissionButtonsList.Length; i++)
		{
			ShowTouchedMission showTouchedMissionTemp = selectMissionButtonsList[i].GetComponent<ShowTouchedMission>();
			showTouchedMissionList.Add(showTouchedMissionTemp);
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// The main tap handler runs in the main view and in mission selection. The else branch
		// serves IAP and the life screen, and a shop or equipment view falls through both with no
		// 3D taps.
		if(enteredSpecificShop == false || enteredInMissionSelection == true)
		{
			// An open option window blocks every 3D tap in this branch.
			if(applicationStateManager.showOptionWindow == false)
			{
				// Runs only while exactly one finger is down. A second finger suspends tap
				// handling until it lifts.
				if(Input.touchCount == 1)
				{
					int fingerNumberIndex = 0;
					if(Input.GetTouch(fingerNumberIndex).phase == TouchPhase.Began)
					{
						newTouch = true;
						timerForFinger = Time.time;
						
						// Reset first, so a touch-down on empty space leaves no collider to match
						// on touch-up.
						rayHitInfoBegin = new RaycastHit();
						
						// Every raycast in this component uses this mask and a maximum distance of
						// 100.
						int layerMask = -1797;
						
						ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(fingerNumberIndex).position);
										
						Physics.Raycast(ray, out rayHitInfoBegin, 100, layerMask);
					}
					
					else if(Input.GetTouch(fingerNumberIndex).phase == TouchPhase.Ended)
					{												
						// The action is chosen on touch-up, from what the ray hits now, compared
						// where needed with the touch-down hit.
						newTouch = false;
						timerForFinger = Time.time;
						
						raycastHit = new RaycastHit();
						
						int layerMask = -1797;
						
						ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(fingerNumberIndex).position);
										
						if(Physics.Raycast(ray, out rayHitInfo, 100, layerMask)) 
						{
							// Shop taps skip the touch-down comparison and require the tutorial
							// flag for that shop. Setting enteredSpecificShop hands control to the
							// shop view until the back button.
							if(rayHitInfo.collider.gameObject.tag == "ItemShop")
							{
								if(shopTutorialManager.touch3d_ItemShop == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									// The shop's own camera takes over from the main camera, and
									// only this shop's scroll bar is enabled.
									itemShopCamera.GetComponent<Camera>().enabled = true;
									weaponShopCamera.GetComponent<Camera>().enabled = false;
									boosterShopCamera.GetComponent<Camera>().enabled = false;
									mainCamera.GetComponent<Camera>().enabled = false;
									bottomButtonEnabled = false;
									_itemShopScrollBar.SendMessage("EnableScrollableBar",true);
									_weaponShopScrollBar.SendMessage("EnableScrollableBar",false);
									_boosterShopScrollBar.SendMessage("EnableScrollableBar",false);
									enableBackGround = true;
									enableScrollBackGround = true;
									enteredSpecificShop = true;
								}							
							}
							else if(rayHitInfo.collider.gameObject.tag == "WeaponShop")
							{
								// Same sequence as the item shop, with the weapon camera and
								// weapon scroll bar.
								if(shopTutorialManager.touch3d_WeaponShop == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									itemShopCamera.GetComponent<Camera>().enabled = false;
									weaponShopCamera.GetComponent<Camera>().enabled = true;
									boosterShopCamera.GetComponent<Camera>().enabled = false;
									mainCamera.GetComponent<Camera>().enabled = false;
									bottomButtonEnabled = false;
									_weaponShopScrollBar.SendMessage("EnableScrollableBar",true);
									_itemShopScrollBar.SendMessage("EnableScrollableBar",false);
									_boosterShopScrollBar.SendMessage("EnableScrollableBar",false);
									enableBackGround = true;
									enableScrollBackGround = true;
									enteredSpecificShop = true;
								}
							}
							else if(rayHitInfo.collider.gameObject.tag == "BoosterShop")
							{
								// Same sequence as the item shop, with the booster camera and
								// booster scroll bar.
								if(shopTutorialManager.touch3d_BoosterShop == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									itemShopCamera.GetComponent<Camera>().enabled = false;
									weaponShopCamera.GetComponent<Camera>().enabled = false;
									boosterShopCamera.GetComponent<Camera>().enabled = true;
									mainCamera.GetComponent<Camera>().enabled = false;
									bottomButtonEnabled = false;
									_weaponShopScrollBar.SendMessage("EnableScrollableBar",false);
									_itemShopScrollBar.SendMessage("EnableScrollableBar",false);
									_boosterShopScrollBar.SendMessage("EnableScrollableBar",true);
									enableBackGround = true;
									enableScrollBackGround = true;
									enteredSpecificShop = true;
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "HomeButton" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								if(shopTutorialManager.touch3d_Home == true)
								{	
									// A detected clock cheat opens a notice instead of moving to
									// the build view.
									if(getWWWTimeCS.IsTimeCheatDetected())
									{
										rateAppScreenManager.ShowCheatDetectedForShop(true);									
									}
									else
									{
										shopTutorialManager.StepDone();
										PlayButtonSound(true);
										
										// Unlike settings and equip, this move saves no previous
										// pose, so the back paths leave the camera here.
										mainCamera.transform.position = cameraPosition_Build.transform.position;
										mainCamera.transform.rotation = cameraPosition_Build.transform.rotation;
										
										cameraButton_1.SetActive(false);
										cameraButton_2.SetActive(true);
									}
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "CameraButton_#1" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								// Identical to the SettingsButton branch below, so both must
								// change together.
								if(shopTutorialManager.touch3d_SettingButton == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);

									// Pose is saved before the move so
									// ReturnFromOptionInMainScreen can put the camera back.
									lastMainCameraPosition = mainCamera.transform.position;
									lastMainCameraRotation = mainCamera.transform.rotation;
									
									mainCamera.transform.position = cameraPosition_Settings.transform.position;
									mainCamera.transform.rotation = cameraPosition_Settings.transform.rotation;
									
									// Passes this component so the option screen can call back
									// into it; enteredSpecificShop stays false, which keeps this
									// handler active once the option window closes.
									applicationStateManager.ShowOptionFromMainScreen(true, this);
									
									playerLivesManager.ActivateLivesManager(false);
									
									HideBottomButton(true);
									
									enteredSpecificShop = false;
									upperBarEnabled = false;
									
									bottomButtonEnabled = false;
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "CameraButton_#2" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								if(shopTutorialManager.touch3d_Map == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									
									// Map view: button 1 returns and button 2 hides, the reverse
									// of Home.
									mainCamera.transform.position = cameraPosition_Map.transform.position;
									mainCamera.transform.rotation = cameraPosition_Map.transform.rotation;
									
									cameraButton_1.SetActive(true);
									cameraButton_2.SetActive(false);
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "CameraButton_#3" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								// Opens the equipment view. The player is placed for display, the
								// camera pose is saved, and enteredSpecificShop blocks this
								// handler until back.
								if(shopTutorialManager.touch3d_Equip == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									player.transform.position = playerPosition_Equip.transform.position;
									player.transform.rotation = playerPosition_Equip.transform.rotation;
									
									lastMainCameraPosition = mainCamera.transform.position;
									lastMainCameraRotation = mainCamera.transform.rotation;
										
										mainCamera.transform.position = cameraPosition_PlayerEquip.transform.position;
										mainCamera.transform.rotation = cameraPosition_PlayerEquip.transform.rotation;
										
										weaponShopCamera.GetComponent<Camera>().enabled = false;
										boosterShopCamera.GetComponent<Camera>().enabled = false;
										
										bottomButtonEnabled = false;
										
										equipmentManager.EnableBaseWindow(true);
										equipmentManager.EnableEquipMenuBar(true);
										
										enableBackGround = true;
										enableScrollBackGround = true;
										enteredSpecificShop = true;
								}
							}
							else if(rayHitInfo.collider.gameObject.tag == "SelectMissionButton" && (rayHitInfoBegin.collider.gameObject == rayHitInfo.collider.gameObject))
							{
								if(shopTutorialManager.touch3d_SelectMission == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									// Each mission button carries its own id and selects itself.
									ShowTouchedMission showTouchedMissionTemp = rayHitInfo.collider.gameObject.GetComponent<ShowTouchedMission>();
									showTouchedMissionTemp.SetMissionParameters(showTouchedMissionTemp.id);
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "3b - ConfirmMission_StartMission" && (rayHitInfoBegin.collider.gameObject == rayHitInfo.collider.gameObject))
							{
								// Confirmed start. The guard keeps a repeat tap from spending a
								// second life.
								if(missionSelectedAndStarted == false)
								{
									// A fire weapon is ensured on the player and on the equipment
									// page before the mission loads.
									equippedWeaponAndItems.SetFireGunIfNoWeaponEquipped();
									equipmentPage.SendMessage("AutoEquipGunIfNoFireWeaponEquipped");
																			
									// Any open dialogue is closed before the launch.
									dialogueSystem.DisableDialogForced();
									
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									missionSelectedAndStarted = true;
									startMissionDenyScreen.SetActive(false);
									selectedMissionIndicator.SetActive(true);
									PlayerCanEnterInMission(loadTouchedMissionFromGoButton);
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "3a - ConfirmMission_BackButton" && (rayHitInfoBegin.collider.gameObject == rayHitInfo.collider.gameObject))
							{
								// Closes every confirmation and deny panel and shows the selection
								// indicator again.
								if(shopTutorialManager.touch3d_MissionConfirmationBackButton == true)
								{
									PlayButtonSoundDeny(true);
									startMissionConfirmationScreen.SetActive(false);
									startMissionDenyScreen.SetActive(false);
									ow_startMissionDenyScreen.SetActive(false);
									
									selectedMissionIndicator.SetActive(true);
								}
							}
							else if(rayHitInfo.collider.gameObject.tag == "StartMissionButton" && (rayHitInfoBegin.collider.gameObject == rayHitInfo.collider.gameObject))
							{
								// Needs at least one life. With 0 lives the tap opens the life
								// screen instead, unless it is already open.
								if(shopTutorialManager.touch3d_StartMission == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									if(playerInformation.actualNumberOfLives > 0)
									{
										loadTouchedMissionFromGoButton = rayHitInfo.collider.gameObject.GetComponent<LoadTouchedMission>();
										// Unlocked missions get the confirmation panel and locked
										// ones the deny panel. Either way the indicator is hidden
										// while the panel is up.
										if(loadTouchedMissionFromGoButton.missionIslocked == false)
										{
											startMissionDenyScreen.SetActive(false);
											startMissionConfirmationScreen.SetActive(true);
											
											selectedMissionIndicator.SetActive(false);
										}
										else
										{
											startMissionConfirmationScreen.SetActive(false);
											startMissionDenyScreen.SetActive(true);
											
											selectedMissionIndicator.SetActive(false);
										}
									}
									else
									{
										if(enteredInLifeScreen == false)
										{
											GoToLifeScreen();
										}
									}
								}							
							}
							else if(rayHitInfo.collider.gameObject.tag == "OW_SelectMissionButton" && (rayHitInfoBegin.collider.gameObject == rayHitInfo.collider.gameObject))
							{
								// Selecting an open-world mission needs no tutorial flag. The
								// touched button becomes the one the start button checks.
								PlayButtonSound(true);
								OW_ShowTouchedMission ow_ShowTouchedMissionTemp = rayHitInfo.collider.gameObject.GetComponent<OW_ShowTouchedMission>();
								ow_ShowTouchedMissionTemp.SetOWMissionData();
															
								ow_ShowTouchedMission_ActualMissionButton = ow_ShowTouchedMissionTemp;
							}
							else if(rayHitInfo.collider.gameObject.tag == "OW_StartMissionButton" && (rayHitInfoBegin.collider.gameObject == rayHitInfo.collider.gameObject))
							{
								// The open-world start checks, in order: lives above 0, then
								// whether the selected button allows entry, then the guard flag,
								// then the launcher's own canEnterMission.
								if(playerInformation.actualNumberOfLives > 0)
								{
									if(ow_ShowTouchedMission_ActualMissionButton.GetCanEnterMission() == true)
									{
										if(missionSelectedAndStarted == false)
										{
											// Only a launcher that lets the player in locks
											// further starts in this menu session.
											OW_LaunchMissionController ow_LaunchMissionController = rayHitInfo.collider.gameObject.GetComponent<OW_LaunchMissionController>();
											if(ow_LaunchMissionController.canEnterMission == true)
											{
												missionSelectedAndStarted = true;
												PlayButtonSound(true);
												PlayerCanEnterInOpenWorld(ow_LaunchMissionController);
											}
											else
											{
												PlayButtonSoundDeny(true);										
											}						
										}
									}
									else
									{
										// The selected open-world mission cannot be entered, so
										// its deny panel replaces the selection indicator.
										ow_startMissionDenyScreen.SetActive(true);
										
										selectedMissionIndicator.SetActive(false);									
									}
								}
								else
								{
									if(enteredInLifeScreen == false)
									{
										GoToLifeScreen();
									}
								}
							}
							else if(rayHitInfo.collider.gameObject.tag == "CreatedItem")
							{
								// Created objects are picked on any touch-up over them, with no
								// touch-down comparison, and the item manager is told of the pick.
								rayHitInfo.collider.gameObject.SendMessage("PickCreatedObject");
								createItemManager.PickedObjetFromDesktop();
							}
							else if(rayHitInfo.collider.gameObject.tag == "CreatedWeapon")
							{
								// Picking a created weapon also advances the tutorial; picking an
								// item does not.
								shopTutorialManager.StepDone();
								rayHitInfo.collider.gameObject.SendMessage("PickCreatedObject");
								createItemManager.PickedObjetFromDesktop();			
							}
						}
						
						// Second chain, run on the same touch-up hit after the first one, for
						// buttons matched by name.
						if(rayHitInfo.collider)
						{
							// Same sequence as the CameraButton_#1 branch above.
							if(rayHitInfo.collider.gameObject.name == "SettingsButton" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								if(shopTutorialManager.touch3d_SettingButton == true)
								{
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
									
									lastMainCameraPosition = mainCamera.transform.position;
									lastMainCameraRotation = mainCamera.transform.rotation;
									
									mainCamera.transform.position = cameraPosition_Settings.transform.position;
									mainCamera.transform.rotation = cameraPosition_Settings.transform.rotation;
									
									applicationStateManager.ShowOptionFromMainScreen(true, this);
									
									playerLivesManager.ActivateLivesManager(false);
									
									HideBottomButton(true);
									
									enteredSpecificShop = false;
									upperBarEnabled = false;
									
									bottomButtonEnabled = false;
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "TutorialStart" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								// The tutorial starts without a tutorial-flag check. GUI and
								// bottom buttons are hidden and the loading cube shown, and the
								// camera switches to perspective at the loading pose before
								// LoadLevel replaces the scene.
								PlayButtonSound(true);
								gameController.SendMessage("DisableAllGUI");
								upperBarEnabled = false;
								HideBottomButton(true);
								loadingScreenManager.SetLoadingTexture();
								loadingCubeRenderer.enabled = true;
								
								mainCamera.GetComponent<Camera>().orthographic = false;
								mainCamera.transform.position = cameraPositionLoading.transform.position;
								mainCamera.transform.rotation = cameraPositionLoading.transform.rotation;
								
								playerLivesManager.ActivateLivesManager(false);
								
								// Only the objects given to DontDestroyOnLoad in Start carry over
								// into the loaded scene.
								Application.LoadLevel("FirstLevel_Tutorial_Final"); 
							}
							else if(rayHitInfo.collider.gameObject.name == "Chapter_Selector_#1" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								// The four chapter selectors run the same sequence and differ only
								// in chapter number. Only chapter 1 advances the tutorial step.
								if(shopTutorialManager.touch3d_ChapterSelector == true)
								{
									// Refreshes fire-weapon ammo before the mission list opens.
									weaponsButtonManager.ForceFireWeaponsAmmoUpdate();
									
									shopTutorialManager.StepDone();
									PlayButtonSound(true);
										
									// Saved so the back button can return from the shared chapter
									// pose.
									lastMainCameraPosition = mainCamera.transform.position;
									lastMainCameraRotation = mainCamera.transform.rotation;
									
									mainCamera.transform.position = cameraPosition_Chapter1.transform.position;
									mainCamera.transform.rotation = cameraPosition_Chapter1.transform.rotation;
									
									showTouchedMissionBackground.SetMissionBackground(1);
									
									mainCamera.GetComponent<Camera>().orthographic = true;
									
									// Shows chapter 1's container and moves the other three up by
									// 10.
									chapter1MissionContainer.transform.localPosition = Vector3.zero;	
									chapter2MissionContainer.transform.localPosition = new Vector3(0,10,0);
									chapter3MissionContainer.transform.localPosition = new Vector3(0,10,0);
									chapter4MissionContainer.transform.localPosition = new Vector3(0,10,0);
									
									cameraButton_1.SetActive(false);
									cameraButton_3.SetActive(false);
									
									// Reselects the saved mission. The loop stops at the first id
									// match; with no match, no mission is selected.
									for(int i = 0; i < showTouchedMissionList.Count; i++)
									{
										if(showTouchedMissionList[i].id == listOfMissionsForSave.chapter1LastMissionSelected)
										{								
											showTouchedMissionList[i].SetMissionParameters(listOfMissionsForSave.chapter1LastMissionSelected);
											break;
										}
									}
									
									navigationBar.transform.localPosition = new Vector3(0,-10,0);
									
									// Keeps Update's main handler active while the chapter list is
									// up, and makes OnGUI show the back button.
									enteredInMissionSelection = true;
								}								
							}
							else if(rayHitInfo.collider.gameObject.name == "Chapter_Selector_#2" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								if(shopTutorialManager.touch3d_ChapterSelector == true)
								{
									weaponsButtonManager.ForceFireWeaponsAmmoUpdate();
									
									PlayButtonSound(true);
										
									lastMainCameraPosition = mainCamera.transform.position;
									lastMainCameraRotation = mainCamera.transform.rotation;
									
									mainCamera.transform.position = cameraPosition_Chapter1.transform.position;
									mainCamera.transform.rotation = cameraPosition_Chapter1.transform.rotation;
									
									// Same sequence as chapter 1 with background and container 2,
									// minus the tutorial step.
									showTouchedMissionBackground.SetMissionBackground(2);
									
									mainCamera.GetComponent<Camera>().orthographic = true;
									
									chapter1MissionContainer.transform.localPosition = new Vector3(0,10,0);	
									chapter2MissionContainer.transform.localPosition = Vector3.zero;
									chapter3MissionContainer.transform.localPosition = new Vector3(0,10,0);
									chapter4MissionContainer.transform.localPosition = new Vector3(0,10,0);
									
									cameraButton_1.SetActive(false);
									cameraButton_3.SetActive(false);
									
									for(int i = 0; i < showTouchedMissionList.Count; i++)
									{
										if(showTouchedMissionList[i].id == listOfMissionsForSave.chapter2LastMissionSelected)
										{
											showTouchedMissionList[i].SetMissionParameters(listOfMissionsForSave.chapter2LastMissionSelected);
											break;
										}
									}
									
									navigationBar.transform.localPosition = new Vector3(0,-10,0);
									
									enteredInMissionSelection = true;
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "Chapter_Selector_#3" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								if(shopTutorialManager.touch3d_ChapterSelector == true)
								{
									weaponsButtonManager.ForceFireWeaponsAmmoUpdate();
									
									PlayButtonSound(true);
										
									lastMainCameraPosition = mainCamera.transform.position;
									lastMainCameraRotation = mainCamera.transform.rotation;
										
									
									mainCamera.transform.position = cameraPosition_Chapter1.transform.position;
									mainCamera.transform.rotation = cameraPosition_Chapter1.transform.rotation;
									
									// Same sequence with chapter 3.
									showTouchedMissionBackground.SetMissionBackground(3);
									
									mainCamera.GetComponent<Camera>().orthographic = true;
									
									chapter1MissionContainer.transform.localPosition = new Vector3(0,10,0);	
									chapter2MissionContainer.transform.localPosition = new Vector3(0,10,0);
									chapter3MissionContainer.transform.localPosition = Vector3.zero;
									chapter4MissionContainer.transform.localPosition = new Vector3(0,10,0);
									
									cameraButton_1.SetActive(false);
									cameraButton_3.SetActive(false);
									
									for(int i = 0; i < showTouchedMissionList.Count; i++)
									{
										if(showTouchedMissionList[i].id == listOfMissionsForSave.chapter3LastMissionSelected)
										{
											showTouchedMissionList[i].SetMissionParameters(listOfMissionsForSave.chapter3LastMissionSelected);
											break;
										}
									}
									
									navigationBar.transform.localPosition = new Vector3(0,-10,0);
									
									enteredInMissionSelection = true;
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "Chapter_Selector_#4" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								if(shopTutorialManager.touch3d_ChapterSelector == true)
								{
									weaponsButtonManager.ForceFireWeaponsAmmoUpdate();
									
									PlayButtonSound(true);
										
									lastMainCameraPosition = mainCamera.transform.position;
									lastMainCameraRotation = mainCamera.transform.rotation;
										
									mainCamera.transform.position = cameraPosition_Chapter1.transform.position;
									mainCamera.transform.rotation = cameraPosition_Chapter1.transform.rotation;
									
									// Same sequence with chapter 4.
									showTouchedMissionBackground.SetMissionBackground(4);
									
									mainCamera.GetComponent<Camera>().orthographic = true;
									
									chapter1MissionContainer.transform.localPosition = new Vector3(0,10,0);	
									chapter2MissionContainer.transform.localPosition = new Vector3(0,10,0);
									chapter3MissionContainer.transform.localPosition = new Vector3(0,10,0);
									chapter4MissionContainer.transform.localPosition = Vector3.zero;
									
									cameraButton_1.SetActive(false);
									cameraButton_3.SetActive(false);
									
									for(int i = 0; i < showTouchedMissionList.Count; i++)
									{
										if(showTouchedMissionList[i].id == listOfMissionsForSave.chapter4LastMissionSelected)
										{
											showTouchedMissionList[i].SetMissionParameters(listOfMissionsForSave.chapter4LastMissionSelected);
											break;
										}
									}
									
									navigationBar.transform.localPosition = new Vector3(0,-10,0);
									
									enteredInMissionSelection = true;
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "Chapter_Selector_OW" && rayHitInfoBegin.collider.gameObject.name == rayHitInfo.collider.gameObject.name)
							{
								if(shopTutorialManager.touch3d_ChapterSelector == true)
								{
									weaponsButtonManager.ForceFireWeaponsAmmoUpdate();
									
									PlayButtonSound(true);
										
									lastMainCameraPosition = mainCamera.transform.position;
									lastMainCameraRotation = mainCamera.transform.rotation;
									
									// The open-world list is framed from the tutorial marker, not
									// the chapter one.
									mainCamera.transform.position = cameraPosition_Tutorial.transform.position;
									mainCamera.transform.rotation = cameraPosition_Tutorial.transform.rotation;
									
									mainCamera.GetComponent<Camera>().orthographic = true;
									
									navigationBar.transform.localPosition = new Vector3(0,-10,0);
									
									navigationBar.transform.localPosition = new Vector3(0,-10,0);
									
									cameraButton_1.SetActive(false);
									cameraButton_3.SetActive(false);
									
									// Builds the tab name from the saved zero-based index, so 0
									// gives "OW_Mission_Tab_1". Find only sees active objects, so
									// that tab must be active here.
									ow_ShowTouchedMission_ActualMissionButton = GameObject.Find("OW_Mission_Tab_"+(listOfMissionsForSave.owLastMissionSelected+1)).GetComponent<OW_ShowTouchedMission>();
									ow_ShowTouchedMission_ActualMissionButton.SetOWMissionData();
									
									enteredInMissionSelection = true;
								}
							}
							else if(rayHitInfo.collider.gameObject.name == "2a - RateApp_No_Button")
							{
								// The rate-app and notice buttons act on any touch-up over them,
								// with no tutorial or touch-down check.
								rateAppScreenManager.RateAppButtonPressed_No();
							}
							else if(rayHitInfo.collider.gameObject.name == "2b - RateApp_LATER_Button")
							{
								rateAppScreenManager.RateAppButtonPressed_Later();
							}
							else if(rayHitInfo.collider.gameObject.name == "2c - RateApp_YES_Button")
							{
								rateAppScreenManager.RateAppButtonPressed_Yes();
							}
							else if(rayHitInfo.collider.gameObject.name == "2 - Cheat_OK_Button")
							{
								rateAppScreenManager.CheatOkButtonPressed();
							}
							else if(rayHitInfo.collider.gameObject.name == "2 - ConnectToInternetError_Retry_Button")
							{
								rateAppScreenManager.RetryToConnectButtonPressed();
							}
						}
					}
					
					else if(Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						// Clears the touch flag once the finger drags.
						newTouch = false;
					}
				}
			}
				
			// Raises the bottom buttons by 0.005 per frame. Starting at 0 with a max of 0.1, they
			// need 20 frames, and the last step can overshoot the max by up to 0.005.
			if(firstCameraRun == true)
			{
				if(cameraButton_2.transform.localPosition.y < mainMenuButtonHeightMax)
				{
					cameraButton_1.transform.localPosition += new Vector3(0,0.005f,0);
					cameraButton_2.transform.localPosition += new Vector3(0,0.005f,0);
					cameraButton_3.transform.localPosition += new Vector3(0,0.005f,0);
				}
				else
				{
					firstCameraRun = false;
				}
			}
			else
			{
				if(cameraButton_2.transform.localPosition.y < mainMenuButtonHeightMax)
				{
					cameraButton_1.transform.localPosition += new Vector3(0,0.005f,0);
					cameraButton_2.transform.localPosition += new Vector3(0,0.005f,0);
					cameraButton_3.transform.localPosition += new Vector3(0,0.005f,0);
				}
			}
		}
		else	
		{
			// IAP and the life screen act on TouchPhase.Began for every finger down. There is no
			// touch-up match, so a press counts as soon as it lands.
			if(enteredInIAP == true || enteredInLifeScreen == true)
			{
				if(applicationStateManager.showOptionWindow == false)
				{
					int touchedCount = Input.touches.Length;
					
					for(int i = 0; i < touchedCount; i++)
					{
						if(Input.GetTouch(i).phase == TouchPhase.Began) 
						{
							newTouch = true;
							timerForFinger = Time.time;
							raycastHit = new RaycastHit();
							
							int layerMask = -1797;
							
							ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(i).position);
											
							if(Physics.Raycast(ray, out rayHitInfo, 100, layerMask)) 
							{
								// Buying lives is offered only below the maximum. With full lives
								// the completion screen is shown.
								if(rayHitInfo.collider.gameObject.name == "1 - LifeButton_BuyWithDiamonds")
								{
									if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives)
									{
										PlayButtonSound(true);
										inGameUpperBarManager.lifeButtonsManager.ShowLifeScreenConfirmation(true);
									}
									else
									{
										PlayButtonSoundDeny(true);
										inGameUpperBarManager.lifeButtonsManager.ShowLifeCompleteScreen(true);
									}	
								}
								else if(rayHitInfo.collider.gameObject.name == inGameUpperBarManager.lifeScreenConfirmationButtonOk_GO.gameObject.name)
								{
									// Confirmation OK. With 3 diamonds and 2 missing lives, 3 >=
									// 2, so BuyAllLife runs; with 1 diamond the no-diamonds screen
									// opens instead.
									PlayButtonSound(true);
									inGameUpperBarManager.lifeScreenConfirmation_GO.SetActive(false);
									
									if(playerInformation.totalDiamonds >= playerInformation.actualMissingLives)
									{
										if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives)
										{
											if(playerInformation.totalDiamonds >= playerInformation.actualMissingLives)
											{
												playerLivesManager.BuyAllLife();
											}
										}
										else
										{
											PlayButtonSoundDeny(true);
											inGameUpperBarManager.lifeButtonsManager.ShowLifeCompleteScreen(true);
										}							
									}
									else
									{
										inGameUpperBarManager.lifeButtonsManager.ShowNoDiamondsScreen(true);
									}		
								}
								else if(rayHitInfo.collider.gameObject.name == inGameUpperBarManager.lifeScreenConfirmationButtonDeny_GO.gameObject.name)
								{
									// Deny just closes the confirmation.
									PlayButtonSoundDeny(true);
									inGameUpperBarManager.lifeScreenConfirmation_GO.SetActive(false);
								}
								else if(rayHitInfo.collider.gameObject.name == "2 - LifeButton - WatchADForLife")
								{
									// An ad grants a life only below the maximum and while
									// gettedLifesFromAD is under maxLifesFromAD.
									if(playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives)
									{
										if(playerInformation.gettedLifesFromAD < playerInformation.maxLifesFromAD)
										{
											PlayButtonSound(true);
											inGameUpperBarManager.lifeScreenConfirmation_GO.SetActive(false);
											playerLivesManager.WatchAdForRetrieveOneLife();
										}
										else
										{
											inGameUpperBarManager.PlayButtonSoundDeny(true);
											inGameUpperBarManager.lifeButtonsManager.ShowLifeScreenConfirmation(false);
										}
									}
									else
									{
										PlayButtonSoundDeny(true);
										inGameUpperBarManager.lifeButtonsManager.ShowLifeCompleteScreen(true);
									}
								}
								else if(rayHitInfo.collider.gameObject.name == "4c - BackButtonBKG")
								{
									// Closes the completion screen through the upper-bar manager's
									// own deny sound.
									inGameUpperBarManager.PlayButtonSoundDeny(true);
									inGameUpperBarManager.lifeButtonsManager.ShowLifeCompleteScreen(false);
								}
							}
						}
					}
				}
			}
			
			// Lowers the bottom buttons by 0.005 per frame until button 2 reaches
			// mainMenuButtonHeightMin.
			if(cameraButton_2.transform.localPosition.y > mainMenuButtonHeightMin)
			{
				cameraButton_1.transform.localPosition -= new Vector3(0,0.005f,0);
				cameraButton_2.transform.localPosition -= new Vector3(0,0.005f,0);
				cameraButton_3.transform.localPosition -= new Vector3(0,0.005f,0);
			}
		}
	}
	
	
	//=========================================================================================================
	
	void OnGUI()
	{
		// The skin is set on every OnGUI call, because GUI.skin applies only to the current GUI
		// pass.
		GUI.skin = mainMenuWindowSkin;
		
		// Scale of the current screen against 960x640. The matrix below multiplies every Rect,
		// including those already sized from scaledWidth and scaledHeight.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // this in your case will always be equal 1
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		// draw your GUI controls here:

		if(enableBackGround == true)
		{
			// Background of the selected shop item. The scroll background is drawn only inside it.
			GUI.Label(windowSelectedItemBackgroundRect,selectedItemStartingBackground);
			
			if(enableScrollBackGround == true)
			{
				GUI.DrawTexture(scrollBarBackgroundRectangle, scrollBarBackgroundTexture);
			}
		}

		
		if(upperBarEnabled == true)
		{
			// The upper bar is drawn with the skin's "UpperBarStyle" and no text.
			GUI.Label(upperBarRectangle, string.Empty, "UpperBarStyle");
				
			// Skull Area
			GUI.DrawTexture(skullBackgroundCounterRectangle,skullBackgroundTexture);
			// Skull total, prefixed with "x".
			GUI.Label(skullCounterRectangle,"x"+playerInformation.totalSkulls.ToString(),"GoldSkullIcon");
			
			// Money Area
			if(PlayButtonSound(GUIButton.Button(moneyButtonRectangle,string.Empty,"ButtonMoney")))
			{
				// PlayButtonSound passes the click result through, so the sound plays only on the
				// frame the button is clicked. EnterIAP is not called again while IAP is already
				// open.
				if(	enteredInIAP == false)
				{
					EnterIAP();
				}
			}			
			
			// Diamond Area
			if(PlayButtonSound(GUIButton.Button(diamondsButtonRectangle,string.Empty,"ButtonDiamond")))
			{
				// Diamonds lead to the same IAP screen as money.
				if(	enteredInIAP == false)
				{
					EnterIAP();
				}
			}
			
			// The add-lives button opens the life screen with no click sound.
			if(GUIButton.Button(addLifesButtonRectangle,string.Empty,"ButtonAddLife"))
			{
				if(enteredInLifeScreen == false)
				{
					GoToLifeScreen();
				}
			}
			
			// Money and diamonds are read from PlayerInformation on every repaint.
			GUI.Label(moneyLabelRectangle, playerInformation.totalMoney.ToString(), "MoneyDiamondsCounter");
			GUI.Label(diamondsLabelRectangle,playerInformation.totalDiamonds.ToString(),"MoneyDiamondsCounter");
			
			// IAP and the life screen set enteredSpecificShop, so the back button also serves
			// them.
			if(enteredSpecificShop == true || enteredInMissionSelection == true)
			{
				// Same exit sequence as BackButtonPressed, so the two must stay in sync. Equipment
				// ids are gathered first, before the equipment pages are hidden further down.
				if(PlayButtonSoundDeny(GUIButton.Button(backButtonRectangle,inGameUpperBarManager.lifeButtonsManager.backButtonText,"SHOP_ButtonBack")))
				{
					RetrieveEquipmentID();
					
					shopTutorialManager.StepDone();
					
					// Restores the pose saved by the view being left and clears the marker.
					if(lastMainCameraPosition != Vector3.zero)
					{
						mainCamera.transform.position = lastMainCameraPosition;
						mainCamera.transform.rotation = lastMainCameraRotation;
						lastMainCameraPosition = Vector3.zero;
						lastMainCameraRotation = Quaternion.identity;
					}
					
					mainCamera.GetComponent<Camera>().orthographic = false;
					
					navigationBar.transform.localPosition = new Vector3(0,0,0);
					
					player.transform.position = playerPosition_StartingPoint.transform.position;
					player.transform.rotation = playerPosition_StartingPoint.transform.rotation;
					
					equipmentUpgradePlayerCamera.GetComponent<Camera>().enabled = false;
					
					itemShopCamera.GetComponent<Camera>().enabled = false;
					
					weaponShopCamera.GetComponent<Camera>().enabled = false;
					boosterShopCamera.GetComponent<Camera>().enabled = false;
					mainCamera.GetComponent<Camera>().enabled = true;
					
					bottomButtonEnabled = true;
					
					_itemShopScrollBar.SendMessage("EnableScrollableBar",false);
					_weaponShopScrollBar.SendMessage("EnableScrollableBar",false);
					_boosterShopScrollBar.SendMessage("EnableScrollableBar",false);
					
					equipmentManager.EnableBaseWindow(false);
					equipmentManager.EnableEquipMenuBar(false);
					
					menuInventory.SendMessage("ShowItemEquipment",false);
					equipmentPage.SendMessage("ShowWeaponEquipment",false);
				
					enableBackGround = false;
					enableScrollBackGround = false;
					enteredSpecificShop = false;
					
					startMissionConfirmationScreen.SetActive(false);
					selectedMissionIndicator.SetActive(true);
					startMissionDenyScreen.SetActive(false);
					
					// Brings back buttons 1 and 3, which the chapter selectors hide.
					if(enteredInMissionSelection == true)
					{
						cameraButton_1.SetActive(true);
						cameraButton_3.SetActive(true);
					}
					enteredInMissionSelection = false;
						
					// Leaving IAP puts the bottom buttons back in place and restores their saved
					// active states.
					if(enteredInIAP == true)
					{
						HideBottomButton(false);
						enteredInIAP = false;
						SetActiveInHierarchyBottomButton(true);
						IAP_FreeButtons.SetActive(false);
					}
					
					// Leaving the life screen closes its confirmation and completion panels first.
					if(enteredInLifeScreen == true)
					{
						HideBottomButton(false);
						inGameUpperBarManager.lifeScreenConfirmation_GO.SetActive(false);						
						inGameUpperBarManager.lifeButtonsManager.ShowLifeCompleteScreen(false);
						enteredInLifeScreen = false;
						SetActiveInHierarchyBottomButton(true);
					}
					
					// Every exit through the back button ends with a save.
					saveGameController.DeleteOldAndSaveGameNow();
				}
			}
			
			// Equipment menu bar hidden. The warning icon shows while the network time is not
			// validated, and pressing it hides the scroll bars and lives bar behind the error
			// button.
			if(equipmentManager.GetEquipMenuBarVisibility() == false)
			{
				if(getWWWTimeCS.timeIsValidated == false)
				{				
					if(GUIButton.Button(internetAdviceRectangle, string.Empty, "NoInternetIcon"))
					{
						// Current scroll-bar visibility is kept so dismissing the error can
						// restore it.
						internetErrorPrevVisibility_Item = _itemShopScrollBar.GetScrollableBarVisibility();
												
						internetErrorPrevVisibility_Weapon = _weaponShopScrollBar.GetScrollableBarVisibility();
						
						internetErrorPrevVisibility_Booster = _boosterShopScrollBar.GetScrollableBarVisibility();
						
						_itemShopScrollBar.EnableScrollableBar(false);
						_weaponShopScrollBar.EnableScrollableBar(false);
						_boosterShopScrollBar.EnableScrollableBar(false);
						
						playerLivesManager.SetLivesBarVisibilityForInternetError(false);
						
						showErrorButton = true;
					}
				}
					
				if(showErrorButton == true)
				{
					// The label text comes from GetWWWTimeCS. Pressing it restores the saved
					// scroll-bar states and the lives bar.
					if(GUIButton.Button(errorButtonRectangle, getWWWTimeCS.noInterntConnection,"ErrorButton"))
					{
						showErrorButton = false;
						
						_itemShopScrollBar.EnableScrollableBar(internetErrorPrevVisibility_Item);
						_weaponShopScrollBar.EnableScrollableBar(internetErrorPrevVisibility_Weapon);
						_boosterShopScrollBar.EnableScrollableBar(internetErrorPrevVisibility_Booster);
						
						playerLivesManager.SetLivesBarVisibilityForInternetError(true);
					}
				}
			}
			else
			{
				// With the equipment bar visible, the icon follows lastRetrievedAcces and clicking
				// it does nothing.
				if(getWWWTimeCS.lastRetrievedAcces == false)
				{
					if(GUIButton.Button(internetAdviceRectangle, string.Empty, "NoInternetIcon"))
					{
					}
				}
				
				// An open error is closed with only the lives bar restored; the scroll bars keep
				// their current state.
				if(showErrorButton == true)
				{
					showErrorButton = false;
					
					playerLivesManager.SetLivesBarVisibilityForInternetError(true);
				}
			}
		}
	}

	// Called on Back Button Pressed
	public void BackButtonPressed()
	{
		// Acts only once the shop tutorial has ended and only while a shop, mission list, IAP or
		// life screen is open. It runs the same exit steps as the GUI back button, without a
		// sound.
		if(shopTutorialManager.inGameTutorialSave.shopTutorialIsEnded == true)
		{
		if(enteredSpecificShop == true || enteredInMissionSelection == true)
		{
			RetrieveEquipmentID();
			
			shopTutorialManager.StepDone();
			
			if(lastMainCameraPosition != Vector3.zero)
			{
				mainCamera.transform.position = lastMainCameraPosition;
				mainCamera.transform.rotation = lastMainCameraRotation;
				lastMainCameraPosition = Vector3.zero;
				lastMainCameraRotation = Quaternion.identity;
			}
			
			mainCamera.GetComponent<Camera>().orthographic = false;
			
			navigationBar.transform.localPosition = new Vector3(0,0,0);
			
			player.transform.position = playerPosition_StartingPoint.transform.position;
			player.transform.rotation = playerPosition_StartingPoint.transform.rotation;
			
			equipmentUpgradePlayerCamera.GetComponent<Camera>().enabled = false;
			
			itemShopCamera.GetComponent<Camera>().enabled = false;
			
			weaponShopCamera.GetComponent<Camera>().enabled = false;
			boosterShopCamera.GetComponent<Camera>().enabled = false;
			mainCamera.GetComponent<Camera>().enabled = true;
			
			bottomButtonEnabled = true;
			
			_itemShopScrollBar.SendMessage("EnableScrollableBar",false);
			_weaponShopScrollBar.SendMessage("EnableScrollableBar",false);
			_boosterShopScrollBar.SendMessage("EnableScrollableBar",false);
			
			equipmentManager.EnableBaseWindow(false);
			equipmentManager.EnableEquipMenuBar(false);
			
			menuInventory.SendMessage("ShowItemEquipment",false);
			equipmentPage.SendMessage("ShowWeaponEquipment",false);
		
			enableBackGround = false;
			enableScrollBackGround = false;
			enteredSpecificShop = false;
			
			startMissionConfirmationScreen.SetActive(false);
			selectedMissionIndicator.SetActive(true);
			startMissionDenyScreen.SetActive(false);
			
			if(enteredInMissionSelection == true)
			{
				cameraButton_1.SetActive(true);
				cameraButton_3.SetActive(true);
			}
			enteredInMissionSelection = false;
				
			if(enteredInIAP == true)
			{
				HideBottomButton(false);
				enteredInIAP = false;
				SetActiveInHierarchyBottomButton(true);
				IAP_FreeButtons.SetActive(false);
			}
			
			if(enteredInLifeScreen == true)
			{
				HideBottomButton(false);
				inGameUpperBarManager.lifeScreenConfirmation_GO.SetActive(false);						
				inGameUpperBarManager.lifeButtonsManager.ShowLifeCompleteScreen(false);
				enteredInLifeScreen = false;
				SetActiveInHierarchyBottomButton(true);
			}
			
			saveGameController.DeleteOldAndSaveGameNow();
		}
		}
	}
	
	// Method called when the player returns from the option screen in the main screen
	public void ReturnFromOptionInMainScreen()
	{
		// Called by the option screen on close. It restores the pose saved by the settings button,
		// turns the upper bar back on and restores the bottom buttons hidden on entry.
		if(lastMainCameraPosition != Vector3.zero)
		{
			mainCamera.transform.position = lastMainCameraPosition;
			mainCamera.transform.rotation = lastMainCameraRotation;
			lastMainCameraPosition = Vector3.zero;
			lastMainCameraRotation = Quaternion.identity;
		}
			
		mainCamera.GetComponent<Camera>().orthographic = false;
		
		navigationBar.transform.localPosition = new Vector3(0,0,0);
		
		upperBarEnabled = true;
		bottomButtonEnabled = true;
		
		HideBottomButton(false);
	}
	
	// Method to hide the bottom button from the menu
	public void HideBottomButton(bool _hide)
	{
		// true stores the current local positions, then drops all three buttons to x 0, z 0 and y
		// mainMenuButtonHeightMin. Calling true twice overwrites the stored positions with the
		// dropped ones.
		if(_hide == true)
		{
			mainMenuButtonLastPosition[0] = cameraButton_1.transform.localPosition;
			mainMenuButtonLastPosition[1] = cameraButton_2.transform.localPosition;
			mainMenuButtonLastPosition[2] = cameraButton_3.transform.localPosition;
			
			cameraButton_1.transform.localPosition = new Vector3(0,mainMenuButtonHeightMin,0);
			cameraButton_2.transform.localPosition = new Vector3(0,mainMenuButtonHeightMin,0);
			cameraButton_3.transform.localPosition = new Vector3(0,mainMenuButtonHeightMin,0);
		}
		else	
		{
			// Puts back the positions saved by the last HideBottomButton(true).
			cameraButton_1.transform.localPosition = mainMenuButtonLastPosition[0];		
			cameraButton_2.transform.localPosition = mainMenuButtonLastPosition[1];
			cameraButton_3.transform.localPosition = mainMenuButtonLastPosition[2];
		}
	}
	
	/// <summary>
	/// Active states saved by SetActiveInHierarchyBottomButton(false) and restored by its true
	/// call.
	/// </summary>
	private bool[] mainMenuButtonActiveInHierarchyState = new bool[3];
	
	public void SetActiveInHierarchyBottomButton(bool _active)
	{
		if(_active == false)
		{
			// activeInHierarchy also reflects the parents, so a button whose parent is inactive is
			// saved as inactive.
			mainMenuButtonActiveInHierarchyState[0] = cameraButton_1.activeInHierarchy;
			mainMenuButtonActiveInHierarchyState[1] = cameraButton_2.activeInHierarchy;
			mainMenuButtonActiveInHierarchyState[2] = cameraButton_3.activeInHierarchy;
			
			cameraButton_1.SetActive(false);
			cameraButton_2.SetActive(false);
			cameraButton_3.SetActive(false);
		}
		else
		{
			// Outside mission selection the saved states are restored. After IAP or the life
			// screen was opened from a chapter list, the main-view layout is forced instead and
			// the marker is cleared.
			if(wasInMissionSelection == false)
			{			
				cameraButton_1.SetActive(mainMenuButtonActiveInHierarchyState[0]);		
				cameraButton_2.SetActive(mainMenuButtonActiveInHierarchyState[1]);
				cameraButton_3.SetActive(mainMenuButtonActiveInHierarchyState[2]);
			}
			else
			{
				wasInMissionSelection = false;
				cameraButton_1.SetActive(true);
				cameraButton_2.SetActive(false);
				cameraButton_3.SetActive(true);
			}
		}
	}
	
	// Method for entering IAP
	public void EnterIAP()
	{
		// Shows the free-diamond buttons, fitted to current ad availability.
		IAP_FreeButtons.SetActive(true);
		iap_EarnDiamondsWorkingManager.SetAdButtonForAdAvailability();
	
		// First tears down whatever view is open, using the same steps as the back button. The
		// pose saved below is then the main-view pose.
		if(lastMainCameraPosition != Vector3.zero)
		{
			mainCamera.transform.position = lastMainCameraPosition;
			mainCamera.transform.rotation = lastMainCameraRotation;
			lastMainCameraPosition = Vector3.zero;
			lastMainCameraRotation = Quaternion.identity;
		}
		
		mainCamera.GetComponent<Camera>().orthographic = false;
		
		navigationBar.transform.localPosition = new Vector3(0,0,0);
		
		player.transform.position = playerPosition_StartingPoint.transform.position;
		player.transform.rotation = playerPosition_StartingPoint.transform.rotation;
		
		equipmentUpgradePlayerCamera.GetComponent<Camera>().enabled = false;
		
		itemShopCamera.GetComponent<Camera>().enabled = false;
		
		weaponShopCamera.GetComponent<Camera>().enabled = false;
		boosterShopCamera.GetComponent<Camera>().enabled = false;
		mainCamera.GetComponent<Camera>().enabled = true;
		
		bottomButtonEnabled = true;
		
		_itemShopScrollBar.SendMessage("EnableScrollableBar",false);
		_weaponShopScrollBar.SendMessage("EnableScrollableBar",false);
		_boosterShopScrollBar.SendMessage("EnableScrollableBar",false);
		
		equipmentManager.EnableBaseWindow(false);
		equipmentManager.EnableEquipMenuBar(false);
		
		menuInventory.SendMessage("ShowItemEquipment",false);
		equipmentPage.SendMessage("ShowWeaponEquipment",false);
		
		enableBackGround = false;
		enableScrollBackGround = false;
		enteredSpecificShop = false;
			
		// Remembers mission selection so the later restore uses the main-view button layout.
		if(enteredInMissionSelection == true)
		{
			wasInMissionSelection = true;
		}
		enteredInMissionSelection = false;
		
		
		if(enteredInIAP == true)
		{
			HideBottomButton(false);
			enteredInIAP = false;
		}
		// Coming from the life screen, button active states were already saved on entry there, so
		// they are not captured again.
		if(enteredInLifeScreen == true)
		{
			HideBottomButton(false);
			enteredInLifeScreen = false;
			inGameUpperBarManager.lifeScreenConfirmation_GO.SetActive(false);						
			inGameUpperBarManager.lifeButtonsManager.ShowLifeCompleteScreen(false);
		}
		else
		{
			SetActiveInHierarchyBottomButton(false);
		}
		
		// Captured after the restore above, so back returns to the main-view pose.
		lastMainCameraPosition = mainCamera.transform.position;
		lastMainCameraRotation = mainCamera.transform.rotation;
			
		mainCamera.transform.position = cameraPosition_IAP.transform.position;
		mainCamera.transform.rotation = cameraPosition_IAP.transform.rotation;
		
		// Saves the just-restored positions and drops the buttons.
		HideBottomButton(true);
		
		// Routes Update to the IAP/life-screen handler and makes OnGUI show the back button.
		enteredSpecificShop = true;
		
		bottomButtonEnabled = false;
		
		enteredInIAP = true;
		enteredInLifeScreen = false;
	}
	
	// Method for entering Life Screen
	public void GoToLifeScreen()
	{
		// Mirror of EnterIAP for the life screen, with the same teardown first.
		if(lastMainCameraPosition != Vector3.zero)
		{
			mainCamera.transform.position = lastMainCameraPosition;
			mainCamera.transform.rotation = lastMainCameraRotation;
			lastMainCameraPosition = Vector3.zero;
			lastMainCameraRotation = Quaternion.identity;
		}
		
		mainCamera.GetComponent<Camera>().orthographic = false;
		
		navigationBar.transform.localPosition = new Vector3(0,0,0);
		
		player.transform.position = playerPosition_StartingPoint.transform.position;
		player.transform.rotation = playerPosition_StartingPoint.transform.rotation;
		
		equipmentUpgradePlayerCamera.GetComponent<Camera>().enabled = false;
		
		itemShopCamera.GetComponent<Camera>().enabled = false;
		
		weaponShopCamera.GetComponent<Camera>().enabled = false;
		boosterShopCamera.GetComponent<Camera>().enabled = false;
		mainCamera.GetComponent<Camera>().enabled = true;
		
		bottomButtonEnabled = true;
		
		_itemShopScrollBar.SendMessage("EnableScrollableBar",false);
		_weaponShopScrollBar.SendMessage("EnableScrollableBar",false);
		_boosterShopScrollBar.SendMessage("EnableScrollableBar",false);
		
		equipmentManager.EnableBaseWindow(false);
		equipmentManager.EnableEquipMenuBar(false);
		
		menuInventory.SendMessage("ShowItemEquipment",false);
		equipmentPage.SendMessage("ShowWeaponEquipment",false);
		
		enableBackGround = false;
		enableScrollBackGround = false;
		enteredSpecificShop = false;
		
		if(enteredInMissionSelection == true)
		{
			wasInMissionSelection = true;
		}
		enteredInMissionSelection = false;
		
		if(enteredInIAP == true)
		{
			HideBottomButton(false);
			enteredInIAP = false;
			
			IAP_FreeButtons.SetActive(false);
		}
		else
		{
			// Coming from IAP, the button active states were saved there, so they are kept as they
			// are.
			SetActiveInHierarchyBottomButton(false);
		}
		
		if(enteredInLifeScreen == true)
		{
			HideBottomButton(false);
			enteredInLifeScreen = false;
		}
		
		// Refreshes actualMissingLives before the screen opens. Update compares diamonds against
		// it on OK.
		playerLivesManager.CalculateMissingLives();
		
		lastMainCameraPosition = mainCamera.transform.position;
		lastMainCameraRotation = mainCamera.transform.rotation;
			
		mainCamera.transform.position = cameraPosition_LifeScreen.transform.position;
		mainCamera.transform.rotation = cameraPosition_LifeScreen.transform.rotation;
		
		// The life screen uses an orthographic camera, unlike IAP.
		mainCamera.GetComponent<Camera>().orthographic = true;
		
		HideBottomButton(true);
		
		enteredSpecificShop = true;
		
		bottomButtonEnabled = false;
		
		enteredInIAP = false;
		enteredInLifeScreen = true;
	}
	
	// Method to get the equipped items from the player
	public void RetrieveEquipmentID()
	{
		// The player is passed as the argument. With the default SendMessage options, a receiver
		// without the method causes Unity to log an error.
		weaponsEquipmet.SendMessage("GetEquippedWeaponsID",player);
		
		itemsEquipmet.SendMessage("GetEquippedItemsID",player);
	}
	
	// Method which load the selected mission in MainMenu
	public void PlayerCanEnterInMission(LoadTouchedMission _loadTouchedMission)
	{
		// The life is spent at once. The mission itself starts after the half-second delay in
		// ShowLifeDecreasement.
		playerLivesManager.OneLifeUsed();	
		
		StartCoroutine(ShowLifeDecreasement(_loadTouchedMission));
	}
	
	/// <summary>
	/// Runs as a coroutine on this component, so deactivating or destroying its GameObject within
	/// the delay stops the mission from starting.
	/// </summary>
	private IEnumerator ShowLifeDecreasement(LoadTouchedMission _loadTouchedMission)
	{
		yield return new WaitForSeconds(0.5f);
		
		// The loading ad is requested and the lives manager switched off before the mission start
		// call.
		uAdvertisingManager.ShowAdDuringLoading();
		
		playerLivesManager.ActivateLivesManager(false);

		_loadTouchedMission.StartTouchedMission();
	}
	
	// Method which load the Open World from MainMenu
	public void PlayerCanEnterInOpenWorld(OW_LaunchMissionController _ow_LaunchMissionController)
	{
		// Same flow as PlayerCanEnterInMission; the overload called is chosen by the parameter
		// type.
		playerLivesManager.OneLifeUsed();
		
		StartCoroutine(ShowLifeDecreasement(_ow_LaunchMissionController));
	}
	
	/// <summary>
	/// Same delay and order as the mission overload, ending in StartOWMission.
	/// </summary>
	private IEnumerator ShowLifeDecreasement(OW_LaunchMissionController _ow_LaunchMissionController)
	{
		yield return new WaitForSeconds(0.5f);
		
		uAdvertisingManager.ShowAdDuringLoading();
		
		playerLivesManager.ActivateLivesManager(false);
		
		_ow_LaunchMissionController.StartOWMission();
	}
	
	/// <summary>
	/// Each frame the offset grows by 0.1 * deltaTime and is subtracted from y again, so the text
	/// falls faster over time. At a deltaTime of 0.02 the offset reaches 1 after about 500 frames,
	/// and the object is left active.
	/// </summary>
	private IEnumerator LifeDecreasementManager()
	{
		float offSet = 0;
	
		lifeDecreasement_GO.SetActive(true);
		while(offSet < 1)
		{
			yield return new WaitForEndOfFrame();
			offSet += 0.1f*Time.deltaTime;
			lifeDecreasement_GO.transform.localPosition = new Vector3(lifeDecreasement_GO.transform.localPosition.x,lifeDecreasement_GO.transform.localPosition.y-offSet,lifeDecreasement_GO.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Returns its input unchanged, so it can wrap a GUI button call. It plays only when that call
	/// returns true, and needs an AudioSource on this GameObject.
	/// </summary>
	private bool PlayButtonSound(bool value)
	{
		if(value == true)
		{
			GetComponent<AudioSource>().PlayOneShot(allowSoundClip);
		}
		return value;
	}
	
	/// <summary>
	/// Same pass-through pattern with the deny clip.
	/// </summary>
	private bool PlayButtonSoundDeny(bool value)
	{
		if(value == true)
		{
			GetComponent<AudioSource>().PlayOneShot(denySoundClip);
		}
		return value;
	}
}
