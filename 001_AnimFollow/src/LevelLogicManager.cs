/*
 * Runs the per-level game logic of a Unity scene. Awake looks up the player, camera, radar and
 * sibling managers, picks a climatic style from the level name and flags, and in open-world levels
 * spawns a touch-controlled player. Start localizes strings; on MainScreen it rolls a random
 * reward and hands it to ActualMissionData, and in mission levels it deactivates every objective
 * and activates the first. PartialObjectiveReached then moves through the objectives one at a
 * time, and after the last one ActivateEndLevelPoint opens the end point, either after a kill-all
 * poll or with an escape timer. Enemy events update counters shared with EndLevelController and
 * the alert logic, while Update consumes one-shot flags and keeps the player on the touch rig.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelLogicManager : MonoBehaviour
{
	/// <summary>
	/// Ordered objectives for mission levels. objectiveIndex points at the one in play, and Start
	/// reads the entry at index 0, so a mission level needs at least one entry.
	/// </summary>
	public LevelObjective[] levelObjectiveList = new LevelObjective[0];
	
	/// <summary>
	/// Bounds passed to Random.Range(int, int), whose upper bound is exclusive. With these defaults
	/// a diamonds roll gives 3 to 12 and a money roll gives 1000 to 2999.
	/// </summary>
	public int minDiamondsToFind = 3;
	public int maxDiamondsToFind = 13;
	
	public int minMoneyToFind = 1000;
	public int maxMoneyToFind = 3000;
	
	/// <summary>
	/// Added to pickedMoney by OneEnemyKilled for each guard kill.
	/// </summary>
	public int guardKilledMoneyReward = 55;
	public int OW_KilledEnemyDiamondsReward = 1;
	public int missionCompleteReward = 2000;
	
	public enum GameLogicMode
	{
		Stealth = 0,
		ShootingEnemies = 1
	}
	/// <summary>
	/// Set through SetGameLogicMode so that swipe shooting and the interface stay in step. Awake
	/// puts every level in Stealth.
	/// </summary>
	public GameLogicMode gameLogicMode;
	
	public bool openWorldLevel;
	public bool tutorialLevel;
	public bool isSniperLevel;
	
	public int pickedObjectKind = -1;	//0		- weapons  //1 - missing part  //2 - diamonds  //3 - money
	public int pickedObjectID = -1;		//weaponID or missignPartID	
	
	// Mission typologies:
	// 1) KILL_ALL (where all the enemies in the level must be killed)
	// 2) ESCAPE (you must run before the time finish)
	
	public bool killAllEnemyMissionTipology;
	public bool stayHiddenMissionTipology;
	public bool endLevelIsEscapeTipology;
	public float endLevelEscapeTimer;
		
	/// <summary>
	/// Reset to zero in Awake. pickedMoney grows by guardKilledMoneyReward per kill. pickedDiamonds
	/// comes from ActualMissionData in open-world levels or from the MainScreen roll.
	/// </summary>
	[HideInInspector]public int pickedMoney;
	[HideInInspector]public int pickedDiamonds;
	public int ow_PickedBagMoney; 
	
	[HideInInspector]public bool openWorldObjectIsPicked;
	
	[HideInInspector]public Texture pickedObjectTexture;
	[HideInInspector]public string pickedObjectName;
	
	public Texture nothigPickedObjectTexture;
	public string nothingPickedObjectName;	
	public string nothingPickedObjectName_ITA;	
	public string nothingPickedObjectName_ENG;
	public string diamondsPickedObjectName;
	public string diamondsPickedObjectName_ITA;
	public string diamondsPickedObjectName_ENG;
	public string moneyPickedObjectName;
	public string moneyPickedObjectName_ITA;
	public string moneyPickedObjectName_ENG;

	/// <summary>
	/// Reset in Start. CheckKilledEnemiesForKillAllMission compares totalKilledEnemies with
	/// totalNumberOfEnemiesInLevel, which starts as the number of Enemy-tagged objects and is
	/// raised by the two UpdateTotalNumberOf methods.
	/// </summary>
	[HideInInspector]public int totalKilledEnemies;
	[HideInInspector]public int totalStunnedEnemies;			
	[HideInInspector]public int totalNumberOfEnemiesInLevel;
	
	private GameObject playerInformation_GO;
	private PlayerLevelManager playerLevelManager;
	private PartsNeddedSaveState partsNeddedSaveState;
	//only for open world levels
	private ActualMissionData actualMissionData;
	
	private GameObject[] enemiesInLevelList;
	
	/// <summary>
	/// Starts at 0 and is advanced only by PartialObjectiveReached.
	/// </summary>
	private int objectiveIndex;	
	
	GameObject actualMissionObjective;
	
	private GameObject endLevelPoint;
	
	public float descriptionWaitTime = 3;
	
	private int totalNumberOfObjectives;
	
	/// <summary>
	/// True only for non-tutorial levels other than TitleScreen and MainScreen. It gates the whole
	/// objective setup in Start.
	/// </summary>
	private bool thisIsAMissionLevel;
	
	private GameObject player;
	private ActionTimerManager actionTimerManager;
	
	private DonePlayerHealth donePlayerHealth;
	
	private SwipeRotation swipeRotation;
	
	private string languageDetected;
	
	private bool moveDescription;
	/// <summary>
	/// One-shot flag. Start sets it, and Update clears it after showing the objective text.
	/// </summary>
	private bool makeObjectiveDescriptionVisible;
	private float descriptionTimer;
	
	private GameObject radar_GO;
	private dfRadarMain radarMain;
	private dfSprite radarSprite;	
	
	private Vector3 startRay;
	private Vector3 endRay;
	
	private EndLevelController endLevelController;
	
	[HideInInspector]public string currentLoadedLevelName;
	
	private PlayerInformation playerInformation;
	private Camera playerCamera;
	
	private bool disablePlayerMeshForSniper;
	private EnemyOrdeSpawner enemyOrdeSpawner;
	
	private DoneLastPlayerSighting doneLastPlayerSighting;
	
	public Material openWorldSkyBoxMaterial;
	
	public Color morningColor;
	public Color eveningColor;
	public Color nightColor;
	
	private PlayerVisibilityManager playerVisibilityManager;
	
	//ow Touch Object
	[HideInInspector]public GameObject FPS_Player_GO;
	
	public SkinnedMeshRenderer touchPlayerMeshRenderer;
	
	[HideInInspector]public Camera FPS_UICamera;
	[HideInInspector]public GameObject FPS_UIMainPanel_GO;
	
	/// <summary>
	/// One-shot flag set by the load coroutines and consumed by the next open-world Update.
	/// </summary>
	private bool disableGUIForOpenWorld;
	
	//Open World Logic Manager
	private OpenWorldLogicManager openWorldLogicManager;
	
	//Touch Logic
	private TouchLogic touchLogic;
	private AnimationControllerAndSync animationControllerAndSync;
	
	//Dialogue System
	private DialogueSystem dialogueSystem;
	
	//IngameTutorial
	private InGameTutorialManager inGameTutorialManager;
	
	//Climatic style
	private ClimaticManager climaticManager;
	
	public string actualMissionObjectiveString = string.Empty;
	
	private BackToLifeScreenManager backToLifeScreenManager;
	private GuardMainManager guardMainManager;
	
	/// <summary>
	/// Lets Update place the radar sprite once, on the first frame where the sprite exists.
	/// </summary>
	private bool fixRadarPosition = true;
	
	[HideInInspector]public int headShottedEnemies;
	
	private string tutorialMissionObjectiveText_ITA = "Impariamo a sopravvivere!";
	private string tutorialMissionObjectiveText_ENG = "Learn to survive!";
	
	/// <summary>
	/// Needs objects tagged PlayerInformation, MainCamera and Player. If one is missing, its lookup
	/// throws a NullReferenceException.
	/// </summary>
	void Awake()
	{
		// Frees assets no longer referenced and forces a garbage collection before this level's
		// setup.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		// Gives the SystemLanguage enum name, such as "Italian" or "English", which the switches
		// in Start compare against.
		languageDetected = Application.systemLanguage.ToString();
		
		currentLoadedLevelName = Application.loadedLevelName;
		
		playerInformation_GO = GameObject.FindGameObjectWithTag("PlayerInformation");	
		playerInformation  	= playerInformation_GO.GetComponent<PlayerInformation>();
		
		GameObject playerCameraGO = GameObject.FindGameObjectWithTag("MainCamera");			
		playerCamera = playerCameraGO.GetComponent<Camera>();
		
		playerLevelManager =  playerInformation_GO.GetComponent<PlayerLevelManager>();
		
		partsNeddedSaveState = playerInformation_GO.GetComponent<PartsNeddedSaveState>();
		
		actualMissionData = GameObject.FindGameObjectWithTag("Player").GetComponent<ActualMissionData>();
		
		touchLogic = GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>();
		
		animationControllerAndSync = GameObject.FindGameObjectWithTag("Player").GetComponent<AnimationControllerAndSync>();
		
		swipeRotation = GameObject.FindGameObjectWithTag("Player").GetComponent<SwipeRotation>();
		
		doneLastPlayerSighting = GetComponent<DoneLastPlayerSighting>();
		
		inGameTutorialManager =	GetComponent<InGameTutorialManager>();
		
		climaticManager = GetComponent<ClimaticManager>();
		
		backToLifeScreenManager = GetComponent<BackToLifeScreenManager>();
		guardMainManager = GetComponent<GuardMainManager>();
		
		//patch
		animationControllerAndSync.levelLogicManager_ABS = this;
		
		//OpenWorld Touch		
		touchLogic.SetFPSCamera(null);
		playerVisibilityManager = GetComponent<PlayerVisibilityManager>();
		
		// The radar is optional. When no Radar object exists, radarMain and radarSprite stay null,
		// and Update checks radarSprite before using it.
		if(GameObject.Find("Radar"))
		{
			radar_GO = GameObject.Find("Radar");
			radarMain = radar_GO.GetComponent<dfRadarMain>();
			radarSprite = radar_GO.GetComponent<dfSprite>();
			
		}
		
		// Clears the picked-object state; the open-world branch below may overwrite it.
		pickedMoney = 0;
		pickedDiamonds = 0;		
		pickedObjectKind = -1;
		pickedObjectID = -1;		
		pickedObjectTexture = null;
		pickedObjectName = string.Empty;
		
		// Chooses the climate. Sniper levels keep theirs, open world gets Noon, names starting
		// with Quarantine or NewMissionLevel get Evening, and all others get Dawn. For example, a
		// level named QuarantineB gets Evening.
		if( currentLoadedLevelName != "TitleScreen" && 
			currentLoadedLevelName != "MainScreen" &&
			currentLoadedLevelName != "FirstLevel_Tutorial_Final"
			)
		{
			if(isSniperLevel)
			{
				//sniper levels keep their climatic style
			}
			else
			{
				if(openWorldLevel)
				{
					//climatic style to Noon
					climaticManager.Initialize(ClimaticManager.ClimaticStyle.Noon);
				}
				else
				{
					if(currentLoadedLevelName.StartsWith("Quarantine"))
					{
						climaticManager.Initialize(ClimaticManager.ClimaticStyle.Evening);
					}
					else if(currentLoadedLevelName.StartsWith("NewMissionLevel"))
					{
						climaticManager.Initialize(ClimaticManager.ClimaticStyle.Evening);
					}
					else
					{
						climaticManager.Initialize(ClimaticManager.ClimaticStyle.Dawn);
					}
				}				
			}			
		}
		
		if(openWorldLevel)
		{
			// The coroutine waits 0.1 s first, so Start has assigned player before the touch
			// player is spawned at its position.
			StartCoroutine(LoadOWTouchMissionAsync());
			
			if(GameObject.Find("OpenWorldLogicManager"))
			{
				openWorldLogicManager = GameObject.Find("OpenWorldLogicManager").GetComponent<OpenWorldLogicManager>();
			}
			
			// Reads back the reward fields held on ActualMissionData, the same fields the
			// MainScreen branch of Start passes to SetOpenWorldObjectToFind.
			pickedObjectKind = actualMissionData.openWorldObjectKind;
			pickedObjectID = actualMissionData.openWorldObjectID;
			pickedObjectTexture = actualMissionData.openWorldObjectTexture;
			pickedObjectName = actualMissionData.openWorldObjectName;
			
			pickedDiamonds = actualMissionData.openWorldObjectDiamonds;
					
			playerCamera.transform.rotation = new Quaternion(0, 0, 0, 0);
			playerCamera.farClipPlane = 250f;
			// Matches the background behind the 250-unit far clip plane to the fog colour.
			playerCamera.backgroundColor = RenderSettings.fogColor;				
		}
		else
		{
			playerCamera.transform.rotation = new Quaternion(0, 0, 0, 0);
			playerCamera.farClipPlane = 250f;
			playerCamera.backgroundColor = Color.black;
		}
		
		if(	currentLoadedLevelName != "TitleScreen" && 
			currentLoadedLevelName != "MainScreen" &&
			currentLoadedLevelName != "FirstLevel_Tutorial_Final"
			)
		{
			// Runs for every level except the three named scenes and hands this manager to
			// ActualMissionData.
			actualMissionData.CreateNewObjectForOpenWorld(this);
		}
		
		dialogueSystem = GetComponent<DialogueSystem>();					
		
		SetGameLogicMode(GameLogicMode.Stealth);
	}
		
	/// <summary>
	/// Turns swipe shooting off for Stealth and on for ShootingEnemies. It then sends
	/// SetGameMode_JS with 0 or 1 to the components on this GameObject, and Unity's SendMessage
	/// logs an error if none of them has that method.
	/// </summary>
	public void SetGameLogicMode(GameLogicMode _gameLogicMode)
	{
		int gameModeValue = 0;
		gameLogicMode = _gameLogicMode;
		switch(gameLogicMode)
		{
			case GameLogicMode.Stealth:
				
				//player can't shoot
				swipeRotation.ShootingEnemiesMode(false);
			
				//set and update interface - use for stealth mode
				gameModeValue = 0;
				this.gameObject.SendMessage("SetGameMode_JS", gameModeValue);
				break;
			case GameLogicMode.ShootingEnemies:
			
				//player can shoot
				swipeRotation.ShootingEnemiesMode(true);
			
				//set and update interface - use for shooting mode
				gameModeValue = 1;
				this.gameObject.SendMessage("SetGameMode_JS", gameModeValue);				
				break;
		}		
	}
	
	public GameLogicMode GetGameLogicMode()
	{
		return gameLogicMode;
	}
	
	/// <summary>
	/// Loads FPC_CONTROLLER_TOADD additively and polls every 0.1 s for the FPS_Player-tagged
	/// object, setting up its camera and the UI references on each pass. It then moves that object
	/// to the player and hides the original player mesh.
	/// </summary>
	private IEnumerator LoadFPSPlayerAsync()
	{
		GameObject FPS_Player = null;
		
		Application.LoadLevelAdditive("FPC_CONTROLLER_TOADD");
		
		while(!FPS_Player)
		{
			yield return new WaitForSeconds(0.1f);
			FPS_Player =  GameObject.FindGameObjectWithTag("FPS_Player");
			
			Camera FPS_Camera = FPS_Player.GetComponentInChildren<Camera>().GetComponent<Camera>();
			FPS_Camera.backgroundColor = RenderSettings.fogColor;
			FPS_Camera.farClipPlane = 80;
		
			//update touch logic
			touchLogic.SetFPSCamera(FPS_Camera);
			
			FPS_UICamera = GameObject.Find("FPSUICamera").GetComponent<Camera>().GetComponent<Camera>();
			FPS_UIMainPanel_GO = GameObject.Find("MainPanel");
		}
		
		FPS_Player.transform.position = player.transform.position;
		
		FPS_Player_GO = FPS_Player;
		
		playerVisibilityManager.MakePlayerInvisible();
		
		disableGUIForOpenWorld = true;
	}
	
	/// <summary>
	/// Spawns the OW_TouchPlayer prefab from Resources at the player's pose and wires its camera,
	/// inventory and action button into TouchLogic. It then hides the original player, and from
	/// then on Update copies the rig's position and rotation onto the player.
	/// </summary>
	private IEnumerator LoadOWTouchMissionAsync()
	{
		yield return new WaitForSeconds(0.1f);
		
		GameObject pointAndRunObject = Instantiate(Resources.Load("OW_TouchLevel/OW_TouchPlayer") as GameObject, player.transform.position, player.transform.rotation) as GameObject;
		// The touch rig is found by name in the scene, not taken from the spawned prefab, and
		// FPS_Player_GO keeps it for Update.
		GameObject FPS_Player = GameObject.Find("Daniel_Rigged_TouchControlled");
			
		Camera FPS_Camera = pointAndRunObject.GetComponentInChildren<Camera>().GetComponent<Camera>();
		FPS_Camera.backgroundColor = RenderSettings.fogColor;
		FPS_Camera.farClipPlane = 250;
		
		//update touch logic
		touchLogic.SetFPSCamera(FPS_Camera);
		touchLogic.SetOW_Inventory(FPS_Player.GetComponent<OW_InventorySystem>());
		pointAndRunObject.GetComponentInChildren<OW_ActionButton>().SetTouchLogic(touchLogic);
		
		touchPlayerMeshRenderer = FPS_Player.GetComponentInChildren<SkinnedMeshRenderer>();
	
		pointAndRunObject.transform.position = player.transform.position;
		
		FPS_Player.transform.position = player.transform.position;
		
		FPS_Player_GO = FPS_Player;
		
		playerVisibilityManager.MakePlayerInvisible();
		
		// Update handles this once: it enables FPS_UICamera if that camera is set and sends
		// DisableGUIForOpenWorld.
		disableGUIForOpenWorld = true;
	}
	
// Use this for initialization
	void Start () 
	{
		// Start runs after Awake, so languageDetected and the Awake lookups are already set.
		totalNumberOfEnemiesInLevel = 0;
		totalKilledEnemies=0;
		totalStunnedEnemies=0;
		
		openWorldObjectIsPicked = false;
		
		// Italian selects the _ITA strings; English and every other language use the _ENG strings.
		switch(languageDetected)
		{
			case "Italian":
				nothingPickedObjectName = nothingPickedObjectName_ITA;
				diamondsPickedObjectName = diamondsPickedObjectName_ITA;
				moneyPickedObjectName = moneyPickedObjectName_ITA;
				break;
			case "English":
				nothingPickedObjectName = nothingPickedObjectName_ENG;
				diamondsPickedObjectName = diamondsPickedObjectName_ENG;
				moneyPickedObjectName = moneyPickedObjectName_ENG;
				break;
			default: 
				nothingPickedObjectName = nothingPickedObjectName_ENG;
				diamondsPickedObjectName = diamondsPickedObjectName_ENG;
				moneyPickedObjectName = moneyPickedObjectName_ENG;
				break;
		}
		
		// On MainScreen this rolls the reward for the next open-world run and stores it together
		// with the candidate lists.
		if(currentLoadedLevelName == "MainScreen")
		{
			GUITouchScroll itemsScroll = GameObject.Find("Shop_ItemScrollBar").GetComponent<GUITouchScroll>();
			GUITouchScroll weaponsScroll = GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>();
		
			List<int> itemsIDList = new List<int>();
			List<int> weaponsIDList = new List<int>();
			
			List<Texture> itemsIconsTextList = new List<Texture>();
			List<Texture> weaponsIconsTextList = new List<Texture>();
			
			List<string> itemsNameTextList = new List<string>();
			List<string> weaponsNameTextList = new List<string>();
		
			//add unlocked items and weapons to list		
			for (int i = 0; i < itemsScroll.STORE_itemList.Length; i++) 
			{
				// An item becomes a candidate once its unlock level is at or below the player's
				// level, and the list keeps its store index i.
				if(itemsScroll.STORE_itemList[i].level <= playerLevelManager.playerLevel)
				{
					itemsIDList.Add(i);
					itemsIconsTextList.Add(itemsScroll.STORE_itemList[i].icon);
					itemsNameTextList.Add(itemsScroll.STORE_itemList[i].name);
				}
			}
			
			for (int i = 0; i < weaponsScroll.STORE_itemList.Length; i++) 
			{
				// A weapon is a part candidate while it needs more parts than PartsOfWeapons
				// records at the same index.
				if(weaponsScroll.STORE_itemList[i].partsNedeedForBuild > partsNeddedSaveState.PartsOfWeapons[i])
				{
					weaponsIDList.Add(i);
					weaponsIconsTextList.Add(weaponsScroll.STORE_itemList[i].iconMissingParts);
					weaponsNameTextList.Add(weaponsScroll.STORE_itemList[i].name);
				}
			}
		
			// Range(0, 100) gives 0–99, split as 0–40 money (41 values), 41–70 diamonds (30),
			// 71–85 an entry from itemsIDList (15) and 86–99 a weapon part (14). For example, a
			// roll of 72 sets kind 0.
			int chanceToFindSomething = UnityEngine.Random.Range(0, 100);
			if(chanceToFindSomething < 41) //maney
			{
				pickedObjectKind = 3;
				
				ow_PickedBagMoney = Random.Range(minMoneyToFind, maxMoneyToFind);
									
				pickedObjectName = moneyPickedObjectName;
				pickedObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundMoneyIcon") as Texture;
			}
			else if(chanceToFindSomething > 40 && chanceToFindSomething < 71) //daimonds
			{
				pickedObjectKind = 2;
				
				pickedDiamonds = Random.Range(minDiamondsToFind, maxDiamondsToFind);
				
				pickedObjectName = diamondsPickedObjectName;
				pickedObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundDiamondsIcon") as Texture;
					
			}
			else if(chanceToFindSomething > 70 && chanceToFindSomething < 86) //weapons
			{
				pickedObjectKind = 0;
				
				// pickedObjectID is the store index held in itemsIDList, not the position within
				// that list.
				int trandomWeaponID = UnityEngine.Random.Range(0, itemsIDList.Count);
				pickedObjectID = itemsIDList[trandomWeaponID];
				
				pickedObjectTexture = itemsScroll.STORE_itemList[pickedObjectID].icon;
				pickedObjectName = itemsScroll.STORE_itemList[pickedObjectID].name;
			}
			else if(chanceToFindSomething > 85 && chanceToFindSomething < 101) //parts
			{
				// When no weapon still needs parts, this rerolls among the other kinds: 0–30
				// money, 31–75 diamonds and 76–99 an entry from itemsIDList.
				if(weaponsIDList.Count > 0)
				{
					pickedObjectKind = 1;
					
					int trandomWeaponID = UnityEngine.Random.Range(0, weaponsIDList.Count);
					pickedObjectID = weaponsIDList[trandomWeaponID];
					
					pickedObjectTexture = weaponsScroll.STORE_itemList[pickedObjectID].iconMissingParts;
					pickedObjectName = weaponsScroll.STORE_itemList[pickedObjectID].name;
				}
				else
				{	
					chanceToFindSomething = UnityEngine.Random.Range(0, 100);
					if(chanceToFindSomething < 31) //maney
					{
						pickedObjectKind = 3;
						
						ow_PickedBagMoney = Random.Range(minMoneyToFind, maxMoneyToFind);
											
						pickedObjectName = moneyPickedObjectName;
						pickedObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundMoneyIcon") as Texture;
					}
					else if(chanceToFindSomething > 30 && chanceToFindSomething < 76)
					{
						pickedObjectKind = 2;
						
						pickedDiamonds = Random.Range(minDiamondsToFind, maxDiamondsToFind);
						
						pickedObjectName = diamondsPickedObjectName;
						pickedObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundDiamondsIcon") as Texture;
					}
					else if(chanceToFindSomething > 75 && chanceToFindSomething < 101)
					{
						pickedObjectKind = 0;
						
						int trandomWeaponID = UnityEngine.Random.Range(0, itemsIDList.Count);
						pickedObjectID = itemsIDList[trandomWeaponID];
						
						pickedObjectTexture = itemsScroll.STORE_itemList[pickedObjectID].icon;
						pickedObjectName = itemsScroll.STORE_itemList[pickedObjectID].name;
					}
				}
			}
			
			// Fields not set by this roll keep their earlier values; for a money or diamonds
			// result, pickedObjectID stays at -1.
			actualMissionData.SetOpenWorldObjectToFind( pickedObjectKind, pickedObjectID, pickedObjectTexture, pickedObjectName, ow_PickedBagMoney,	pickedDiamonds,
			itemsIDList, itemsIconsTextList, itemsNameTextList, weaponsIDList, weaponsIconsTextList, weaponsNameTextList);
		}
		
		// player is assigned here and not in Awake, so code that uses it must run after Start.
		player = GameObject.FindGameObjectWithTag("Player");
		
		donePlayerHealth = player.GetComponent<DonePlayerHealth>();
		actionTimerManager = player.GetComponent<ActionTimerManager>();
		
		endLevelController = GetComponent<EndLevelController>();
		
		donePlayerHealth.SetLevelLogicManager(this);
		
		// TitleScreen and MainScreen get no objective logic. Other non-tutorial levels become
		// mission levels, while tutorials open the end point at once and use a fixed objective
		// text.
		if(	currentLoadedLevelName != "TitleScreen" && 
			currentLoadedLevelName != "MainScreen"	)
		{
			if(!tutorialLevel)
			{
				thisIsAMissionLevel = true;
			}
			else
			{
				//activate end level
				endLevelPoint = GameObject.Find("EndLevelPoint");
				endLevelPoint.SetActive(true);
				
				endLevelController.FindActiveEnemiesOutOfObjectives();
				
				//patch adds tutorial objective description
				if(languageDetected == "Italian")
				{
					actualMissionObjectiveString = tutorialMissionObjectiveText_ITA;
				}
				else
				{
					actualMissionObjectiveString = tutorialMissionObjectiveText_ENG;
				}
			}
		}
		
		if(thisIsAMissionLevel)
		{
			//add wait point position
			endLevelPoint = GameObject.Find("EndLevelPoint");
			// Stays hidden until ActivateEndLevelPoint, which relies on this reference being found
			// here.
			endLevelPoint.SetActive(false);
							
			totalNumberOfObjectives = levelObjectiveList.Length;
			// Every objective starts inactive and gets its text in the detected language: Italian,
			// or otherwise English.
			for (int i = 0; i< totalNumberOfObjectives; i++)
			{
				levelObjectiveList[i].levelObjective.SetActive(false);
				
				switch(languageDetected)
				{
					case "Italian":
						levelObjectiveList[i].levelObjectiveText = levelObjectiveList[i].ITA_levelObjectiveText;
						break;
					case "English":
						levelObjectiveList[i].levelObjectiveText = levelObjectiveList[i].ENG_levelObjectiveText;
						break;
					default: 
						levelObjectiveList[i].levelObjectiveText = levelObjectiveList[i].ENG_levelObjectiveText;
						break;
				}
			}
			
			actualMissionObjective = levelObjectiveList[objectiveIndex].levelObjective;
			
			endLevelController.FindActiveEnemiesOutOfObjectives();
			
			// Marked children are pulled out before the objective is activated. Once unparented,
			// they no longer follow the objective's active state, so they stay live when
			// PartialObjectiveReached deactivates it.
			ExtractEnemiesFromObjective(actualMissionObjective);
				
			ExtractShootingEnemies_ActivationTriggerFromObjective(actualMissionObjective);
				
			ExtractAndActivateTimedHelpFromObjective(actualMissionObjective);

			ExtractAddictionalObjectsFromObjective(actualMissionObjective);
				
			ExtractGuardDefendPositionFromObjective(actualMissionObjective);
							
			actualMissionObjective.SetActive(true);
			
			// Objectives whose name contains Hack_zone, in any letter case, receive
			// ActivateTouchControl.
			if(actualMissionObjective.name.IndexOf("Hack_zone", System.StringComparison.OrdinalIgnoreCase) >= 0)
			{
				actualMissionObjective.SendMessage("ActivateTouchControl");
			}
			
			// Taken after the first objective is activated, because FindGameObjectsWithTag returns
			// only active objects. Enemies that appear later are added through
			// UpdateTotalNumberOfEnemiesInLevel.
			enemiesInLevelList = GameObject.FindGameObjectsWithTag("Enemy");
			totalNumberOfEnemiesInLevel = enemiesInLevelList.Length;
			
			// Non-sniper levels queue the text for Update, and only non-open-world levels point
			// the radar at the objective. Sniper levels set the text without queuing it and hide
			// the player mesh on the next Update.
			if(!isSniperLevel)
			{
				if(!openWorldLevel)
				{
					radarMain.actualObjective_ABS = actualMissionObjective;
					
					actualMissionObjectiveString = levelObjectiveList[objectiveIndex].levelObjectiveText;
					makeObjectiveDescriptionVisible = true;
				}
				else
				{
					//display only the description
					actualMissionObjectiveString = levelObjectiveList[objectiveIndex].levelObjectiveText;
					makeObjectiveDescriptionVisible = true;
				}
			}
			else
			{
				//sniper level 
				disablePlayerMeshForSniper = true;
				
				enemyOrdeSpawner = GameObject.Find("OrdeEnemySpawner").GetComponent<EnemyOrdeSpawner>();
				
				actualMissionObjectiveString = levelObjectiveList[objectiveIndex].levelObjectiveText;
			}
			
			// A single-objective escape level skips straight to the end phase, which opens the end
			// point and starts the escape timer.
			if(endLevelIsEscapeTipology && levelObjectiveList.Length == 1)
			{
				//immediatly activate end point level...
				ActivateEndLevelPoint();				
			}
		}		
	}
	
	void Update()
	{
		//show the objective description once the game is running
		if(makeObjectiveDescriptionVisible && Time.timeScale >= 1f)
		{
			dialogueSystem.ShowTemporizedDialogue(actualMissionObjectiveString, actualMissionObjectiveString, true, null, dialogueSystem.pictureID_Player);
			makeObjectiveDescriptionVisible = false;
		}
		
		if(openWorldLevel)
		{
			//keep the player in sync with the touch player
			if(FPS_Player_GO != null)
			{
				player.transform.position = FPS_Player_GO.transform.position;
				player.transform.rotation = FPS_Player_GO.transform.rotation;
				playerCamera.transform.rotation = FPS_Player_GO.transform.rotation;
			}
			
			if(disableGUIForOpenWorld)
			{
				disableGUIForOpenWorld = false;
				
				if(FPS_UICamera)
				{
					FPS_UICamera.enabled = true;
				}
				
				SendMessage("DisableGUIForOpenWorld");
			}
		}
		
		if(disablePlayerMeshForSniper)
		{
			disablePlayerMeshForSniper = false;
			playerVisibilityManager.MakePlayerInvisible();
		}
		
		if(fixRadarPosition && radarSprite)
		{
			radarSprite.setRelativePosition(new Vector3(15f, 15f));
			fixRadarPosition = false;
		}
	}
	
	/// <summary>
	/// The null check is needed because, in this class, only LoadFPSPlayerAsync assigns
	/// FPS_UICamera.
	/// </summary>
	public void FPS_UICameraActivationManager(bool _active)
	{
		if(FPS_UICamera)
		{
			FPS_UICamera.enabled = _active;
		}
	}
	
	/// <summary>
	/// Unparents each object returned for the Enemy_Guard prefix and registers the GameObject of
	/// its DoneEnemyAI child with EndLevelController for deactivation at level end. Every match
	/// must have a DoneEnemyAI somewhere in its children.
	/// </summary>
	public void ExtractEnemiesFromObjective(GameObject _actualMissionObjective)
	{
		List<GameObject> extractedEnemies = new List<GameObject>();
		extractedEnemies = _actualMissionObjective.transform.SearchAllChildrenStartsWithName("Enemy_Guard");
			
		if(extractedEnemies != null)
		{
			for (int i = 0; i < extractedEnemies.Count; i++) 
			{
				extractedEnemies[i].transform.parent = null;
				
				//add for deactivation for endlevel mission
				endLevelController.AddEnemyForEndLevelDeactivation(extractedEnemies[i].GetComponentInChildren<DoneEnemyAI>().gameObject);
			}
		}
	}
	
	/// <summary>
	/// Detaches the single ShootingEnemies_ActivationTrigger match, if there is one, so it no
	/// longer depends on the objective.
	/// </summary>
	private void ExtractShootingEnemies_ActivationTriggerFromObjective(GameObject _actualMissionObjective)
	{
		GameObject extractedEnemies = null;
		extractedEnemies = _actualMissionObjective.transform.SearchInChildrenStartsWithName("ShootingEnemies_ActivationTrigger");
			
		if(extractedEnemies != null)
		{
			extractedEnemies.transform.parent = null;
		}
	}
	
	/// <summary>
	/// Detaches each StartTimerForInteractionObject match and starts its help timer at once. Every
	/// match needs that component.
	/// </summary>
	public void ExtractAndActivateTimedHelpFromObjective(GameObject _actualMissionObjective)
	{
		List<GameObject> objectsWithTimerHelp = new List<GameObject>();
		objectsWithTimerHelp = _actualMissionObjective.transform.SearchAllChildrenStartsWithName("StartTimerForInteractionObject");
			
		if(objectsWithTimerHelp != null)
		{
			for (int i = 0; i < objectsWithTimerHelp.Count; i++) 
			{
				objectsWithTimerHelp[i].transform.parent = null;				
				objectsWithTimerHelp[i].GetComponent<StartTimerForInteractionObject>().StartTimerForHelp();
			}
		}
	}
	
	/// <summary>
	/// Detaches the Shooting_AdditiveObjects match, if present, and activates it.
	/// </summary>
	public void  ExtractAddictionalObjectsFromObjective(GameObject _actualMissionObjective)
	{
		GameObject extractedObjects = null;
		extractedObjects = _actualMissionObjective.transform.SearchInChildrenStartsWithName("Shooting_AdditiveObjects");
			
		if(extractedObjects != null)
		{
			extractedObjects.transform.parent = null;
			extractedObjects.SetActive(true);
		}
	}
	
	/// <summary>
	/// Passes the detached GuardDefendPosition match to GuardMainManager, or passes null when the
	/// objective has none.
	/// </summary>
	public void ExtractGuardDefendPositionFromObjective(GameObject _actualMissionObjective)
	{
		GameObject extractedObjects = null;
		extractedObjects = _actualMissionObjective.transform.SearchInChildrenStartsWithName("GuardDefendPosition");
			
		if(extractedObjects != null)
		{
			extractedObjects.transform.parent = null;
			guardMainManager.SetGuardDefendPoint(extractedObjects);
		}
		else
		{
			guardMainManager.SetGuardDefendPoint(null);
		}			
	}
	
	public Transform GetActualMissionObjectiveTransform()
	{		
		return actualMissionObjective.transform;
	}
	
	/// <summary>
	/// Used for enemies that appear after Start has taken its count.
	/// </summary>
	public void UpdateTotalNumberOfEnemiesInLevel()
	{
		totalNumberOfEnemiesInLevel +=1;
	}
	
	/// <summary>
	/// Deactivates the current objective and moves the index forward. With 3 objectives, the first
	/// call sets the index to 1 and activates objective 1. The second call sets it to 2, which is
	/// not below Length-1 = 2, so ActivateEndLevelPoint runs instead.
	/// </summary>
	public void PartialObjectiveReached()
	{
		actualMissionObjective.SetActive(false);
		
		backToLifeScreenManager.AddQuantityToPayForCameBackToLife();
	
		objectiveIndex +=1;
		if(objectiveIndex < levelObjectiveList.Length-1)
		{
			actualMissionObjective = levelObjectiveList[objectiveIndex].levelObjective;
			
			ExtractEnemiesFromObjective(actualMissionObjective);
				
			ExtractShootingEnemies_ActivationTriggerFromObjective(actualMissionObjective);
				
			ExtractAndActivateTimedHelpFromObjective(actualMissionObjective);

			ExtractAddictionalObjectsFromObjective(actualMissionObjective);
				
			ExtractGuardDefendPositionFromObjective(actualMissionObjective);
				
			
			actualMissionObjective.SetActive(true);
						
			if(actualMissionObjective.name.IndexOf("Hack_zone", System.StringComparison.OrdinalIgnoreCase) >= 0)
			{
				actualMissionObjective.SendMessage("ActivateTouchControl");
			}
			
			radarMain.actualObjective_ABS = actualMissionObjective;
		}
		else
		{
			ActivateEndLevelPoint();
		}
		
		// Shown in both branches, so after the final call the last entry's text describes the end
		// phase.
		actualMissionObjectiveString = levelObjectiveList[objectiveIndex].levelObjectiveText;
		dialogueSystem.ShowTemporizedDialogue(actualMissionObjectiveString, actualMissionObjectiveString, true, null, dialogueSystem.pictureID_Player);
	}
	
	/// <summary>
	/// Runs the extraction steps again, taking enemies from the end point and everything else from
	/// the current objective. In kill-all missions CheckKilledEnemiesForKillAllMission calls this
	/// method again after clearing the flag, and that second call takes the else branch.
	/// </summary>
	void ActivateEndLevelPoint()
	{
		//add wait point position
		
		ExtractEnemiesFromObjective(endLevelPoint);
				
		ExtractShootingEnemies_ActivationTriggerFromObjective(actualMissionObjective);
				
		ExtractAndActivateTimedHelpFromObjective(actualMissionObjective);

		ExtractAddictionalObjectsFromObjective(actualMissionObjective);
				
		ExtractGuardDefendPositionFromObjective(actualMissionObjective);
					
		if(killAllEnemyMissionTipology)
		{
			StartCoroutine(CheckKilledEnemiesForKillAllMission());
		}
		else
		{
			endLevelPoint.SetActive(true);
			
			if(!isSniperLevel)
			{
				radarMain.actualObjective_ABS = endLevelPoint;		
			}
			
			// Escape missions also start the countdown, using endLevelEscapeTimer seconds.
			if(endLevelIsEscapeTipology)
			{
				actionTimerManager.ActivateNumericDeadTimerNow(endLevelEscapeTimer);	
			}
		}			
	}
	
	
	/// <summary>
	/// Polls every 6 s. For example, with 12 enemies counted, the loop ends at the first check
	/// where totalKilledEnemies is 12 or more, and ActivateEndLevelPoint then opens the end point.
	/// </summary>
	IEnumerator CheckKilledEnemiesForKillAllMission()
	{
		while(killAllEnemyMissionTipology)
		{
			yield return new WaitForSeconds(6);
			
			if(totalKilledEnemies >= totalNumberOfEnemiesInLevel)
			{
				killAllEnemyMissionTipology = false;
			}
		}
		
		ActivateEndLevelPoint();
	}
	
	public void OpenWorldObjectPicked()
	{
		openWorldObjectIsPicked = true;
	}
	
	/// <summary>
	/// Stops open-world enemy generation when that manager exists, then lets EndLevelController
	/// deactivate the enemies it has registered.
	/// </summary>
	public void DeactivateAllEnemiesInLevel()
	{
		if(openWorldLevel && openWorldLogicManager)
		{
			openWorldLogicManager.DisableEnemiesGeneration();
		}
		
		if(endLevelController)
		{
			endLevelController.DeactivateAllEnemies();
		}
	}
	
	/// <summary>
	/// Each guard kill raises the kill count, lowers the alert count that drives the music and pays
	/// guardKilledMoneyReward. It also removes the guard from EndLevelController's end-of-level
	/// check.
	/// </summary>
	public void OneEnemyKilled(int _guardID)
	{
		totalKilledEnemies +=1;	
		
		//remove a count for update music's tension
		doneLastPlayerSighting.RemoveOneEnemyFromAllerted();
		
		pickedMoney += guardKilledMoneyReward;
		
		//Remove from end logic check
		endLevelController.RemoveKilledGuardEnemyForLevelEnd(_guardID);
	}
	
	
	public void DeadGuardHided(int _guardID)
	{
		//Remove from end logic check
		endLevelController.RemoveDeadGuardFromList(_guardID);
	}
	
	/// <summary>
	/// Sniper kills update the spawner instead of EndLevelController and give no money reward.
	/// </summary>
	public void SNIPER_OneEnemyKilled(int _enemyTargetInfo)
	{
		totalKilledEnemies +=1;	
		
		//update spawn
		enemyOrdeSpawner.OneEnemyKilled(_enemyTargetInfo);
		
		//remove a count for update music's tension
		doneLastPlayerSighting.RemoveOneEnemyFromAllerted();
	}
	
	public void OneEnemyHeadShotted()
	{
		headShottedEnemies +=1;
	}
	
	public void OneEnemyStunned()
	{
		totalStunnedEnemies +=1;
	}
	
	/// <summary>
	/// Counts the spawned sniper enemy and registers it so it is deactivated at level end.
	/// </summary>
	public void UpdateTotalNumberOfEnemiesForSniperLevel(GameObject _sniperEnemy)
	{
		totalNumberOfEnemiesInLevel +=1;
		
		//add enemy to destroy deactivation...
		endLevelController.AddEnemyForEndLevelDeactivation(_sniperEnemy);
	}
	
	/// <summary>
	/// Deals 1000 damage through DonePlayerHealth, with no damage source.
	/// </summary>
	public void PlayerHasLosed()
	{
		donePlayerHealth.TakeDamage(1000,null);
	}
	
	/// <summary>
	/// If this is called before Start, Start's language pass replaces the text of entry 0.
	/// </summary>
	public void  SetObjectiveTextForSniperMission(string _text)
	{
		levelObjectiveList[0].levelObjectiveText = _text;
		actualMissionObjectiveString = _text;
	}
}
