/*
 * Builds the main screen's shop bars, crafting desk, equipment view and player-level objects in
 * code, then drives them with taps at fixed pixel positions and with scripted time to check
 * buying, building, finishing with diamonds, upgrades and equipping. LoadMainScreen registers
 * Build as the MainScreen scene, loads it, runs two frames and returns the World, whose fields the
 * tests read and change. Time moves forward with PlayerLoop.RunSeconds, and InternetTimeArrives
 * hands the desk an internet time as the time service would. Every test ends with NoExceptions.
 */
using System;
using UnityEngine;
using Xunit;

// Shops, crafting desk, equipment view, player-level upgrade and the in-level item selector.
public class ShopAndEquipmentTests : EngineTest
{
	// The main-screen objects the shop bars, the crafting desk and the equipment view look up.
	sealed class World
	{
		public GameObject info, player, page, menuInventory, gun;
		public PlayerInformation playerInformation;
		public PlayerLevelManager levels;
		public GetWWWTimeCS time;
		public CreateItemManager desk;
		public GUITouchScroll itemBar, weaponBar;
		public EquipmentInventoryContentSaveState equipmentSave;
		public ItemInventoryContentSaveState itemSave;
		public UO_Inventory items;
	}

	/// <summary>
	/// The arguments give the money cost, the build time in seconds (also kept as text ending in
	/// "s") and the diamond cost: Entry("Medikit", 100, 600, 20) costs 100 money and builds in 600
	/// s, or costs 20 diamonds.
	/// </summary>
	static PurchasableItem_Class Entry(string name, int cost, float seconds, int diamonds)
	{
		return new PurchasableItem_Class { name = name, cost = cost, diamondsCost = diamonds, buildWaitTimeSecondsFloat = seconds, buildWaitTimeString = seconds + "s", icon = new Texture2D() };
	}

	/// <summary>
	/// Fills every element with a new instance, so no element is null; an n of 0 gives an empty
	/// array.
	/// </summary>
	static T[] Many<T>(int n) where T : new()
	{
		T[] list = new T[n];
		for (int i = 0; i < n; i++) list[i] = new T();
		return list;
	}

	/// <summary>
	/// The entries keep their order, and the entry index passed to Order is an index into this
	/// list.
	/// </summary>
	static GUITouchScroll Bar(string name, GUITouchScroll.StoreKind kind, ResourcesForGuiTouchScroll resources, params PurchasableItem_Class[] entries)
	{
		GameObject go = Make(name);
		go.AddComponent<AudioSource>();
		GUITouchScroll bar = go.AddComponent<GUITouchScroll>();
		bar.storeKind = kind;
		bar.guiSkin = new GUISkin();
		bar.resourcesForGuiTouchScroll = resources;
		bar.STORE_itemList = entries;
		return bar;
	}

	/// <summary>
	/// gunBought sets PurchasedWeapon[1], the slot for the gun with weapon ID 1; timeUrl goes to
	/// the time service and is null in the offline tests.
	/// </summary>
	static World Build(bool gunBought, string timeUrl)
	{
		World w = new World();
		GameObject useful = Make("UsefullScripts", "UsefullScripts");
		w.time = useful.AddComponent<GetWWWTimeCS>();
		w.time.internetTimeUrl = timeUrl;
		useful.AddComponent<SaveGameController>();
		useful.AddComponent<GlobalAspectRatioGuiManager_C>();
		useful.AddComponent<GlobalAspectRatioGuiManager_J>();

		w.info = Make("PlayerInformation", "PlayerInformation");
		w.playerInformation = w.info.AddComponent<PlayerInformation>();
		w.levels = w.info.AddComponent<PlayerLevelManager>();
		w.levels.upgradePlayerValues = Many<UpgradePlayerClass>(4);
		GameObject livesBar = Make("LivesBar");
		livesBar.AddComponent<EnergyBar>();
		livesBar.AddComponent<EnergyBarToolkit.EnergyBarRepeatRenderer>();
		w.info.AddComponent<PlayerLivesManager>();
		w.info.AddComponent<PurchasedWeaponSave>().PurchasedWeapon[1] = gunBought ? 1 : 0;
		w.info.AddComponent<PartsNeddedSaveState>();
		BoosterSaveState boosters = w.info.AddComponent<BoosterSaveState>();
		w.info.AddComponent<MeleeWeaponResistanceSave>();
		w.info.AddComponent<InGameTutorialSave>().shopTutorialIsEnded = true;
		w.info.AddComponent<ChipLevelSaveState>().chipInformation = Many<ChipInformation>(3);
		w.itemSave = w.info.AddComponent<ItemInventoryContentSaveState>();
		// Nine item counts, one for each of the nine UO_items below; the desk test expects
		// ItemNumbers[0] to become 1 after the pick.
		w.itemSave.ItemNumbers = new int[9];
		w.itemSave.equippedItemsSaveList = Many<EquippedItemsClass>(3);

		w.player = Make("Player", "Player");
		w.player.AddComponent<EquippedWeaponAndItems>();
		Make("SelectItemButtonManager");
		Make("MainMenuManager");
		Make("MainCamera", "MainCamera").AddComponent<Camera>();
		Make("GameController", "GameController").AddComponent<ShopTutorialManager>();

		w.page = Make("EquipmentPage", "MenuEquipmentPage");
		w.page.AddComponent<Inventory>();
		w.page.AddComponent<InventoryDisplay>();
		w.page.AddComponent<Character>();
		w.page.AddComponent<CharacterEquipmentCheck>();

		GameObject save = Make("EquipmentSaveState", "EquipInventoryContentForSave");
		w.equipmentSave = save.AddComponent<EquipmentInventoryContentSaveState>();
		// Both ID lists start empty rather than null.
		w.equipmentSave.InventoryContentID = new int[0];
		w.equipmentSave.InventoryContentZero = new int[0];
		foreach (string n in new[] { "Knife", "Brick", "DonaldDistraction", "FireAxe", "GunAmmo", "Pipe", "Plank", "ShotGun", "ShotgunAmmo" })
			Make("PFB_Weapon_" + n);
		w.gun = Make("PFB_Weapon_Gun9mm");
		Item gunItem = w.gun.AddComponent<Item>();
		// ID 1 matches the PurchasedWeapon index set above and the equipped fire weapon ID the
		// equipping test expects.
		gunItem.ID_Weapon = 1;
		gunItem.canGet = true;
		gunItem.itemIcon = new Texture2D();
		Make("GO_Shotgun");
		GameObject gunM9 = Make("GO_GunM9");
		GunM9 gunSpec = gunM9.AddComponent<GunM9>();
		// One value per weapon level: after one upgrade, level 1 gives range 20, fire rate 0.4,
		// damage 2 and retard 1, which is the {20, 0.4, 2, 1} the upgrade test reads from
		// GO_Weapons.
		gunSpec.rangesForLevel = new float[] { 10, 20, 30 };
		gunSpec.damagesForLevel = new float[] { 1, 2, 3 };
		gunSpec.fireRateForLevel = new float[] { 0.5f, 0.4f, 0.3f };
		gunSpec.fireRetardForLevel = new float[] { 1, 1, 1 };
		gunSpec.inventoryDisplay = w.page.GetComponent<InventoryDisplay>();
		// The save state holds the gun spec, which is where the upgrade test's saved gunRange and
		// gunDamage come from.
		w.equipmentSave.GunSpecReference = gunSpec;
		Make("SelectWeaponButtonManager").AddComponent<ButtonSelectionManager>();
		Make("GO_Weapons").AddComponent<WeaponGameObjectReference>();


		w.menuInventory = Make("MenuInventory", "MenuInventory");
		w.items = w.menuInventory.AddComponent<UO_Inventory>();
		w.items.UO_items = new UO_ItemClass[9];
		// The ID equals the index, so item ID 0 is UO_items[0].
		for (int i = 0; i < 9; i++) w.items.UO_items[i] = new UO_ItemClass { ID = i, name = "Item" + i };
		w.itemSave.itemInventory = w.items;
		w.menuInventory.AddComponent<AudioSource>();
		UO_InventoryDisplay itemsView = w.menuInventory.AddComponent<UO_InventoryDisplay>();
		itemsView.invSkin = new GUISkin();
		itemsView.invSkinSource = new GUISkin();
		itemsView.UOButtonSkin = new GUISkin();
		itemsView.UOButtonSkinSource = new GUISkin();
		itemsView.itemEquipSlotList = new ItemEquipmentSlotClass[3];
		// ID -1 marks each of the three equip slots as empty.
		for (int i = 0; i < 3; i++) itemsView.itemEquipSlotList[i] = new ItemEquipmentSlotClass { ID = -1 };
		itemsView.UO_Inventory = w.items;
		itemsView.itemInventoryContentSaveState = w.itemSave;
		itemsView.loadedLevelNameExposer_ABS = w.menuInventory.AddComponent<LoadedLevelNameExposer>();
		w.menuInventory.AddComponent<BoosterListManager>();

		ResourcesForGuiTouchScroll resources = useful.AddComponent<ResourcesForGuiTouchScroll>();
		// Item bar: a Medikit for 100 money, 600 s or 20 diamonds, and an Energy drink for 100
		// money, 30 s or 20 diamonds.
		w.itemBar = Bar("Shop_ItemScrollBar", GUITouchScroll.StoreKind.Item, resources, Entry("Medikit", 100, 600, 20), Entry("Energy drink", 100, 30, 20));
		// Weapon bar: the Knife, and the Gun 9mm at index 1, the entry the upgrade test orders.
		w.weaponBar = Bar("Shop_WeaponScrollBar", GUITouchScroll.StoreKind.Weapon, resources, Entry("Knife", 50, 30, 10), Entry("Gun 9mm", 300, 30, 40));
		PurchasableItem_Class gunEntry = w.weaponBar.STORE_itemList[1];
		// Cost and wait time per level: level 0 costs 300 and takes 30 s, and after one upgrade
		// the entry must show level 1's 500 and 60 s.
		gunEntry.levelDrivenCost = new[] { 300, 500, 800 };
		gunEntry.levelDrivenWaitTimeSecondFloat = new float[] { 30, 60, 90 };
		gunEntry.levelDrivenWaitTimeSecondString = new[] { "30s", "60s", "90s" };
		gunEntry.levelDrivenMeleeResistance = new int[3];

		GameObject deskObject = Make("CreateItemManager", "CreateItemManager");
		w.desk = deskObject.AddComponent<CreateItemManager>();
		w.desk.boosterSaveState = boosters;
		w.desk.createSlot_Item = Many<CreateSlotClass>(4);
		w.desk.createSlot_Weapon = Many<CreateSlotClass>(4);
		// Slot i gets SlotLevel i, on both the item and the weapon side.
		for (int i = 0; i < 4; i++) w.desk.createSlot_Item[i].SlotLevel = w.desk.createSlot_Weapon[i].SlotLevel = i;
		w.desk.upgradeItemToolsProperty = Many<UpgradeToolsPropertyClass>(4);
		w.desk.upgradeWeaponToolsProperty = Many<UpgradeToolsPropertyClass>(4);
		// -1 means nothing is finished in that position; picking from the desk sets it back to -1.
		w.desk.FinishedObjectID = new[] { -1, -1, -1, -1 };

		// The finished medikit the desk spawns: a prefab the player taps to pick.
		GameObject medikit = Resources.Load("Prefabs/Medikit") as GameObject;
		// The tag is set on the prefab so that the copies the desk spawns carry it.
		medikit.tag = "CreatedItem";
		medikit.AddComponent<UO_Item>().item = new UO_ItemClass { ID = 0 };
		foreach (string n in new[] { "ItemPosition_01", "ItemPosition_02", "WeaponPosition_01", "WeaponPosition_02" })
		{
			InstantiateItem spot = Make(n).AddComponent<InstantiateItem>();
			// Every spot spawns the same medikit whatever item or weapon was built.
			spot.itemObjects = new[] { medikit, medikit };
			spot.weaponObjects = new[] { medikit, medikit };
		}
		// The equipment view (tag "EquipmentMenu"); its rectangles are percentages of 960x640.
		GameObject menu = Make("EquipmentMenu", "EquipmentMenu");
		menu.AddComponent<AudioSource>();
		menu.AddComponent<MeshRenderer>();
		EquipmentManager equipment = menu.AddComponent<EquipmentManager>();
		equipment.guiSkin = new GUISkin { customStyles = new[] { new GUIStyle { name = "UpgradePlayerButton" } } };
		equipment.resourcesForGuiTouchScroll = resources;
		equipment.PFB_Gun9mm = w.gun;
		equipment.equipCoverPlane = menu.GetComponent<MeshRenderer>();
		equipment.energyBar = menu.AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		equipment.strengthBar = menu.AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		equipment.mentalHealthBar = menu.AddComponent<EnergyBarToolkit.EnergyBarRepeatRenderer>();
		equipment.energyBarValue = equipment.strengthBarValue = equipment.mentalHealthBarValue = menu.AddComponent<EnergyBar>();
		equipment.PlayerEquipWeaponsButtonRectangleY = equipment.UpgradeButtonRectangleY = 10;
		// The weapons tab is at X 80 and Y 10 percent, which is (768, 64) on 960 x 640; the taps
		// at (816, 96) hit its centre, 768 + 48 and 64 + 32.
		equipment.PlayerEquipWeaponsButtonRectangleX = 80;
		equipment.UpgradeButtonRectangleX = equipment.CompleteWithDiamondsButtonRectangleX = equipment.windowLeftButtonRectangleX = 10;
		equipment.windowRightButtonRectangleX = 50;
		equipment.CompleteWithDiamondsButtonRectangleY = equipment.windowLeftButtonRectangleY = equipment.windowRightButtonRectangleY = 50;
		equipment.PlayerEquipWeaponsButtonRectangleWidth = equipment.UpgradeButtonRectangleWidth = equipment.CompleteWithDiamondsButtonRectangleWidth = equipment.windowLeftButtonRectangleWidth = equipment.windowRightButtonRectangleWidth = 10;
		equipment.PlayerEquipWeaponsButtonRectangleHeight = equipment.UpgradeButtonRectangleHeight = equipment.CompleteWithDiamondsButtonRectangleHeight = equipment.windowLeftButtonRectangleHeight = equipment.windowRightButtonRectangleHeight = 10;
		return w;
	}

	/// <summary>
	/// w is set by the scene callback during the load and stays null if the scene is never built.
	/// </summary>
	static World LoadMainScreen(bool gunBought = false, string timeUrl = null)
	{
		World w = null;
		Application.RegisterScene("MainScreen", () => w = Build(gunBought, timeUrl));
		Application.LoadLevel("MainScreen");
		PlayerLoop.RunFrames(2);
		return w;
	}

	// What the time service reports to the desk when the time server answers.
	static void InternetTimeArrives(World w, float secondsFromNow)
	{
		w.time.internetTimeRetrieved = true;
		// secondsFromNow moves the reported clock ahead; for example, 400 after 400 s of frame
		// time makes it agree with the offline countdown.
		w.desk.SendMessage("SetActualInternetTime", DateTime.UtcNow.AddSeconds(secondsFromNow));
	}

	static void Tap(float x, float y)
	{
		HostInput.Tap(x, y);
		// Two frames after every tap give the GUI time to handle it.
		PlayerLoop.RunFrames(2);
	}

	// Entries of a bar's list are 86 px high from y 90; the order buttons sit at (360, 300) and (660, 300).
	static void Order(GUITouchScroll bar, int entry, bool withDiamonds)
	{
		// The bar only takes taps while it is enabled, and it is disabled again afterwards so
		// later taps don't reach it.
		bar.SendMessage("EnableScrollableBar", true);
		// y 130 falls 40 px into entry 0; entry 1 is at 216.
		Tap(180, 130 + 86 * entry);
		// x 500 picks the money button and x 800 the diamonds button, each 140 px right of its
		// button's corner and 35 px below it.
		Tap(withDiamonds ? 800 : 500, 335);
		bar.SendMessage("EnableScrollableBar", false);
	}

	[Fact]
	public void AnOrderedItemIsBuiltOnTheOfflineTimerThenLandsOnTheDeskAndIsPicked()
	{
		World w = LoadMainScreen();
		w.playerInformation.totalMoney = 250;

		Order(w.itemBar, 0, false);
		CreateSlotClass slot = w.desk.createSlot_Item[0];
		Assert.True(slot.isBusy);
		Assert.Equal(0, slot.ItemID);
		// 250 minus the medikit's 100 leaves 150.
		Assert.Equal(150, w.playerInformation.totalMoney);

		// Offline the countdown runs on frame time; the internet time must then confirm the build time.
		PlayerLoop.RunSeconds(400);
		Assert.True(slot.isReady);
		// The internet time says only 400 s of the 600 s build have passed, so the slot is busy
		// again rather than finished.
		InternetTimeArrives(w, 400);
		PlayerLoop.RunFrame();
		Assert.True(slot.isBusy);
		Assert.Equal(0, w.desk.itemSlot1Busy);

		PlayerLoop.RunSeconds(200);
		// Now the full 600 s have passed, so the slot finishes: item ID 0 is recorded in
		// FinishedObjectID[0] and a copy is placed under ItemPosition_01.
		InternetTimeArrives(w, 600);
		PlayerLoop.RunFrame();
		Assert.False(slot.isBusy);
		Assert.Equal(0, w.desk.FinishedObjectID[0]);
		Transform spot = GameObject.Find("ItemPosition_01").transform;
		Assert.Equal(1, spot.childCount);

		// MainScreen's tap on a "CreatedItem" object.
		PlayerLoop.RunFrame();
		GameObject created = spot.GetChild(0).gameObject;
		Assert.Equal("CreatedItem", created.tag);
		created.SendMessage("PickCreatedObject");
		// The desk is told about the pick separately, and the 1.2 s that follow let the counts and
		// the slot settle before they are checked.
		w.desk.PickedObjetFromDesktop();
		PlayerLoop.RunSeconds(1.2f);

		Assert.Equal(1, w.items.UO_items[0].numberOfItem);
		Assert.Equal(1, w.itemSave.ItemNumbers[0]);
		Assert.Equal(0, w.desk.itemSlot1Busy);
		Assert.Equal(-1, w.desk.FinishedObjectID[0]);
		NoExceptions();
	}

	[Fact]
	public void WithTheTimePageRunningAnOrderedItemIsBuiltAndLandsOnTheDesk()
	{
		using Servers.TimePageServer page = new Servers.TimePageServer();
		World w = LoadMainScreen(timeUrl: page.Url);
		// Exactly the energy drink's price of 100.
		w.playerInformation.totalMoney = 100;

		Order(w.itemBar, 1, false);
		Assert.True(w.desk.createSlot_Item[0].isBusy);
		// 35 s covers the energy drink's 30 s build.
		PlayerLoop.RunSeconds(35);
		Assert.False(w.desk.createSlot_Item[0].isBusy);
		Assert.Equal(1, GameObject.Find("ItemPosition_01").transform.childCount);
		Assert.True(w.time.CheckIfInternetConnectionIsAvailable());
		NoExceptions();
	}

	[Fact]
	public void ASavedSlotStartedOfflineMovesToInternetTimeAtTheFirstAnswer()
	{
		using Servers.TimePageServer page = new Servers.TimePageServer();
		World w = null;
		CreateSlotClass slot = null;
		Application.RegisterScene("MainScreen", () =>
		{
			w = Build(false, page.Url);
			slot = w.desk.createSlot_Item[0];
			// The slot is set up as a saved build: busy with its time set, 600 s long, 150 s
			// already counted offline, and started a day ago.
			slot.isBusy = slot.isTimeSetted = true;
			slot.ItemID = 0;
			slot.BuildWaitingTime = 600;
			slot.offlineTimer = 150;
			slot.StartTime = DateTime.UtcNow.AddDays(-1);
			slot.FinishTime = slot.StartTime.AddSeconds(600);
		});
		Application.LoadLevel("MainScreen");
		PlayerLoop.RunSeconds(1);

		Assert.True(slot.isInternetTime);
		// At the first answer the finish time becomes about 600 - 150 = 450 s from now; the range
		// allows for the second of play and for rounding.
		Assert.InRange((slot.FinishTime - DateTime.UtcNow).TotalSeconds, 447, 451);
		Assert.True(slot.isBusy);
		NoExceptions();
	}

	[Fact]
	public void OrdersAreRefusedWithoutMoneyAndFinishWithDiamondsWhileTimeIsLeft()
	{
		World w = LoadMainScreen();
		w.playerInformation.totalMoney = 50;
		w.playerInformation.totalDiamonds = 60;

		// 50 money is less than the medikit's 100, so the order is refused and nothing is charged.
		Order(w.itemBar, 0, false);
		Assert.False(w.desk.createSlot_Item[0].isBusy);
		Assert.Equal(50, w.playerInformation.totalMoney);

		// Bought with diamonds: 60 - 20 leaves 40.
		Order(w.itemBar, 0, true);
		Assert.True(w.desk.createSlot_Item[0].isBusy);
		Assert.Equal(40, w.playerInformation.totalDiamonds);
		// The diamond-bought build is done within 11 s, not its 600 s.
		PlayerLoop.RunSeconds(11);
		Assert.False(w.desk.createSlot_Item[0].isBusy);
		Assert.Equal(1, GameObject.Find("ItemPosition_01").transform.childCount);

		// A running build is finished with diamonds from its slot on the item bar.
		w.playerInformation.totalMoney = 100;
		Order(w.itemBar, 1, false);
		CreateSlotClass slot = w.desk.createSlot_Item[0];
		Assert.True(slot.isBusy);
		PlayerLoop.RunSeconds(5);
		w.itemBar.SendMessage("EnableScrollableBar", true);
		// After 5 s of the 30 s build, 25 s are left: 1 + 20 * 25 / 30 is about 17.67, which
		// truncates to 17, and 40 - 17 leaves 23.
		Tap(430, 487);
		w.itemBar.SendMessage("EnableScrollableBar", false);
		Assert.Equal(23, w.playerInformation.totalDiamonds);  // 1 + 20 diamonds * 25 s left / 30 s
		PlayerLoop.RunSeconds(11);
		Assert.False(slot.isBusy);
		// The second finished item lands under ItemPosition_02, because the first position still
		// holds the earlier one.
		Assert.Equal(1, GameObject.Find("ItemPosition_02").transform.childCount);

		// A build that is due (the desk is full) costs nothing more: no diamonds are taken or given.
		w.playerInformation.totalMoney = 100;
		Order(w.itemBar, 1, false);
		// 40 s is past the 30 s build, so the slot is already due when its button is tapped.
		PlayerLoop.RunSeconds(40);
		w.itemBar.SendMessage("EnableScrollableBar", true);
		Tap(430, 487);
		Assert.Equal(23, w.playerInformation.totalDiamonds);
		Assert.False(slot.boughtWithDiamonds);
		NoExceptions();
	}

	[Fact]
	public void AToolsUpgradeIsFinishedWithDiamondsFromTheBar()
	{
		World w = LoadMainScreen();
		w.playerInformation.totalMoney = 100;
		w.playerInformation.totalDiamonds = 30;
		// The upgrade taken costs 100, all the money there is.
		w.itemBar.upgradeToolsCost = new[] { 0, 100, 200 };
		w.desk.upgradeItemToolsProperty[1] = new UpgradeToolsPropertyClass { upgradeWaitTimeSeconds = 600, upgradeDiamondsCost = 20 };
		w.itemBar.SendMessage("EnableScrollableBar", true);

		Tap(180, 580);   // upgrade tools
		Assert.Equal(0, w.playerInformation.totalMoney);
		PlayerLoop.RunSeconds(60);
		// 30 - 18 leaves 12.
		Tap(650, 600);   // finish: (int)(1 + 20 diamonds * ~540 s left / 600 s) = 18
		Assert.Equal(12, w.playerInformation.totalDiamonds);
		PlayerLoop.RunSeconds(11);
		// Finishing with diamonds still completes within 11 s, taking the item tools to level 2
		// and clearing the upgrading flag.
		Assert.Equal(2, w.desk.STORE_Level_Item);
		Assert.False(w.desk.STORE_ItemTools_IsUpgrading);
		NoExceptions();
	}

	[Fact]
	public void ARunningBoosterIsListedInThePlayerInformationTab()
	{
		World w = LoadMainScreen();
		w.info.GetComponent<BoosterSaveState>().PurchasedBoosterList = new[] { new BoosterSaveState.PurchasedBooster { id = 0, name = "Health x2", isUsedNow = true,
			WaitingTime = 600, StartTime = DateTime.UtcNow, FinishTime = DateTime.UtcNow.AddSeconds(600) } };
		EquipmentManager equipment = GameObject.FindGameObjectWithTag("EquipmentMenu").GetComponent<EquipmentManager>();
		equipment.EnableEquipMenuBar(true);
		equipment.EnableBaseWindow(true);
		PlayerLoop.RunSeconds(60);
		// After 60 s of the 600 s booster about 540 s are left, drawn as 00:09:0x next to its
		// name.
		Assert.Contains(GUI.Drawn, l => l.Contains("Health x2  00:09:0"));

		Tap(816, 96);   // weapons tab
		// The booster list is drawn only on the player information tab.
		Assert.DoesNotContain(GUI.Drawn, l => l.Contains("Health x2"));
		NoExceptions();
	}

	[Fact]
	public void AWeaponUpgradeRaisesItsLevelAndTheSavedGunValues()
	{
		World w = LoadMainScreen(true);
		// The gun's level-0 upgrade costs 300, so 1000 leaves 700.
		w.playerInformation.totalMoney = 1000;

		Order(w.weaponBar, 1, false);
		CreateSlotClass slot = w.desk.createSlot_Weapon[0];
		Assert.True(slot.isBusy);
		// The gun is already bought, so the slot's action is the upgrade, selector 1, rather than
		// a build.
		Assert.Equal(1, slot.actionSelector);
		Assert.Equal(700, w.playerInformation.totalMoney);

		PlayerLoop.RunSeconds(31);
		// The internet time agrees that 31 s have passed, past the 30 s wait.
		InternetTimeArrives(w, 31);
		PlayerLoop.RunFrame();

		PurchasableItem_Class gun = w.weaponBar.STORE_itemList[1];
		Assert.Equal(1, gun.level);
		// The entry now shows level 1's values from the level-driven arrays.
		Assert.Equal(500, gun.cost);
		Assert.Equal(60, gun.buildWaitTimeSecondsFloat);
		Assert.Equal(1, w.desk.weaponLevels[1]);
		Assert.Equal(20, w.equipmentSave.gunRange);
		Assert.Equal(2, w.equipmentSave.gunDamage);
		Assert.Equal(new float[] { 20, 0.4f, 2, 1 }, Get<float[]>(GameObject.Find("GO_Weapons").GetComponent<WeaponGameObjectReference>(), "actualWeaponValues"));
		// An upgrade puts nothing on the desk.
		Assert.Equal(0, GameObject.Find("WeaponPosition_01").transform.childCount);
		NoExceptions();
	}

	// Rectangles set above, in pixels: Upgrade (96,64), diamonds / window left (96,320), window right (480,320),
	// weapons tab (768,64), all 96 x 64.
	[Fact]
	public void APlayerUpgradeStartedOfflineIsFinishedWithDiamondsOnlyWhenThereAreEnough()
	{
		World w = LoadMainScreen();
		// Level 0's upgrade costs 400 money, or 30 diamonds to finish, and takes 3600 s.
		w.levels.upgradePlayerValues[0] = new UpgradePlayerClass { upgradeCost = 400, upgradeDiamondsCost = 30, upgradeWaitTimeSeconds = 3600 };
		w.levels.playerHealthLevel = new[] { 50, 70, 85, 100 };
		w.levels.levelDrivenMaxNumberOfItemSmall = 2;
		ChipLevelSaveState chips = w.info.GetComponent<ChipLevelSaveState>();
		w.levels.chipInformationByLevels = new chipUpgradeInformation[3];
		for (int i = 0; i < 3; i++)
			w.levels.chipInformationByLevels[i] = new chipUpgradeInformation { effectDuration = new float[] { 5, 8, 11, 14 }, range = new float[4], waitTimeToRecharge = new float[4], waitTimeForBrainVision = new float[4] };
		w.playerInformation.totalMoney = 500;
		EquipmentManager equipment = GameObject.FindGameObjectWithTag("EquipmentMenu").GetComponent<EquipmentManager>();
		equipment.EnableEquipMenuBar(true);
		equipment.EnableBaseWindow(true);

		Tap(140, 96);   // Upgrade
		Tap(520, 352);  // confirm
		PlayerLoop.RunSeconds(0.5f);
		Assert.True(w.levels.playerIsUpgrading);
		// 500 - 400 leaves 100.
		Assert.Equal(100, w.playerInformation.totalMoney);
		UpgradePlayerClass upgrade = w.levels.upgradePlayerValues[0];
		Assert.Equal(3600, (upgrade.FinishTime - upgrade.StartTime).TotalSeconds);

		PlayerLoop.RunSeconds(60);
		Assert.Equal(0, w.levels.playerLevel);
		w.playerInformation.totalDiamonds = 10;
		Tap(140, 352);  // complete with diamonds: (int)(1 + 30 * ~3536 s left / 3600) = 30, too many
		Assert.Equal(10, w.playerInformation.totalDiamonds);
		// The same position is the left button of the window that opens when the diamonds are
		// short; after it the level stays 0.
		Tap(140, 352);  // the no-diamonds window's left button
		PlayerLoop.RunSeconds(3);
		Assert.Equal(0, w.levels.playerLevel);

		w.playerInformation.totalDiamonds = 40;
		Tap(140, 352);
		PlayerLoop.RunFrames(3);
		// Now 30 of the 40 diamonds are taken, leaving 10.
		Assert.Equal(10, w.playerInformation.totalDiamonds);
		Assert.Equal(1, w.levels.playerLevel);
		Assert.False(w.levels.playerIsUpgrading);
		// Level 1 takes index 1 of each table: health 70, and a chip effect duration of 8.
		Assert.Equal(70, w.playerInformation.StartingHealth);
		Assert.Equal(4, w.levels.maxNumberOfItemSmall);
		Assert.Equal(8, chips.chipInformation[0].effectDuration);
		NoExceptions();
	}

	[Fact]
	public void EquippingAWeaponAndAnItemSetsTheKeptIDs()
	{
		World w = LoadMainScreen(true);
		// The bought gun was put back into the inventory when the equipment view woke.
		Inventory inventory = w.page.GetComponent<Inventory>();
		// The bought gun, weapon ID 1, is the only item in the inventory and in the saved IDs.
		Assert.Single(inventory.Contents);
		Assert.Equal(new[] { 1 }, w.equipmentSave.InventoryContentID);

		// The title screen's equipment load has told the page that the shop tutorial is over.
		w.page.GetComponent<Character>().SetTutorialDone(true);
		w.page.GetComponent<InventoryDisplay>().SetTutorialDone(true);
		EquipmentManager equipment = GameObject.FindGameObjectWithTag("EquipmentMenu").GetComponent<EquipmentManager>();
		equipment.EnableEquipMenuBar(true);
		Tap(816, 96);   // weapons tab
		Tap(590, 170);  // the gun, first in the inventory window
		// Equipping moves the gun out of the inventory and records ID 1 as the equipped fire
		// weapon.
		Assert.Empty(inventory.Contents);
		Assert.Equal(1, w.equipmentSave.equippedFireWeaponID);
		Assert.Equal(1, w.page.GetComponent<CharacterEquipmentCheck>().fireWeaponIDWeaponEquipped);

		// An energy drink into the first item slot, as the inventory window's Use button does.
		UO_InventoryDisplay itemsView = w.menuInventory.GetComponent<UO_InventoryDisplay>();
		itemsView.EquipItemInSlot(2);
		Assert.Equal(2, w.itemSave.equippedItemsSaveList[1].id);

		// MainScreen's RetrieveEquipmentID on leaving the view.
		w.page.SendMessage("GetEquippedWeaponsID", w.player);
		w.menuInventory.SendMessage("GetEquippedItemsID", w.player);
		EquippedWeaponAndItems kept = w.player.GetComponent<EquippedWeaponAndItems>();
		Assert.Equal(1, kept.equippedFireWeapon);
		// -1 means no melee weapon is equipped.
		Assert.Equal(-1, kept.equippedMeleeWeapon);
		Assert.Equal(2, kept.equippedItem2);
		NoExceptions();
	}
}
