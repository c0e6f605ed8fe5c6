/*
 * Runs scenario tests of the main menu's side features inside a simulated engine loop: debug scene
 * shortcuts, the options window, the diamond screen, the store-review reward and a 3D world
 * picker. BuildKept creates the objects that survive scene loads and stores the player profile in
 * info, so it must run before a test writes profile fields or calls EnterMenu. BuildMenu creates
 * the menu scene and stores its camera in cam, and is passed to EnterMenu. Each test drives the
 * scene with simulated taps, keys and swipes, advances frames, checks profile fields, camera
 * position and component state, and ends with NoExceptions.
 */
using UnityEngine;
using Xunit;
using static MainMenuTests;  // the menu builders: Child, Mesh, Button, Anchor, UsefullScripts, Profile; EnterMenu, Tap

// Jobs around the main menu: debug shortcuts, the option window, the IAP / free diamonds
// screen and the legacy 3D world selector.
public class MenuExtrasTests : EngineTest
{
	/// <summary>
	/// Profile created by BuildKept; tests write it before entering the menu to set the starting
	/// state and read it afterwards to see what the menu changed.
	/// </summary>
	PlayerInformation info;
	/// <summary>
	/// Menu camera from BuildMenu or the WorldSelection scene; its position shows which screen is
	/// current, the main view being at (0, 0, -1).
	/// </summary>
	Camera cam;

	// Text meshes for the named TextMesh fields of a component.
	static void Texts(object target, params string[] fields)
	{
		// Each named field gets a TextMesh on a new object named after that field, so none of the
		// component's text fields is null when it writes to them.
		foreach (string f in fields)
			Set(target, f, Make(f).AddComponent<TextMesh>());
	}

	// The kept roots as the title screen leaves them (player rig with its weapons and fire button, as
	// Host/TitleScene builds them) plus the save manager's profile and useful scripts.
	void BuildKept()
	{
		GameObject rig = Make("Player_Controller");
		GameObject pivot = Make("PlayerCameraPivot");
		GameObject overlay = Make("GUI_Overlay");
		Make("Default Notification Center");
		GameObject saveManager = Make("Save Game Manager");

		// The camera under the pivot carries FxPro, which the option test expects to be switched
		// on or off by the effects option.
		GameObject playerCamera = Child(pivot, "Camera", "MainCamera");
		playerCamera.AddComponent<Camera>();
		playerCamera.AddComponent<FxPro>();
		playerCamera.AddComponent<CameraPostProcessingEffectManager>();
		GameObject player = Child(rig, "Player", "Player");
		player.transform.position = new Vector3(20, 0, -1);  // on PlayerStartingPoint, out of the menu's view
		player.AddComponent<Animator>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<EquippedWeaponAndItems>();
		player.AddComponent<TakeControlOfGuardManager>();
		// Its rotateSpeed is where the option test expects the swipe sensitivity to land after the
		// options window closes.
		SwipeRotation swipe = player.AddComponent<SwipeRotation>();
		swipe.cameraOffsetTransform = Child(pivot, "PlayerCameraOffset").transform;
		swipe.cameraTransform = playerCamera.transform;
		swipe.radarTargetTransform = Child(rig, "RadarTarget").transform;

		GameObject page = Child(overlay, "MenuEquipmentPage", "MenuEquipmentPage");
		InventoryDisplay inventoryDisplay = page.AddComponent<InventoryDisplay>();
		page.AddComponent<CharacterEquipmentCheck>();
		Child(overlay, "MenuInventory", "MenuInventory");
		GameObject weaponButtons = Child(overlay, "SelectWeaponButtonManager");
		weaponButtons.AddComponent<ButtonSelectionManager>();
		Child(overlay, "SelectItemButtonManager").AddComponent<ButtonSelectionManager>();
		// The fire button and both weapons below are the three places the option test expects the
		// auto fire option to reach.
		TitleScene.HudButton("ButtonFire", overlay, new Rect(150, 40, 100, 100)).AddComponent<FireButton>();
		LocomotionModeButton locomotion = TitleScene.HudButton("ButtonLocomotionMode", overlay, new Rect(260, 40, 80, 80)).AddComponent<LocomotionModeButton>();
		locomotion.strengthController = player.AddComponent<StrengthController>();
		locomotion.zoomCamera = playerCamera.AddComponent<ZoomCamera>();
		locomotion.weaponButtonManager = weaponButtons;
		TitleScene.HudButton("ButtonShootModeEnable", overlay, new Rect(150, 150, 80, 80)).AddComponent<ShootModeButton>().weaponButtonManager = weaponButtons;
		GameObject weapons = Child(player, "GO_Weapons");
		weapons.AddComponent<WeaponGameObjectReference>();
		// Both weapons point at the one InventoryDisplay made on the equipment page.
		Child(weapons, "GO_GunM9").AddComponent<GunM9>().inventoryDisplay = inventoryDisplay;
		Child(weapons, "GO_Shotgun").AddComponent<Shotgun>().inventoryDisplay = inventoryDisplay;
		GameObject livesBar = Child(overlay, "LivesBar");
		livesBar.AddComponent<EnergyBar>();
		livesBar.AddComponent<EnergyBarToolkit.EnergyBarRepeatRenderer>();

		Child(saveManager, "EquipInventoryContentForSave", "EquipInventoryContentForSave");
		UsefullScripts(saveManager);
		info = Profile(saveManager, 5, 1);

		// Only these four roots are marked; their children go with them, so the player, camera and
		// HUD remain when MainScreen loads.
		foreach (GameObject root in new[] { rig, pivot, overlay, saveManager })
			Object.DontDestroyOnLoad(root);
	}

	// The MainScreen scene: what MainScreen and the GameController's scripts look up. The main view is at
	// x 0, settings at x -10, the IAP screen at x 40.
	void BuildMenu()
	{
		cam = Make("MainMenuCamera", "MainMenuCamera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -1);
		foreach (string t in new[] { "ItemShopCamera", "WeaponShopCamera", "BoosterShopCamera", "EquipmentCamera" })
			Make(t, t).AddComponent<Camera>();
		foreach (string t in new[] { "ItemShop", "WeaponShop", "BoosterShop", "CreateItemManager" })
			Make(t, t);
		for (int i = 1; i <= 3; i++)
			Button("CameraButton_#" + i, 0.1f * i, -0.2f);
		GameObject cube = Make("LoadingCube", "LoadingCube");
		Mesh(cube);
		cube.AddComponent<LoadingScreenManager>();
		GameObject equipMenu = Make("EquipmentMenu", "EquipmentMenu");
		equipMenu.AddComponent<AudioSource>();
		EquipmentManager equipment = equipMenu.AddComponent<EquipmentManager>();
		equipment.equipCoverPlane = Mesh(Make("EquipCoverPlane"));
		equipment.energyBar = Make("BarEnergy").AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		equipment.mentalHealthBar = Make("BarMentalHealth").AddComponent<EnergyBarToolkit.EnergyBarRepeatRenderer>();
		equipment.strengthBar = Make("BarStrength").AddComponent<EnergyBarToolkit.EnergyBarRenderer>();

		// Ten anchors share x 20, PlayerStartingPoint among them, which is where the player waits
		// out of the main view.
		foreach (string a in new[] { "CameraPosition_Build", "CameraPosition_Map", "CameraPosition_NULL", "CameraPosition_PlayerEquip",
			"Chapter_Position_#1", "Tutorial_Position", "CameraPosition_LifeScreen", "CameraPositionLoading", "PlayerPosition_Equip", "PlayerStartingPoint" })
			Anchor(a, 20);
		Anchor("CameraPosition_Settings", -10);
		Anchor("CameraPosition_IAP", 40);
		foreach (string o in new[] { "NavigationBar", "Chapter1MissionContainer", "Chapter2MissionContainer", "Chapter3MissionContainer",
			"Chapter4MissionContainer", "OW_Mission_Tab_1", "Mission_Tab_1", "LifeDecreasementText", "StartMissionConfirmationScreen",
			"StartMissionDenyScreen", "OW_StartMissionDenyScreen", "SelectedMissionIndicator" })
			Make(o);
		// These scroll bars are created before MainScreen looks them up by name; in the other
		// order GameObject.Find returns null and GetComponent throws.
		foreach (string bar in new[] { "Shop_ItemScrollBar", "Shop_WeaponScrollBar", "Shop_BoosterScrollBar" })
			Make(bar).AddComponent<GUITouchScroll>();

		// One confirmation object is shared: LifeButtonsManager gets it, and InGameUpperBarManager
		// gets it along with its OK and Deny children.
		GameObject lifeConfirmation = Make("3 - LifeScreenConfirmation");
		LifeButtonsManager lifeButtons = Make("LifeScreen").AddComponent<LifeButtonsManager>();
		Texts(lifeButtons, "yesButtonTextMesh", "buyButtonTextMesh", "watchButtonTextMesh", "confirmPurchaseTextMesh",
			"diamondsCounterTextMesh", "backTextMesh", "lifeCompleteTextMesh", "lifeMainMessageTextMesh");
		lifeButtons.lifeCompleteScreen_GO = Make("4 - LifeCompleteScreen");
		lifeButtons.lifeScreenConfirmation_GO = lifeConfirmation;

		GameObject controller = Make("GameController", "GameController");
		controller.AddComponent<AudioSource>();
		controller.AddComponent<ApplicationStateManager>();
		controller.AddComponent<QualityManager>();
		controller.AddComponent<ShopTutorialManager>();
		controller.AddComponent<DialogueSystem>();
		InGameUpperBarManager upperBar = controller.AddComponent<InGameUpperBarManager>();
		upperBar.lifeButtonsManager = lifeButtons;
		upperBar.lifeScreenConfirmation_GO = lifeConfirmation;
		upperBar.lifeScreenConfirmationButtonOk_GO = Child(lifeConfirmation, "3a - LifeConfirmation_OK");
		upperBar.lifeScreenConfirmationButtonDeny_GO = Child(lifeConfirmation, "3b - LifeConfirmation_Deny");

		GameObject iap = Make("1 - IAP_FreeButtons");
		IAP_EarnDiamondsWorkingManager free = iap.AddComponent<IAP_EarnDiamondsWorkingManager>();
		free.watchAdButton = Button("IAP_WatchAdButton", 40, 0, null, iap);
		// The textures are named so the IAP test can tell from the material which one the ad
		// button shows.
		free.adAvailableTexture = new Texture2D(1, 1) { name = "AdAvailable" };
		free.adNotAvailableTexture = new Texture2D(1, 1) { name = "AdNotAvailable" };

		RateAppScreenManager rate = Make("#RateAppScreenContainer").AddComponent<RateAppScreenManager>();
		Texts(rate, "mainRateAppText", "yesButtonText", "laterButtonText", "cheatDetectedTextMesh");
		rate.cheatDetectedScreen = Make("1 - CheatDetectedScreen");
		rate.connectToInternet_ErrorScreen = Make("1 - ConnectToInternetErrorScreen");
		rate.connectingToInternet_CheckingScreen = Make("1 - ConnectingToInternetScreen");
		rate.rateAppScreen = Make("1 - RateAppScreen");
		Button("2c - RateApp_YES_Button", 0.1f, 0.2f, null, rate.rateAppScreen);

		GameObject manager = Make("MainMenuManager");
		manager.AddComponent<AudioSource>();
		MainScreen menu = manager.AddComponent<MainScreen>();
		menu._itemShopScrollBar = GameObject.Find("Shop_ItemScrollBar").GetComponent<GUITouchScroll>();
		menu._weaponShopScrollBar = GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>();
		menu._boosterShopScrollBar = GameObject.Find("Shop_BoosterScrollBar").GetComponent<GUITouchScroll>();
		// Top bar: diamond button at (480, 0, 96, 64) and back button at (0, 576, 96, 64) of the 960x640 screen.
		menu.diamondsButtonRectangleX = 50;
		// The values work as percentages of the screen: X 50 of 960 is 480, width 10 of 960 is 96
		// and height 10 of 640 is 64.
		menu.diamondsButtonRectangleWidth = menu.backButtonRectangleWidth = 10;
		menu.diamondsButtonRectangleHeight = menu.backButtonRectangleHeight = 10;
		// Y 90 of 640 gives 576, so the back button spans 576 to 640 vertically.
		menu.backButtonRectangleY = 90;
	}

	static void Click(float x, float y)
	{
		// Two frames pass after the tap so its effect is visible before the caller checks any
		// state.
		HostInput.Tap(x, y);
		PlayerLoop.RunFrames(2);
	}

	[Fact]
	public void TheDebugShortcutsLoadTheirScenesAndSetTheResolution()
	{
		// The Level01 builder recreates these names, and the test checks that every one still
		// exists after MainScreen loads.
		string[] kept = { "Player_Controller", "PlayerCameraPivot", "GUI_Overlay", "Default Notification Center", "Save Game Manager" };
		Application.RegisterScene("Level01", () =>
		{
			foreach (string k in kept)
				Make(k);
			GameObject player = Make("Player", "Player");
			player.AddComponent<ChangeScene>();
			player.AddComponent<LiftButton>();
			Make("DebugButtons").AddComponent<BackToMainScreen>();
			Make("StartingParameters").AddComponent<SetStartingParameters>();
		});
		Application.LoadLevel("Level01");
		// After one frame the test expects SetStartingParameters to have set the screen to 960 by
		// 540.
		PlayerLoop.RunFrame();
		Assert.Equal(960, Screen.width);
		Assert.Equal(540, Screen.height);

		// This tap is expected to load MainScreen, drop DebugButtons and keep each kept root.
		Click(100, 300);
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.Null(GameObject.Find("DebugButtons"));
		Assert.All(kept, k => Assert.NotNull(GameObject.Find(k)));

		// The T key loads Level02, in which a Player-tagged object is then found.
		HostInput.Key(KeyCode.T);
		PlayerLoop.RunFrames(2);
		Assert.Equal("Level02", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));

		// The lift button at (10, 10) loads the level that the T key loads.
		GameObject.FindGameObjectWithTag("Player").GetComponent<ChangeScene>().LevelName = "Level03";
		// LevelName was just set to Level03, and tapping (35, 35) loads Level03, so the lift
		// button uses the ChangeScene value read at tap time.
		Click(35, 35);
		Assert.Equal("Level03", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void TheOptionWindowAppliesAndSavesTheOptionsOnReturn()
	{
		BuildKept();
		// Set before entering so the menu applies it on start; FxPro is then expected on and the
		// quality level at 2.
		info.optionPostProcessLevel = 1;
		EnterMenu(BuildMenu);
		Assert.True(GameObject.Find("Camera").GetComponent<FxPro>().enabled);
		Assert.Equal(2, QualitySettings.GetQualityLevel());

		// The first camera button moves cam to the settings anchor at x -10 and pauses the game.
		Tap("CameraButton_#1");
		Assert.Equal(GameObject.Find("CameraPosition_Settings").transform.position, cam.transform.position);
		Assert.True(GameObject.Find("GameController").GetComponent<ApplicationStateManager>().GetPauseState());

		Click(675, 135);  // quality +
		Click(480, 255);  // effects off
		Click(480, 315);  // audio off
		Click(480, 375);  // auto fire on
		Click(675, 435);  // swipe +
		// The profile changes as each option is clicked, before Back is pressed.
		Assert.Equal(3, info.optionQuality);
		Assert.Equal(0, info.optionPostProcessLevel);
		Assert.False(info.optionEnableAudio);
		Assert.True(info.optionEnableAutoFire);
		Assert.Equal(1.1f, info.optionSwipeSensibility, 3);

		// Back unpauses, returns cam to the main view and pushes every option to the engine and to
		// the components.
		Click(480, 520);  // back
		Assert.False(GameObject.Find("GameController").GetComponent<ApplicationStateManager>().GetPauseState());
		Assert.Equal(new Vector3(0, 0, -1), cam.transform.position);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Get<bool>(GameObject.Find("ButtonFire").GetComponent<FireButton>(), "autoFireEnabled"));
		Assert.True(GameObject.Find("GO_GunM9").GetComponent<GunM9>().autoFireEnabled);
		Assert.True(GameObject.Find("GO_Shotgun").GetComponent<Shotgun>().autoFireEnabled);
		Assert.Equal(1.1f, GameObject.Find("Player").GetComponent<SwipeRotation>().rotateSpeed, 3);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.False(GameObject.Find("Camera").GetComponent<FxPro>().enabled);

		// Two options are overwritten and then the first saved game is loaded; getting the Back
		// values again shows that Back also saved them.
		info.optionEnableAudio = true;
		info.optionQuality = 0;
		LevelSerializer.LoadNow(LevelSerializer.SavedGames[LevelSerializer.PlayerName][0].Data);
		Assert.False(info.optionEnableAudio);
		Assert.Equal(3, info.optionQuality);
		NoExceptions();
	}

	[Fact]
	public void TheIAPScreenOffersNoPaidOrAdDiamonds()
	{
		BuildKept();
		// Four diamonds, so any reward would show as a change.
		info.totalDiamonds = 4;
		EnterMenu(BuildMenu);
		// GameObject.Find skips inactive objects, so null here means the free buttons start
		// hidden.
		Assert.Null(GameObject.Find("1 - IAP_FreeButtons"));

		// (500, 30) lies in the diamond rectangle, x 480 to 576 and y 0 to 64.
		Click(500, 30);  // diamond counter of the top bar
		Assert.Equal(GameObject.Find("CameraPosition_IAP").transform.position, cam.transform.position);
		GameObject adButton = GameObject.Find("IAP_WatchAdButton");
		Assert.NotNull(adButton);
		Assert.Equal("AdNotAvailable", adButton.GetComponent<Renderer>().material.mainTexture.name);

		// Tapping the ad button and waiting a second leaves the total at 4, since the shown
		// texture says no ad is available.
		Tap("IAP_WatchAdButton");
		PlayerLoop.RunSeconds(1);
		Assert.Equal(4, info.totalDiamonds);

		// (40, 600) lies in the back rectangle, x 0 to 96 and y 576 to 640; the free buttons are
		// hidden again on the way back.
		Click(40, 600);  // back
		Assert.Equal(new Vector3(0, 0, -1), cam.transform.position);
		Assert.Null(GameObject.Find("1 - IAP_FreeButtons"));
		Assert.Equal(4, info.totalDiamonds);
		NoExceptions();
	}

	[Fact]
	public void AStoreReviewGivesItsDiamondsOnce()
	{
		BuildKept();
		info.totalDiamonds = 4;
		// The counter and the flag are set so the rate screen shows on entry, as the next
		// assertion expects.
		info.enteredInMainScreenCounter = 7;
		GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<InGameTutorialSave>().canRateAppWindowsBeShown = true;
		EnterMenu(BuildMenu);
		Assert.NotNull(GameObject.Find("1 - RateAppScreen"));

		Tap("2c - RateApp_YES_Button");
		// YES adds ten diamonds, 4 to 14, sets reviewOnStoreDone and hides the rate screen.
		Assert.Equal(14, info.totalDiamonds);
		Assert.True(info.reviewOnStoreDone);
		Assert.Null(GameObject.Find("1 - RateAppScreen"));

		// With reviewOnStoreDone set, reloading MainScreen shows no rate screen and the total
		// stays 14.
		Application.LoadLevel("MainScreen");
		PlayerLoop.RunFrames(2);
		Assert.Null(GameObject.Find("1 - RateAppScreen"));
		Assert.Equal(14, info.totalDiamonds);
		NoExceptions();
	}

	[Fact]
	public void TheLegacyWorldSelectorTurnsTheWorldOnASwipeFromItsDetector()
	{
		Application.RegisterScene("WorldSelection", () =>
		{
			cam = Make("MainMenuCamera", "MainMenuCamera").AddComponent<Camera>();
			cam.transform.position = new Vector3(0, 0, -1);
			Button("SwipeDetector_Left", -0.2f, 0);
			Make("MissionMenu").AddComponent<CreateFloatingMissions>();
			Make("PlayerInformation", "PlayerInformation").AddComponent<LevelsSaveState>();
			GameObject pivot = Make("WorldsPivot");
			// The pivot at z 5 and the world at z 10 put the world 5 units from its pivot.
			pivot.transform.position = new Vector3(0, 0, 5);
			GameObject world = Make("World_Prison");
			world.transform.position = new Vector3(0, 0, 10);
			WorldSelection selection = world.AddComponent<WorldSelection>();
			selection.rotateAroundObject = pivot.transform;
			selection.distanceScaleLimit = Make("ScaleLimit").transform;
			// The test expects scrollSpeed to start at the default of 2 with no autoselect.
			selection.defaultScrollSpeed = 2;
			selection.autoselectScrollSpeed = 6;
		});
		Application.LoadLevel("WorldSelection");
		PlayerLoop.RunFrames(2);
		Transform turned = GameObject.Find("World_Prison").transform;
		WorldSelection selector = turned.GetComponent<WorldSelection>();
		Assert.False(selector.autoSelectMission);
		Assert.Equal(2, selector.scrollSpeed);
		// 0.9 is 1 - 10 / 100 for the start at z 10, the same scale rule the final check applies
		// after the swipe.
		Assert.Equal(0.9f, turned.localScale.x, 3);

		// A swipe that starts away from the detector must leave the world where it was.
		HostInput.Swipe(700, 320, 900, 320);  // starts away from the detector
		PlayerLoop.RunFrames(8);
		Assert.Equal(new Vector3(0, 0, 10), turned.position);

		// The swipe starts at the detector's screen point; y is flipped because WorldToScreenPoint
		// counts from the bottom while HostInput takes y from the top.
		Vector3 p = cam.WorldToScreenPoint(GameObject.Find("SwipeDetector_Left").transform.position);
		HostInput.Swipe(p.x, Screen.height - p.y, p.x + 200, Screen.height - p.y);
		PlayerLoop.RunFrames(8);
		// The world moves to negative x but stays 5 from the pivot, so it turns around it, and its
		// scale still follows 1 - z / 100.
		Assert.True(turned.position.x < -0.1f);
		Assert.Equal(5f, Vector3.Distance(turned.position, new Vector3(0, 0, 5)), 3);
		Assert.Equal(1 - turned.position.z / 100, turned.localScale.x, 3);
		NoExceptions();
	}
}
