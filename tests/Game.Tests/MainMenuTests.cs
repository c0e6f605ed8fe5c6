/*
 * Drives the MainScreen menu scene through simulated taps and then checks camera position,
 * TextMesh text, which objects are active, and profile fields. BuildKept makes the objects that
 * outlive a load: the player rig, the camera pivot, the GUI overlay and the save manager with its
 * profile. Each root is marked DontDestroyOnLoad, and BuildKept must run before EnterMenu so those
 * objects exist when the menu loads. EnterMenu registers a scene builder, usually BuildMenu, and
 * loads it. Tap projects an object through the menu camera and queues a host tap. The static
 * helpers are internal so other test classes can build the same kept objects and menu pieces.
 */
using UnityEngine;
using Xunit;

// The main menu (MainScreen) driven by taps through the MainMenuCamera. Each screen of the menu sits
// in front of its camera anchor: main view at x 0, chapters at x 10, open world at x 20, lives at x 30.
public class MainMenuTests : EngineTest
{
	/// <summary>
	/// References filled by BuildKept and BuildMenu. Later steps of a test assert on these same
	/// instances, including after a later reload of MainScreen.
	/// </summary>
	GameObject player;
	PlayerInformation info;
	ListOfMissionsForSave missions;
	InGameTutorialSave tutorialSave;
	Camera cam;
	MainScreen menu;
	ShopTutorialManager tutorial;

	/// <summary>
	/// The object is parented only after Make creates it. Any world position set afterwards
	/// therefore does not depend on the parent's position.
	/// </summary>
	internal static GameObject Child(GameObject parent, string name, string tag = null)
	{
		GameObject go = Make(name, tag);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Each renderer gets its own new Material. No two objects share one, so a material or shader
	/// change stays on that one object.
	/// </summary>
	internal static MeshRenderer Mesh(GameObject go)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material();
		return r;
	}

	internal static MeshRenderer Mesh(string name) { return Mesh(Make(name)); }

	static TextMesh Text(string name) { return Make(name).AddComponent<TextMesh>(); }

	// A small tappable object: collider and renderer, 5 cm wide.
	internal static GameObject Button(string name, float x, float y, string tag = null, GameObject parent = null)
	{
		GameObject go = parent == null ? Make(name, tag) : Child(parent, name, tag);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.one * 0.05f;
		go.AddComponent<BoxCollider>();
		Mesh(go);
		return go;
	}

	/// <summary>
	/// Anchors sit at z -1, the menu camera's starting depth. Moving the camera onto an anchor
	/// keeps every button at z 0 one unit in front of it. Tests compare the camera position with an
	/// anchor's position exactly.
	/// </summary>
	internal static GameObject Anchor(string name, float x)
	{
		GameObject go = Make(name);
		go.transform.position = new Vector3(x, 0, -1);
		return go;
	}

	// What the title screen leaves kept across loads: the player rig, GUI, save manager with the profile.
	void BuildKept(int lives = 5, int diamonds = 0, int skulls = 1, bool tutorialEnded = true)
	{
		// The rig is the single kept root for the player and its menu components. Only roots are
		// marked DontDestroyOnLoad, and children go with their root.
		GameObject rig = Make("Player_Controller");
		player = Child(rig, "Player", "Player");
		player.AddComponent<EquippedWeaponAndItems>();
		player.AddComponent<ActualMissionData>();
		Child(rig, "EquipmentPage", "MenuEquipmentPage").AddComponent<CharacterEquipmentCheck>();
		Child(rig, "MenuInventory", "MenuInventory");
		Child(rig, "SaveState", "EquipInventoryContentForSave");
		Child(rig, "GO_Weapons").AddComponent<WeaponGameObjectReference>();
		Child(rig, "SelectWeaponButtonManager").AddComponent<ButtonSelectionManager>();
		Child(rig, "SelectItemButtonManager").AddComponent<ButtonSelectionManager>();

		GameObject pivot = Make("PlayerCameraPivot");
		GameObject playerCamera = Child(pivot, "PlayerCamera", "MainCamera");
		playerCamera.AddComponent<Camera>();
		playerCamera.AddComponent<FxPro>();
		playerCamera.AddComponent<CameraPostProcessingEffectManager>();

		GameObject overlay = Make("GUI_Overlay");
		GameObject livesBar = Child(overlay, "LivesBar");
		livesBar.AddComponent<EnergyBar>();
		livesBar.AddComponent<EnergyBarToolkit.EnergyBarRepeatRenderer>();
		Make("Default Notification Center");

		GameObject saveManager = Make("Save Game Manager");
		UsefullScripts(saveManager);

		// Mission_01 is unlocked, has its gold skull and a best time of 125 seconds. Mission_02
		// sets only its money and keeps the default lock state, which the chapter test expects to
		// be locked.
		info = Profile(saveManager, lives, skulls,
			new MissionClass { sceneName = "Mission_01", moneyForStoryMode = 500, storyBestTime = 125, isLocked = false, storyGoldSkullTaken = true },
			new MissionClass { sceneName = "Mission_02", moneyForStoryMode = 700 });
		info.totalDiamonds = diamonds;
		missions = info.GetComponent<ListOfMissionsForSave>();
		tutorialSave = info.GetComponent<InGameTutorialSave>();
		// This overrides the true that Profile sets, so a test can start with the shop tutorial
		// still running.
		tutorialSave.shopTutorialIsEnded = tutorialEnded;

		// These four roots survive every later LoadLevel. The same bar, profile and player are
		// checked before and after a reload.
		foreach (GameObject root in new[] { rig, pivot, overlay, saveManager })
			Object.DontDestroyOnLoad(root);
	}

	// The save manager's useful scripts: time, saving, screen aspect, ads and the earn-money actions.
	internal static void UsefullScripts(GameObject saveManager)
	{
		// Tests find these components through the "UsefullScripts" tag, for example to set
		// GetWWWTimeCS.internetTimeUrl or to read AdColonyMain's zone id.
		GameObject useful = Child(saveManager, "UsefullScripts", "UsefullScripts");
		useful.AddComponent<GetWWWTimeCS>();
		useful.AddComponent<SaveGameController>();
		useful.AddComponent<GlobalAspectRatioGuiManager_C>();
		useful.AddComponent<AdColonyMain>();
		useful.AddComponent<AdColonyManager>();
		useful.AddComponent<UAdvertisingManager>();
		useful.AddComponent<DoActionsToEarnMoneyManager>();
	}

	// The save manager's profile: lives and skulls, the story missions, the shop tutorial ended, the player's level and lives.
	internal static PlayerInformation Profile(GameObject saveManager, int lives, int skulls, params MissionClass[] missionList)
	{
		// The best-time array is sized to the mission list, so each mission has one slot. The
		// 1800-second life wait is what the online test checks: after one second of play, more
		// than 1700 seconds must remain.
		GameObject profile = Child(saveManager, "PlayerInformation", "PlayerInformation");
		PlayerInformation info = profile.AddComponent<PlayerInformation>();
		info.actualNumberOfLives = lives;
		info.totalSkulls = skulls;
		ListOfMissionsForSave missions = profile.AddComponent<ListOfMissionsForSave>();
		missions.missionList = missionList;
		missions.owMissionsBestTime = new float[missionList.Length];
		profile.AddComponent<InGameTutorialSave>().shopTutorialIsEnded = true;
		profile.AddComponent<MeleeWeaponResistanceSave>();
		PlayerLevelManager levels = profile.AddComponent<PlayerLevelManager>();
		levels.life = new LifeClass();
		levels.lifeGenerationWaitTime = 1800;
		profile.AddComponent<PlayerLivesManager>();
		return info;
	}

	// The MainScreen scene's own objects.
	void BuildMenu()
	{
		// The camera starts at (0, 0, -1), in front of the main view at x 0. Tap looks up the
		// camera by this tag.
		cam = Make("MainMenuCamera", "MainMenuCamera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -1);
		// Each shop or equipment camera is tagged with its own name. The tutorial test reads
		// ItemShopCamera back by that name.
		foreach (string t in new[] { "ItemShopCamera", "WeaponShopCamera", "BoosterShopCamera", "EquipmentCamera" })
			Make(t, t).AddComponent<Camera>();
		// The main view's buttons lie on one row at y 0, 0.1 apart from x -0.3 to 0.3. The camera
		// buttons form a second row at y -0.2.
		Button("ItemShop", -0.3f, 0, "ItemShop");
		Button("WeaponShop", -0.2f, 0, "WeaponShop");
		Button("BoosterShop", -0.1f, 0, "BoosterShop");
		Button("Chapter_Selector_#1", 0, 0);
		Button("Chapter_Selector_OW", 0.1f, 0);
		Button("TutorialStart", 0.2f, 0);
		Button("HomeButton", 0.3f, 0);
		Button("CameraButton_#1", 0.1f, -0.2f);
		Button("CameraButton_#2", 0.2f, -0.2f);
		Button("CameraButton_#3", 0.3f, -0.2f);
		Make("CreateItemManager", "CreateItemManager");
		GameObject cube = Make("LoadingCube", "LoadingCube");
		Mesh(cube);
		cube.AddComponent<LoadingScreenManager>();

		GameObject equipMenu = Make("EquipmentMenu", "EquipmentMenu");
		equipMenu.AddComponent<AudioSource>();
		EquipmentManager equipment = equipMenu.AddComponent<EquipmentManager>();
		equipment.guiSkin = new GUISkin { customStyles = new[] { new GUIStyle { name = "UpgradePlayerButton" } } };
		equipment.resourcesForGuiTouchScroll = equipMenu.AddComponent<ResourcesForGuiTouchScroll>();
		equipment.equipCoverPlane = Mesh("EquipCoverPlane");
		equipment.energyBar = Make("BarEnergy").AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		equipment.mentalHealthBar = Make("BarMentalHealth").AddComponent<EnergyBarToolkit.EnergyBarRepeatRenderer>();
		equipment.strengthBar = Make("BarStrength").AddComponent<EnergyBarToolkit.EnergyBarRenderer>();

		// The eight other anchors share x -10 with the IAP watch-ad button. Tutorial_Position
		// shares x 20 with the open-world tabs, and the open-world test expects the camera there.
		Anchor("CameraPosition_Build", -20);
		foreach (string a in new[] { "CameraPosition_Map", "CameraPosition_NULL", "CameraPosition_PlayerEquip",
			"CameraPosition_Settings", "CameraPosition_IAP", "CameraPositionLoading", "PlayerPosition_Equip", "PlayerStartingPoint" })
			Anchor(a, -10);
		Anchor("Tutorial_Position", 20);
		Anchor("CameraPosition_LifeScreen", 30);
		Make("NavigationBar");
		for (int c = 1; c <= 4; c++)
			Make("Chapter" + c + "MissionContainer");
		Make("LifeDecreasementText");
		Make("StartMissionDenyScreen");
		Make("OW_StartMissionDenyScreen");
		Make("SelectedMissionIndicator");

		// Story missions: chapter panel, mission tab, go button and confirmation screen.
		MenuMissionObjectivesManager objectives = Anchor("Chapter_Position_#1", 10).AddComponent<MenuMissionObjectivesManager>();
		// The objective texts get their own objects. objectiveStealth_ENG gives the stealth
		// objective a fixed English string.
		objectives.objectiveTitleTextMesh = Text("Objective_Title");
		objectives.objectiveLevelEndedTextMesh = Text("Objective_LevelEnded");
		objectives.objectiveStealthTextMesh = Text("Objective_Stealth");
		objectives.objectiveKillTextMesh = Text("Objective_Kill");
		objectives.objectiveSecretFoundedTextMesh = Text("Objective_Secret");
		objectives.objectiveStealth_ENG = "Stay hidden";
		foreach (string m in new[] { "1 - StorySubmenu", "0a - Chapter1_Background", "10 - MissionImage", "4a - StorySkull", "4b - HiddenSkull",
			"4c - KillSkull", "4d - SecretFoundedSkull", "4b - AccessDenied" })
			Mesh(m);
		foreach (string t in new[] { "13 - MissionTitle", "11c - StoryBestTimeText", "11a - HiddenBestTimeText", "11b - KillBestTimeText",
			"13 - HiddenMoneyText", "14 - KillMoneyText", "15 - HiddenTimeLimitText", "16 - KillTimeLimitText" })
			Text(t);
		foreach (string s in new[] { "All_Story_Submenu", "All_Hidden_Submenu", "All_Kill_Submenu" })
			Make(s);
		// Tab ids match their position in missionList. After tapping Mission_Tab_2, the test
		// expects chapter1LastMissionSelected to be 1.
		GameObject tab = Button("Mission_Tab_1", 10, 0.15f, "SelectMissionButton");
		Child(tab, "Mission_Tab_1_Text").AddComponent<TextMesh>();
		tab.AddComponent<ShowTouchedMission>().id = 0;
		GameObject tab2 = Button("Mission_Tab_2", 10.1f, 0.15f, "SelectMissionButton");
		Child(tab2, "Mission_Tab_2_Text").AddComponent<TextMesh>();
		tab2.AddComponent<ShowTouchedMission>().id = 1;
		// The go button sits on the chapter screen at x 10 and gets two access textures.
		LoadTouchedMission go = Button("7 - StoryGo_Button", 10, 0, "StartMissionButton").AddComponent<LoadTouchedMission>();
		go.missionAccessButtonTexture = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		ConfirmationScreensManager confirmation = Make("ConfirmationScreensManager").AddComponent<ConfirmationScreensManager>();
		confirmation.confirmationScreenTitle = Text("Confirmation_Title");
		confirmation.denyScreenTitle = Text("Deny_Title");
		confirmation.ow_denyScreenTitle = Text("OW_Deny_Title");
		confirmation.confirmationStartMissionButton = Text("Confirmation_Start_Text");
		confirmation.confirmationBackButton = Text("Confirmation_Back_Text");
		confirmation.denyBackButton = Text("Deny_Back_Text");
		confirmation.requiredPlayerLevelIcon_MeshRenderer = Mesh("RequiredPlayerLevelIcon");
		confirmation.requiredPlayerLevelIcon_TextMesh = Text("RequiredPlayerLevelText");
		confirmation.confirmationBackgroundMeshRenderer = Mesh("ConfirmationBackground");
		// One requirement entry per mission in the profile, so both mission indices have an entry.
		confirmation.missionsRequires = new[] { new RequiredForMission(), new RequiredForMission() };
		// The confirm and back buttons are children of the confirmation screen. Whether that
		// screen is active therefore also decides whether they can be found and tapped.
		GameObject confirmScreen = Make("StartMissionConfirmationScreen");
		Button("3b - ConfirmMission_StartMission", 10.1f, 0, null, confirmScreen);
		Button("3a - ConfirmMission_BackButton", 10.2f, 0, null, confirmScreen);
		foreach (string bar in new[] { "Shop_ItemScrollBar", "Shop_WeaponScrollBar", "Shop_BoosterScrollBar" })
			Make(bar).AddComponent<GUITouchScroll>();

		// Open world: two tabs (5 skulls and none needed) and the go button.
		for (int i = 0; i < 2; i++)
		{
			// With i = 0 the tab needs 5 skulls and loads OpenWorld_01. With i = 1 it needs none
			// and loads OpenWorld_02. A profile with 2 skulls is refused on the first and allowed
			// on the second.
			GameObject owTab = Button("OW_Mission_Tab_" + (i + 1), 20 + i * 0.1f, 0.15f, "OW_SelectMissionButton");
			Child(owTab, "OW_Mission_Tab_Text").AddComponent<TextMesh>();
			OW_ShowTouchedMission ow = owTab.AddComponent<OW_ShowTouchedMission>();
			ow.id = i;
			ow.neededSkulls = i == 0 ? 5 : 0;
			ow.missionLevelName = "OpenWorld_0" + (i + 1);
			ow.missionEnabledMaterial = new Material();
			ow.missionDisabledMaterial = new Material();
			ow.bestTimeTextMesh = Text("OW_BestTime_" + (i + 1));
			ow.skullneededTextMesh = Text("OW_SkullsNeeded_" + (i + 1));
			ow.missionTitleTextMesh = Text("OW_Title_" + (i + 1));
			ow.imageShowMeshRenderer = Mesh("OW_Image_" + (i + 1));
			ow.accessDeniedMeshRenderer = Mesh("OW_AccessDenied_" + (i + 1));
		}
		Button("8 - OW_Go_Button", 20, 0, "OW_StartMissionButton").AddComponent<OW_LaunchMissionController>();

		// Life screen with its confirmation panel.
		Button("1 - LifeButton_BuyWithDiamonds", 30, 0);
		Button("2 - LifeButton - WatchADForLife", 30.1f, 0);
		GameObject lifeConfirmation = Make("3 - LifeScreenConfirmation");
		// The same OK and deny objects and the same confirmation panel go to both
		// LifeButtonsManager and InGameUpperBarManager, so both act on one panel.
		GameObject ok = Button("3a - LifeConfirmation_OK", 30.2f, 0, null, lifeConfirmation);
		GameObject deny = Button("3b - LifeConfirmation_Deny", 30.3f, 0, null, lifeConfirmation);
		LifeButtonsManager lifeButtons = Make("LifeScreen").AddComponent<LifeButtonsManager>();
		lifeButtons.yesButtonTextMesh = Text("Life_Yes_Text");
		lifeButtons.buyButtonTextMesh = Text("Life_Buy_Text");
		lifeButtons.watchButtonTextMesh = Text("Life_Watch_Text");
		lifeButtons.confirmPurchaseTextMesh = Text("Life_ConfirmPurchase_Text");
		lifeButtons.diamondsCounterTextMesh = Text("Life_Diamonds_Text");
		lifeButtons.backTextMesh = Text("Life_Back_Text");
		lifeButtons.lifeCompleteTextMesh = Text("Life_Complete_Text");
		lifeButtons.lifeMainMessageTextMesh = Text("Life_Message_Text");
		lifeButtons.lifeCompleteTextENG = "Your lives are full";
		lifeButtons.noDiamondsAvailableTextENG = "Not enough diamonds";
		lifeButtons.lifeCompleteScreen_GO = Make("4 - LifeCompleteScreen");
		lifeButtons.lifeScreenConfirmation_GO = lifeConfirmation;

		GameObject controller = Make("GameController", "GameController");
		controller.AddComponent<AudioSource>();
		controller.AddComponent<ApplicationStateManager>();
		tutorial = controller.AddComponent<ShopTutorialManager>();
		controller.AddComponent<DialogueSystem>();
		InGameUpperBarManager upperBar = controller.AddComponent<InGameUpperBarManager>();
		upperBar.lifeButtonsManager = lifeButtons;
		upperBar.lifeScreenConfirmation_GO = lifeConfirmation;
		upperBar.lifeScreenConfirmationButtonOk_GO = ok;
		upperBar.lifeScreenConfirmationButtonDeny_GO = deny;

		GameObject iap = Make("1 - IAP_FreeButtons");
		// The watch-ad button sits at x -10, the same column as CameraPosition_IAP, so it is
		// tappable once EnterIAP has moved the camera there.
		iap.AddComponent<IAP_EarnDiamondsWorkingManager>().watchAdButton = Button("IAP_WatchAdButton", -10, 0, null, iap);

		RateAppScreenManager rate = Make("#RateAppScreenContainer").AddComponent<RateAppScreenManager>();
		rate.mainRateAppText = Text("RateApp_Text");
		rate.yesButtonText = Text("RateApp_Yes_Text");
		rate.laterButtonText = Text("RateApp_Later_Text");
		rate.cheatDetectedTextMesh = Text("Cheat_Text");
		rate.cheatDetectedScreen = Make("1 - CheatDetectedScreen");
		rate.connectToInternet_ErrorScreen = Make("1 - ConnectToInternetErrorScreen");
		rate.connectingToInternet_CheckingScreen = Make("1 - ConnectingToInternetScreen");
		// The retry button is a child of the error screen, so it can be tapped only while that
		// screen is active.
		Button("2 - ConnectToInternetError_Retry_Button", 0.2f, 0.2f, null, rate.connectToInternet_ErrorScreen);
		rate.rateAppScreen = Make("1 - RateAppScreen");
		Button("2b - RateApp_LATER_Button", 0, 0.2f, null, rate.rateAppScreen);
		Button("2c - RateApp_YES_Button", 0.1f, 0.2f, null, rate.rateAppScreen);
		// The single map light is what the rate-app test watches, through Active("MapLight"), as
		// the prompt opens and closes.
		rate.mapLights = new[] { Make("MapLight") };

		GameObject manager = Make("MainMenuManager");
		manager.AddComponent<AudioSource>();
		menu = manager.AddComponent<MainScreen>();
		// These lookups work only because the scroll bars were created earlier in this method.
		// GameObject.Find returns null for a name not yet made.
		menu._itemShopScrollBar = GameObject.Find("Shop_ItemScrollBar").GetComponent<GUITouchScroll>();
		menu._weaponShopScrollBar = GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>();
		menu._boosterShopScrollBar = GameObject.Find("Shop_BoosterScrollBar").GetComponent<GUITouchScroll>();
	}

	/// <summary>
	/// The builder stays registered under "MainScreen". Every later
	/// Application.LoadLevel("MainScreen") in a test runs it again and gives a fresh menu next to
	/// the kept objects.
	/// </summary>
	internal static void EnterMenu(System.Action buildMenu)
	{
		Application.RegisterScene("MainScreen", buildMenu);
		Application.LoadLevel("MainScreen");
		PlayerLoop.RunFrames(2);
	}

	// A finger down and up on the object as the menu camera sees it now.
	internal static void Tap(string name)
	{
		// The camera is looked up on every call because taps move it between screens. Its current
		// pose decides where the object appears on screen.
		Camera cam = GameObject.FindGameObjectWithTag("MainMenuCamera").GetComponent<Camera>();
		Vector3 p = cam.WorldToScreenPoint(GameObject.Find(name).transform.position);
		// WorldToScreenPoint measures y from the bottom, while HostInput takes y from the top. The
		// y is flipped against Screen.height so the tap lands on the object.
		HostInput.Tap(p.x, Screen.height - p.y);
		PlayerLoop.RunFrames(2);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so this throws if the named text object is
	/// inactive.
	/// </summary>
	static string Shown(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	/// <summary>
	/// False means the object is inactive or does not exist. Screens are checked this way.
	/// </summary>
	static bool Active(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void HomeMovesTheCameraToTheBuildingView()
	{
		BuildKept();
		EnterMenu(BuildMenu);
		// Home moves the camera to the building anchor at x -20. It also switches which camera
		// button is active: #1 is hidden and #2 stays.
		Tap("HomeButton");
		Assert.Equal(GameObject.Find("CameraPosition_Build").transform.position, cam.transform.position);
		Assert.False(Active("CameraButton_#1"));
		Assert.True(Active("CameraButton_#2"));
		NoExceptions();
	}

	[Fact]
	public void TheTutorialIsReplayedWithoutSpendingALife()
	{
		BuildKept(lives: 3);
		EnterMenu(BuildMenu);
		// The tutorial level loads, and the life count stays at 3.
		Tap("TutorialStart");
		Assert.Equal("FirstLevel_Tutorial_Final", Application.loadedLevelName);
		Assert.Equal(3, info.actualNumberOfLives);
		NoExceptions();
	}

	[Fact]
	public void TheLivesBarAndItsCountdownShowAgainBackFromAMission()
	{
		BuildKept(lives: 3);
		EnterMenu(BuildMenu);
		Tap("TutorialStart");
		EnergyBarToolkit.EnergyBarRepeatRenderer bar = GameObject.Find("LivesBar").GetComponent<EnergyBarToolkit.EnergyBarRepeatRenderer>();
		Assert.False(bar.Showing);

		// The LivesBar is a kept object, so the same renderer that was hidden in the tutorial
		// level is checked after returning. Its bar value equals the 3 lives.
		Application.LoadLevel("MainScreen");
		PlayerLoop.RunFrames(2);
		Assert.True(bar.Showing);
		Assert.Equal(3, GameObject.Find("LivesBar").GetComponent<EnergyBar>().valueCurrent);
		Assert.Contains(GUI.Drawn, l => l.Contains("Connecting"));
		NoExceptions();
	}

	[Fact]
	public void AnAdForALifeIsNeverAvailableSoItGivesNothing()
	{
		BuildKept(lives: 2);
		EnterMenu(BuildMenu);
		menu.GoToLifeScreen();
		// No AdColony video was added in this test, so the life button has nothing to play. Lives
		// stay at 2 and no ad life is counted.
		Tap("2 - LifeButton - WatchADForLife");
		PlayerLoop.RunSeconds(1);
		Assert.Equal(2, info.actualNumberOfLives);
		Assert.Equal(0, info.gettedLifesFromAD);
		NoExceptions();
	}

	[Fact]
	public void AnAdWatchedForDiamondsPaysThemWhenItEnds()
	{
		BuildKept(diamonds: 2);
		EnterMenu(BuildMenu);
		// One video is registered for the zone id that AdColonyMain reads for Android. The
		// diamonds stay at 2 on the tap and become 3 only after a second of play.
		AdColony.AddVideo(GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<AdColonyMain>().adColonyZoneID_Android, 1);
		menu.EnterIAP();
		Tap("IAP_WatchAdButton");
		Assert.Equal(2, info.totalDiamonds);
		PlayerLoop.RunSeconds(1);
		Assert.Equal(3, info.totalDiamonds);
		NoExceptions();
	}

	[Fact]
	public void AChapterThenAMissionTabFillsTheMissionPanel()
	{
		BuildKept();
		EnterMenu(BuildMenu);

		Tap("Chapter_Selector_#1");
		Assert.Equal(GameObject.Find("Chapter_Position_#1").transform.position, cam.transform.position);
		Assert.True(cam.orthographic);
		Assert.Equal("Mission 1", Shown("13 - MissionTitle"));
		// 125 seconds is 2 minutes 5 seconds, shown as "2:05" under "Best Time".
		Assert.Equal("Best Time\n2:05", Shown("11c - StoryBestTimeText"));

		Tap("Mission_Tab_2");
		Assert.Equal("Mission 2", Shown("13 - MissionTitle"));
		LoadTouchedMission go = GameObject.Find("7 - StoryGo_Button").GetComponent<LoadTouchedMission>();
		Assert.Equal("Mission_02", go.missionToLoad);
		Assert.Equal(700, go.missionMoney);
		Assert.True(go.missionIslocked);
		Assert.True(GameObject.Find("4b - AccessDenied").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, missions.chapter1LastMissionSelected);

		// A locked mission opens the deny screen, not the confirmation.
		Tap("7 - StoryGo_Button");
		Assert.True(Active("StartMissionDenyScreen"));
		Assert.False(Active("StartMissionConfirmationScreen"));
		NoExceptions();
	}

	[Fact]
	public void StartingAMissionSpendsALifeAndLoadsTheRedirectionScreen()
	{
		// The life goes from 3 to 2 on the confirm tap, before the level loads. It is still 2
		// after the load, so loading does not spend a second life.
		BuildKept(lives: 3);
		EnterMenu(BuildMenu);
		Tap("Chapter_Selector_#1");
		Tap("7 - StoryGo_Button");
		Assert.True(Active("StartMissionConfirmationScreen"));

		Tap("3b - ConfirmMission_StartMission");
		Assert.Equal(2, info.actualNumberOfLives);
		PlayerLoop.RunSeconds(1);

		Assert.Equal("RedirectionScreen", Application.loadedLevelName);
		ActualMissionData data = player.GetComponent<ActualMissionData>();
		Assert.Equal("Mission_01", data.missionToLoad);
		Assert.Equal(0, data.id);
		Assert.Equal(500, data.missionMoney);
		Assert.Equal(2, info.actualNumberOfLives);
		NoExceptions();
	}

	[Fact]
	public void OnlineEachMissionSpendsALifeAndRunsTheLifeTimer()
	{
		using Servers.TimePageServer page = new Servers.TimePageServer();
		// The URL must be set before EnterMenu so the menu's first frames already use the local
		// time page.
		BuildKept();
		GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GetWWWTimeCS>().internetTimeUrl = page.Url;
		EnterMenu(BuildMenu);
		PlayerLevelManager levels = info.GetComponent<PlayerLevelManager>();

		// Starting from the default 5 lives, the two rounds expect 4 and then 3. Each round
		// reloads MainScreen before the next start.
		for (int lives = 4; lives >= 3; lives--)
		{
			Tap("Chapter_Selector_#1");
			Tap("7 - StoryGo_Button");
			Tap("3b - ConfirmMission_StartMission");
			PlayerLoop.RunSeconds(1);
			Assert.Equal("RedirectionScreen", Application.loadedLevelName);
			Assert.Equal(lives, info.actualNumberOfLives);
			Assert.True(levels.lifeTimer_Started);
			Assert.True(levels.life.RemainingTime.TotalSeconds > 1700);
			Application.LoadLevel("MainScreen");
			PlayerLoop.RunFrames(2);
		}
		NoExceptions();
	}

	[Fact]
	public void WithNoLivesTheStartButtonOpensTheLifeScreen()
	{
		// With 0 lives and a maximum of 5, actualMissingLives is 5. The camera goes to the life
		// screen, the private enteredInLifeScreen flag is read by reflection, and no level loads.
		BuildKept(lives: 0);
		EnterMenu(BuildMenu);
		Tap("Chapter_Selector_#1");
		Tap("7 - StoryGo_Button");

		Assert.False(Active("StartMissionConfirmationScreen"));
		Assert.Equal(GameObject.Find("CameraPosition_LifeScreen").transform.position, cam.transform.position);
		Assert.True(Get<bool>(menu, "enteredInLifeScreen"));
		Assert.Equal(5, info.actualMissingLives);
		Assert.Equal("MainScreen", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void LivesAreBoughtWithDiamondsOnlyWhenThereAreEnough()
	{
		// With 2 diamonds the purchase is refused: lives and diamonds are unchanged and the
		// complete screen shows the no-diamonds text.
		BuildKept(lives: 2, diamonds: 2);
		EnterMenu(BuildMenu);
		menu.GoToLifeScreen();

		Tap("1 - LifeButton_BuyWithDiamonds");
		Assert.True(Active("3 - LifeScreenConfirmation"));
		Tap("3a - LifeConfirmation_OK");
		Assert.Equal(2, info.actualNumberOfLives);
		Assert.Equal(2, info.totalDiamonds);
		Assert.True(Active("4 - LifeCompleteScreen"));
		Assert.Equal("Not enough diamonds", Shown("Life_Complete_Text"));

		// With 10 diamonds the shown cost is 3, for the 3 missing lives. After OK, lives reach 5
		// and diamonds drop to 10 − 3 = 7.
		info.totalDiamonds = 10;
		Tap("1 - LifeButton_BuyWithDiamonds");
		Assert.Equal("3", Shown("Life_Diamonds_Text"));
		Tap("3a - LifeConfirmation_OK");
		Assert.Equal(5, info.actualNumberOfLives);
		Assert.Equal(7, info.totalDiamonds);
		Assert.False(Active("3 - LifeScreenConfirmation"));
		NoExceptions();
	}

	[Fact]
	public void TheRateAppPromptShowsAfterTheCountedEntries()
	{
		BuildKept();
		// The counter goes up by one on each menu entry. From 6, the first entry gives 7 with no
		// prompt and the second gives 8 with the prompt.
		tutorialSave.canRateAppWindowsBeShown = true;
		info.enteredInMainScreenCounter = 6;
		EnterMenu(BuildMenu);
		Assert.Equal(7, info.enteredInMainScreenCounter);
		Assert.False(Active("1 - RateAppScreen"));

		Application.LoadLevel("MainScreen");
		PlayerLoop.RunFrames(2);
		Assert.Equal(8, info.enteredInMainScreenCounter);
		Assert.True(Active("1 - RateAppScreen"));
		Assert.False(Active("MapLight"));

		// LATER resets the counter to 0, closes the prompt, turns the map light back on and sets
		// the tutorial's chapter-selector touch flag.
		Tap("2b - RateApp_LATER_Button");
		Assert.Equal(0, info.enteredInMainScreenCounter);
		Assert.False(Active("1 - RateAppScreen"));
		Assert.True(Active("MapLight"));
		Assert.True(tutorial.touch3d_ChapterSelector);

		// Offline, a retry ends on the error screen with the map lights and 3D buttons still off.
		Tap("2 - ConnectToInternetError_Retry_Button");
		PlayerLoop.RunSeconds(10);
		Assert.True(Active("1 - ConnectToInternetErrorScreen"));
		Assert.False(Active("1 - ConnectingToInternetScreen"));
		Assert.False(Active("MapLight"));
		Assert.False(tutorial.touch3d_ChapterSelector);
		NoExceptions();
	}

	[Fact]
	public void TheShopTutorialsFirstStepGatesThe3DButtons()
	{
		// The shop tutorial is not ended, so the starting money (100) and starting diamonds (5)
		// replace the 50 diamonds that BuildKept gave.
		BuildKept(diamonds: 50, tutorialEnded: false);
		info.startingMoney = 100;
		info.startingDiamonds = 5;
		EnterMenu(() =>
		{
			BuildMenu();
			// The steps are set inside the builder because ShopTutorialManager only exists once
			// BuildMenu has run, and this must happen before the scene's first frames.
			tutorial.tutorialShopSteps = new[] { new TutorialShopSteps { touch3d_ChapterSelector = true }, new TutorialShopSteps() };
			tutorial.stepString_ENG = new[] { "Choose a chapter", "Choose a mission" };
		});
		Assert.Equal(100, info.totalMoney);
		Assert.Equal(5, info.totalDiamonds);

		// Step 0 allows only the chapter selector. The item shop tap leaves its camera off and the
		// menu camera on, and the step index stays at 0.
		Tap("ItemShop");
		Assert.False(GameObject.Find("ItemShopCamera").GetComponent<Camera>().enabled);
		Assert.True(cam.enabled);
		Assert.Equal(0, tutorial.stepIndex);

		Tap("Chapter_Selector_#1");
		Assert.Equal(GameObject.Find("Chapter_Position_#1").transform.position, cam.transform.position);
		Assert.Equal(1, tutorial.stepIndex);
		NoExceptions();
	}

	[Fact]
	public void TheOpenWorldMissionIsLockedBelowItsSkulls()
	{
		// With 2 skulls, the first open-world tab, which needs 5, is denied and no life is spent.
		// The second, which needs none, spends one life and loads through RedirectionScreen with
		// missionType 5.
		BuildKept(lives: 3, skulls: 2);
		EnterMenu(BuildMenu);
		Tap("Chapter_Selector_OW");
		Assert.Equal(GameObject.Find("Tutorial_Position").transform.position, cam.transform.position);
		Assert.True(GameObject.Find("OW_AccessDenied_1").GetComponent<MeshRenderer>().enabled);

		Tap("8 - OW_Go_Button");
		Assert.True(Active("OW_StartMissionDenyScreen"));
		Assert.Equal(3, info.actualNumberOfLives);

		Tap("OW_Mission_Tab_2");
		Assert.Equal(1, missions.owLastMissionSelected);
		Tap("8 - OW_Go_Button");
		PlayerLoop.RunSeconds(1);
		Assert.Equal(2, info.actualNumberOfLives);
		Assert.Equal("RedirectionScreen", Application.loadedLevelName);
		ActualMissionData data = player.GetComponent<ActualMissionData>();
		Assert.Equal("OpenWorld_02", data.missionToLoad);
		Assert.Equal(5, data.missionType);
		NoExceptions();
	}

	[Fact]
	public void QualityManagerAppliesTheSavedQualityLevel()
	{
		// This test builds only a profile and no kept rig. DontDestroyOnLoad on the component
		// keeps its GameObject through the Level01 load.
		PlayerInformation profile = Make("PlayerInformation", "PlayerInformation").AddComponent<PlayerInformation>();
		profile.optionQuality = 3;
		profile.optionShadowEnabled = false;
		Object.DontDestroyOnLoad(profile);
		Application.RegisterScene("Level01", () =>
		{
			QualityManager quality = Make("GameController", "GameController").AddComponent<QualityManager>();
			quality.midQualityAmbientLight = new Color(0.4f, 0.4f, 0.4f, 1);
			foreach (string group in new[] { "ULTRA", "HIGH", "MEDIUM" })
				Make(group);
			Make("AdditionalPhysics");
			Child(GameObject.Find("AdditionalPhysics"), "Crate").AddComponent<Rigidbody>();
			Mesh(Make("Wall", "Level_StructureShader"));
			Make("Directional light").AddComponent<Light>().shadows = LightShadows.Hard;
		});
		Application.LoadLevel("Level01");
		// One frame is enough for the quality manager to apply the saved settings.
		PlayerLoop.RunFrames(1);

		// Saved level 3 is applied, and the mid-quality ambient color becomes the scene's ambient
		// light. The ULTRA group can no longer be found, while HIGH and MEDIUM stay.
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1), RenderSettings.ambientLight);
		Assert.False(Active("ULTRA"));
		Assert.True(Active("HIGH") && Active("MEDIUM"));
		// Shader.Find returns the same cached instance for a name, so this compares the wall's
		// shader with that cached "Bumped Diffuse" shader.
		Assert.Equal(Shader.Find("Bumped Diffuse"), GameObject.Find("Wall").GetComponent<MeshRenderer>().material.shader);
		Assert.NotNull(GameObject.Find("Crate").GetComponent<Rigidbody>());
		// Shadows are off in the profile, so the light's Hard shadows are switched to None.
		Assert.Equal(LightShadows.None, GameObject.Find("Directional light").GetComponent<Light>().shadows);
		NoExceptions();
	}
}
