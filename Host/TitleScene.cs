using UnityEngine;

// Builds the objects that the title scene's scripts look up, as the scene would hold them.
// The five persistent roots carry what later scenes use (player rig, menus, save components);
// the rest belongs to the title scene only.
public static class TitleScene
{
	public static void Build()
	{
		// Persistent roots (kept by TitleScreen.Awake)
		GameObject playerController = Obj("Player_Controller");
		GameObject cameraPivot = Obj("PlayerCameraPivot");
		GameObject overlay = Obj("GUI_Overlay");
		Obj("Default Notification Center").AddComponent<NotificationCenter>();
		GameObject saveManager = Obj("Save Game Manager");
		saveManager.AddComponent<SaveLoadManager>().noSaveGame = true;

		// Save data: the PlayerInformation tree and the saved weapon inventory
		GameObject info = Obj("PlayerInformation", "PlayerInformation", saveManager);
		info.AddComponent<PlayerInformation>();
		info.AddComponent<InGameTutorialSave>();
		info.AddComponent<WeaponInventoryContentSaveState>();
		ItemInventoryContentSaveState items = info.AddComponent<ItemInventoryContentSaveState>();
		items.ItemNumbers = new int[12];
		items.equippedItemsSaveList = new EquippedItemsClass[0];
		EquipmentInventoryContentSaveState equip = Obj("EquipInventoryContentForSave", "EquipInventoryContentForSave", saveManager).AddComponent<EquipmentInventoryContentSaveState>();
		equip.InventoryContentID = new int[0];
		equip.InventoryContentID2 = new int[0];
		equip.InventoryContentZero = new int[0];

		// Player rig, its camera and weapons
		Camera mainCamera = Obj("Camera", "MainCamera", cameraPivot).AddComponent<Camera>();
		GameObject player = Obj("Player", "Player", playerController);
		player.AddComponent<Animator>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<AudioListener>();
		player.AddComponent<TakeControlOfGuardManager>();
		SwipeRotation swipe = player.AddComponent<SwipeRotation>();
		swipe.cameraOffsetTransform = Obj("PlayerCameraOffset", null, cameraPivot).transform;
		swipe.cameraTransform = mainCamera.transform;
		swipe.radarTargetTransform = Obj("RadarTarget", null, playerController).transform;

		// Menus on the overlay: equipment page, item inventory, fire button, weapon selector
		GameObject page = Obj("MenuEquipmentPage", "MenuEquipmentPage", overlay);
		page.AddComponent<Inventory>();
		InventoryDisplay inventoryDisplay = page.AddComponent<InventoryDisplay>();
		page.AddComponent<Character>();
		page.AddComponent<CharacterEquipmentCheck>();
		GameObject menuInventory = Obj("MenuInventory", "MenuInventory", overlay);
		UO_Inventory itemInventory = menuInventory.AddComponent<UO_Inventory>();
		itemInventory.UO_items = new UO_ItemClass[12];
		for (int id = 0; id < itemInventory.UO_items.Length; id++)
			itemInventory.UO_items[id] = new UO_ItemClass { ID = id, maxNumber = 99 };
		GameObject weaponButtons = Obj("SelectWeaponButtonManager", null, overlay);
		weaponButtons.AddComponent<ButtonSelectionManager>();
		HudButton("ButtonFire", overlay, new Rect(150, 40, 100, 100)).AddComponent<FireButton>();
		LocomotionModeButton locomotion = HudButton("ButtonLocomotionMode", overlay, new Rect(260, 40, 80, 80)).AddComponent<LocomotionModeButton>();
		locomotion.strengthController = player.AddComponent<StrengthController>();
		locomotion.zoomCamera = mainCamera.gameObject.AddComponent<ZoomCamera>();
		locomotion.weaponButtonManager = weaponButtons;
		HudButton("ButtonShootModeEnable", overlay, new Rect(150, 150, 80, 80)).AddComponent<ShootModeButton>().weaponButtonManager = weaponButtons;

		GameObject weapons = Obj("GO_Weapons", null, player);
		weapons.AddComponent<WeaponGameObjectReference>();
		GunM9 gun = Obj("GO_GunM9", null, weapons).AddComponent<GunM9>();
		gun.inventoryDisplay = inventoryDisplay;
		Shotgun shotgun = Obj("GO_Shotgun", null, weapons).AddComponent<Shotgun>();
		shotgun.inventoryDisplay = inventoryDisplay;
		equip.GunSpecReference = gun;
		equip.ShotgunSpecReference = shotgun;

		// Title scene objects
		GameObject usefull = Obj("UsefullScripts", "UsefullScripts");
		usefull.AddComponent<GlobalAspectRatioGuiManager_C>();
		SaveGameController saveGameController = usefull.AddComponent<SaveGameController>();
		CloudSavedGamesManager cloud = usefull.AddComponent<CloudSavedGamesManager>();
		cloud.playerinformationGO = info;
		cloud.saveGameController = saveGameController;
		cloud.gameIcon = new Texture2D(64, 64);
		// The splash scene's sign-in result, kept from that scene; made here (not signed in) when no splash scene ran
		if (GameObject.Find("SplashScreenRetrievedInformation") == null)
			Obj("SplashScreenRetrievedInformation").AddComponent<CloudServicesLogInFromMainScreen>();

		Obj("GameController", "GameController").AddComponent<ApplicationStateManager>();

		GameObject startButton = Obj("StartButton");
		TitleScreen title = startButton.AddComponent<TitleScreen>();
		title.guiSkin = new GUISkin();
		title.googlePlayServicesWaitScreen = Obj("GooglePlayServicesWaitScreen");
		title.googlePlayServicesTextMesh = title.googlePlayServicesWaitScreen.AddComponent<TextMesh>();
		title.titleScreenAnimations = Obj("TitleScreenAnimations").AddComponent<TitleScreenAnimations>();
		title.fPS_CounterForQuality = Obj("FPS_CounterForQuality").AddComponent<FPS_CounterForQuality>();
		cloud.titleScreen = title;

		Obj("LoadingCube").AddComponent<MeshRenderer>().enabled = false;
		GameObject loadingCamera = Obj("MainCamera_Loading");
		loadingCamera.AddComponent<Camera>();
		CameraFadeCoverPlaneManager cover = loadingCamera.AddComponent<CameraFadeCoverPlaneManager>();
		cover.meshRenderer = Obj("CameraCoverPlane", null, loadingCamera).AddComponent<MeshRenderer>();
		Obj("CameraPositionLoading").transform.position = new Vector3(0, 100, -10);

		// The weapon pick-ups the saved inventory is rebuilt from, by weapon id
		string[] weaponNames = { "Knife", "Gun9mm", "ShotGun", "Brick", "Plank", "Pipe", "FireAxe", "DonaldDistraction", "GunAmmo", "ShotgunAmmo" };
		for (int id = 0; id < weaponNames.Length; id++)
		{
			Item item = Obj("PFB_Weapon_" + weaponNames[id]).AddComponent<Item>();
			item.ID_Weapon = id;
			item.stackable = id == 0 || id >= 7;
		}
	}

	// A touch button of the in-game overlay: a GUITexture placed by its pixel inset (x from the right edge).
	public static GameObject HudButton(string name, GameObject parent, Rect inset)
	{
		GameObject go = Obj(name, null, parent);
		go.transform.localScale = Vector3.zero;
		go.AddComponent<GUITexture>().pixelInset = inset;
		return go;
	}

	public static GameObject Obj(string name, string tag = null, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}
}
