/*
 * Draws one shop bar in a GUI scaled from a 960x640 design space and turns taps and drags into
 * orders. Update scrolls the list with a one-finger drag; a tap in OnGUI stores selectedItem,
 * which the detail area and both order buttons then read. An order passes requirement checks, a
 * free-slot search and Pay before it writes a slot or booster entry and saves; any refusal opens a
 * message or no-money window, which replaces the whole bar until closed. Finishing builds and
 * tools upgrades with diamonds follows the same pay-then-save order.
 */
using UnityEngine;
using System;

/// <summary>
/// A shop bar of the main menu (Shop_ItemScrollBar, Shop_WeaponScrollBar and the booster bar): a
/// list scrolled with the finger, the selected entry's price and build time, and the order buttons.
/// Items and weapons are ordered into CreateItemManager's build slots, which count the time down
/// and deliver them; weapons already owned are ordered as an upgrade to their next level. Boosters
/// start at once in BoosterSaveState. The bar also shows the build slots and the tools upgrade.
/// </summary>
public class GUITouchScroll : MonoBehaviour
{
	/// <summary>
	/// Picks which CreateItemManager slots, tools level and tools upgrades the bar uses; Booster
	/// uses none of them and has no slot or tools area.
	/// </summary>
	public enum StoreKind { Item, Weapon, Booster }
	
	public StoreKind storeKind;
	/// <summary>
	/// The index into this list is also the index into PurchasedWeapon, PartsOfWeapons,
	/// meleeWeaponResistance, the booster id and the slot ItemID, so the order of entries must stay
	/// fixed.
	/// </summary>
	public PurchasableItem_Class[] STORE_itemList = new PurchasableItem_Class[0];
	
	public GUISkin guiSkin;
	public ResourcesForGuiTouchScroll resourcesForGuiTouchScroll;
	
	// Layout in the 960x640 design space.
	public Rect listRectangle = new Rect(20, 90, 320, 430);
	/// <summary>
	/// Vertical step per entry in design units; together with the list length it sets how far the
	/// list can scroll.
	/// </summary>
	public float listEntryHeight = 86f;
	public Rect detailRectangle = new Rect(360, 90, 580, 200);
	public Rect buyButtonRectangle = new Rect(360, 300, 280, 70);
	public Rect buyWithDiamondsButtonRectangle = new Rect(660, 300, 280, 70);
	public Rect slotsRectangle = new Rect(360, 390, 580, 130);
	public Rect upgradeToolsButtonRectangle = new Rect(20, 540, 320, 80);
	public Rect upgradeToolsFinishRectangle = new Rect(360, 540, 580, 80);
	public Rect windowRectangle = new Rect(230, 160, 500, 300);
	public Rect windowLeftButtonRectangle = new Rect(260, 380, 200, 60);
	public Rect windowRightButtonRectangle = new Rect(500, 380, 200, 60);
	
	// Tools upgrade price for each tools level of this bar (item or weapon tools).
	public int[] upgradeToolsCost = new int[0];
	
	/// <summary>
	/// Texts for the detail label, the buttons and the message windows.
	/// </summary>
	public string costText;
	public string timeText;
	public string levelText;
	public string buyText;
	public string upgradeText;
	public string buyWithDiamondsText;
	public string upgradeToolsText;
	public string okText;
	public string notEnoughMoneyText;
	public string notEnoughDiamondsText;
	public string noFreeSlotText;
	public string playerLevelTooLowText;
	public string missingPartsText;
	public string maxLevelText;
	public string alreadyUpgradingText;
	
	private bool scrollableBarEnabled = false;
	/// <summary>
	/// -1 means nothing is selected; the detail area and the order buttons are drawn only after an
	/// entry is tapped.
	/// </summary>
	private int selectedItem = -1;
	/// <summary>
	/// Design units by which the list is shifted up, kept by Update between 0 and the height the
	/// list overflows its area.
	/// </summary>
	private float scrollOffset = 0f;
	/// <summary>
	/// Either window flag makes OnGUI draw only the window, so nothing behind it can be pressed.
	/// </summary>
	private bool showMessageWindow = false;
	private bool showNoMoneyWindow = false;
	private string messageText = string.Empty;
	/// <summary>
	/// Only chooses the pressed texture for the tools button; UpgradeTools sets it and
	/// ResetUpgradeButton clears it.
	/// </summary>
	private bool upgradeToolsButtonPressed = false;
	
	private float originalWidth = 960f;
	private float originalHeight = 640f;
	
	private PlayerInformation playerInformation;
	private PlayerLevelManager playerLevelManager;
	private PurchasedWeaponSave purchasedWeaponSave;
	private PartsNeddedSaveState partsNeddedSaveState;
	private BoosterSaveState boosterSaveState;
	private MeleeWeaponResistanceSave meleeWeaponResistanceSave;
	private CreateItemManager createItemManager;
	private SaveGameController saveGameController;
	private ShopTutorialManager shopTutorialManager;
	private MainScreen mainScreen;
	
	/// <summary>
	/// Every lookup must find its object and component in the scene, or the chained GetComponent
	/// call throws NullReferenceException.
	/// </summary>
	void Start ()
	{
		GameObject playerInformation_GO = GameObject.FindGameObjectWithTag("PlayerInformation");
		playerInformation = playerInformation_GO.GetComponent<PlayerInformation>();
		playerLevelManager = playerInformation_GO.GetComponent<PlayerLevelManager>();
		purchasedWeaponSave = playerInformation_GO.GetComponent<PurchasedWeaponSave>();
		partsNeddedSaveState = playerInformation_GO.GetComponent<PartsNeddedSaveState>();
		boosterSaveState = playerInformation_GO.GetComponent<BoosterSaveState>();
		meleeWeaponResistanceSave = playerInformation_GO.GetComponent<MeleeWeaponResistanceSave>();
		createItemManager = GameObject.FindGameObjectWithTag("CreateItemManager").GetComponent<CreateItemManager>();
		saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
		shopTutorialManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ShopTutorialManager>();
		mainScreen = GameObject.Find("MainMenuManager").GetComponent<MainScreen>();
	}
	
	#region BAR STATE
	
	public void EnableScrollableBar (bool _enabled)
	{
		scrollableBarEnabled = _enabled;
		// Closing any window here makes the bar reopen on its list.
		showMessageWindow = false;
		showNoMoneyWindow = false;
	}
	
	public bool GetScrollableBarVisibility ()
	{
		return scrollableBarEnabled;
	}
	
	// Called when the tools upgrade of this bar has finished.
	public void ResetUpgradeButton ()
	{
		upgradeToolsButtonPressed = false;
	}
	
	// Weapon entries follow the weapon's level: price, build time and melee resistance.
	public void RefreshWeaponValues (int _weaponID)
	{
		// The weapon's level must be a valid index into all four level tables.
		PurchasableItem_Class weapon = STORE_itemList[_weaponID];
		weapon.cost = weapon.levelDrivenCost[weapon.level];
		weapon.buildWaitTimeSecondsFloat = weapon.levelDrivenWaitTimeSecondFloat[weapon.level];
		weapon.buildWaitTimeString = weapon.levelDrivenWaitTimeSecondString[weapon.level];
		weapon.meleeResistance = weapon.levelDrivenMeleeResistance[weapon.level];
		// A level whose resistance is 0 leaves the saved resistance as it was.
		if (weapon.meleeResistance > 0)
			meleeWeaponResistanceSave.meleeWeaponResistance[_weaponID] = weapon.meleeResistance;
	}
	
	public void UpgradeWeaponLevel (int _weaponID)
	{
		STORE_itemList[_weaponID].level++;
		// RefreshWeaponValues indexes the tables with the raised level, so raising past the last
		// table entry throws IndexOutOfRangeException.
		RefreshWeaponValues(_weaponID);
	}
	
	#endregion
	
	#region ORDERS
	
	// A tap on an entry of the list selects it.
	public void ButtonUseItem (int _id)
	{
		// OrderSelectedItem and the detail area index STORE_itemList with this, so it must be
		// within the list.
		selectedItem = _id;
		shopTutorialManager.ScrollBarSelectedItem(_id);
	}
	
	private void OrderSelectedItem (bool _withDiamonds)
	{
		// Checks run as requirements, free slot, then payment, so nothing is charged when a check
		// fails and the slot is written only after paying.
		PurchasableItem_Class item = STORE_itemList[selectedItem];
		
		if (storeKind == StoreKind.Booster)
		{
			OrderBooster(item, _withDiamonds);
			return;
		}
		
		// Item and weapon bars keep separate slots and tools levels in CreateItemManager.
		CreateSlotClass[] slots = (storeKind == StoreKind.Item) ? createItemManager.createSlot_Item : createItemManager.createSlot_Weapon;
		int toolsLevel = (storeKind == StoreKind.Item) ? createItemManager.STORE_Level_Item : createItemManager.STORE_Level_Weapon;
		
		// Weapons with levels are built once, then each order upgrades them by one level.
		int actionSelector = 0;
		if (storeKind == StoreKind.Item)
		{
			// For items the level is the player level needed: an item of level 5 is refused while
			// the player is at level 4.
			if (item.level > playerLevelManager.playerLevel)
			{
				ShowMessageWindow(playerLevelTooLowText);
				return;
			}
		}
		else
		{
			// A weapon counts as levelled only with more than one cost entry; a weapon with one
			// entry always goes through the parts check.
			bool hasLevels = item.levelDrivenCost.Length > 1;
			if (hasLevels && purchasedWeaponSave.PurchasedWeapon[selectedItem] > 0)
			{
				// With 4 cost entries the levels are 0 to 3, so at level 3 no upgrade is left.
				if (item.level >= item.levelDrivenCost.Length - 1)
				{
					ShowMessageWindow(maxLevelText);
					return;
				}
				// An owned levelled weapon is ordered as an upgrade and skips the parts check
				// below.
				actionSelector = 1;
			}
			else if (item.partsNedeedForBuild > partsNeddedSaveState.PartsOfWeapons[selectedItem])
			{
				ShowMessageWindow(missingPartsText);
				return;
			}
		}
		
		int freeSlot = -1;
		// Takes the first slot that is free and unlocked; a slot unlocks once the tools level
		// reaches its SlotLevel, so tools level 1 can use slots with SlotLevel 0 or 1.
		for (int i = 0; i < slots.Length; i++)
		{
			if (!slots[i].isBusy && toolsLevel >= slots[i].SlotLevel)
			{
				freeSlot = i;
				break;
			}
		}
		if (freeSlot == -1)
		{
			ShowMessageWindow(noFreeSlotText);
			return;
		}
		
		// Pay opens its own window when money is short, so this only stops.
		if (!Pay(item, _withDiamonds))
			return;
		
		// Set only after payment, so the next order of this weapon is an upgrade; an upgrade order
		// just writes 1 again.
		if (storeKind == StoreKind.Weapon && item.levelDrivenCost.Length > 1)
			purchasedWeaponSave.PurchasedWeapon[selectedItem] = 1;
		
		CreateSlotClass slot = slots[freeSlot];
		// The slot's finish is wall-clock UTC, start plus build time, and RemainingTime starts at
		// the full build time.
		slot.isBusy = true;
		slot.isReady = false;
		slot.isTimeSetted = true;
		slot.isInternetTime = false;
		slot.actionSelector = actionSelector;
		slot.boughtWithDiamonds = _withDiamonds;
		slot.BuildWaitingTime = item.buildWaitTimeSecondsFloat;
		slot.StartTime = DateTime.UtcNow;
		slot.FinishTime = slot.StartTime.AddSeconds(slot.BuildWaitingTime);
		slot.RemainingTime = slot.FinishTime - slot.StartTime;
		slot.offlineTimer = 0;
		// A diamond order is made due at once, and boughtWithDiamonds keeps DrawSlots from
		// offering a finish button for it.
		if (_withDiamonds)
			FinishNow(slot);
		// DrawSlots looks up the diamond price of STORE_itemList[ItemID], so this id must stay a
		// valid list index.
		slot.ItemID = selectedItem;
		slot.ItemIcon = item.icon;
		
		// Saving right after each change writes the lowered money and the new slot together.
		saveGameController.DeleteOldAndSaveGameNow();
	}
	
	// A booster takes the first unused entry of the booster list and runs for its build time.
	private void OrderBooster (PurchasableItem_Class _booster, bool _withDiamonds)
	{
		int freeEntry = -1;
		// The length of the booster list is the limit; there is no tools level or slot unlock for
		// boosters.
		for (int i = 0; i < boosterSaveState.PurchasedBoosterList.Length; i++)
		{
			if (!boosterSaveState.PurchasedBoosterList[i].isUsedNow)
			{
				freeEntry = i;
				break;
			}
		}
		if (freeEntry == -1)
		{
			ShowMessageWindow(noFreeSlotText);
			return;
		}
		
		if (!Pay(_booster, _withDiamonds))
			return;
		
		// id is the index of the chosen entry in this bar's list.
		boosterSaveState.PurchasedBoosterList[freeEntry].id = selectedItem;
		boosterSaveState.PurchasedBoosterList[freeEntry].name = _booster.name;
		boosterSaveState.PurchasedBoosterList[freeEntry].isUsedNow = true;
		boosterSaveState.PurchasedBoosterList[freeEntry].isInternetTime = false;
		boosterSaveState.PurchasedBoosterList[freeEntry].WaitingTime = _booster.buildWaitTimeSecondsFloat;
		boosterSaveState.PurchasedBoosterList[freeEntry].StartTime = DateTime.UtcNow;
		boosterSaveState.PurchasedBoosterList[freeEntry].FinishTime = DateTime.UtcNow.AddSeconds(_booster.buildWaitTimeSecondsFloat);
		boosterSaveState.PurchasedBoosterList[freeEntry].offlineTimer = 0;
		
		saveGameController.DeleteOldAndSaveGameNow();
	}
	
	/// <summary>
	/// Deducts only when enough of the chosen currency is held, and an equal amount is enough: 100
	/// money buys a 100 item and leaves 0. On failure the no-money window is shown and false
	/// returned.
	/// </summary>
	private bool Pay (PurchasableItem_Class _item, bool _withDiamonds)
	{
		if (_withDiamonds)
		{
			if (playerInformation.totalDiamonds < _item.diamondsCost)
			{
				ShowNoMoneyWindow(notEnoughDiamondsText);
				return false;
			}
			playerInformation.totalDiamonds -= _item.diamondsCost;
		}
		else
		{
			if (playerInformation.totalMoney < _item.cost)
			{
				ShowNoMoneyWindow(notEnoughMoneyText);
				return false;
			}
			playerInformation.totalMoney -= _item.cost;
		}
		return true;
	}
	
	// Diamonds finish a running build or tools upgrade: its share of the diamond price for the
	// time left.
	private int DiamondsToFinish (int _diamondsCost, TimeSpan _remainingTime, float _waitTimeSeconds)
	{
		// One diamond plus the cost scaled by the share of time left, truncated: cost 20 with 300
		// of 600 seconds left gives 1 + 10 = 11, and with 1 second left it gives 1.
		return (int)(1 + _diamondsCost * _remainingTime.TotalSeconds / _waitTimeSeconds);
	}
	
	private bool PayToFinish (int _price)
	{
		// Like Pay, but for a finish price already worked out and only in diamonds.
		if (playerInformation.totalDiamonds < _price)
		{
			ShowNoMoneyWindow(notEnoughDiamondsText);
			return false;
		}
		playerInformation.totalDiamonds -= _price;
		return true;
	}
	
	private void FinishSlotWithDiamonds (CreateSlotClass _slot, int _price)
	{
		if (!PayToFinish(_price))
			return;
		// Marking the slot removes its finish button in DrawSlots.
		_slot.boughtWithDiamonds = true;
		FinishNow(_slot);
		saveGameController.DeleteOldAndSaveGameNow();
	}
	
	// CreateItemManager stops counting a tools upgrade bought with diamonds and ends it at once.
	private void FinishToolsUpgradeWithDiamonds (UpgradeToolsPropertyClass _upgrade, int _price)
	{
		if (!PayToFinish(_price))
			return;
		_upgrade.boughtWithDiamond = true;
		_upgrade.RemainingTime = TimeSpan.Zero;
		_upgrade.offlineTimer = float.PositiveInfinity;
		saveGameController.DeleteOldAndSaveGameNow();
	}
	
	// CreateItemManager stops counting a slot bought with diamonds, so it is left due at once (as
	// EquipmentManager does for the player upgrade).
	private void FinishNow (CreateSlotClass _slot)
	{
		_slot.RemainingTime = TimeSpan.Zero;
		_slot.offlineTimer = float.PositiveInfinity;
	}
	
	// Raises the tools of this bar to the next level, which opens more build slots.
	private void UpgradeTools ()
	{
		// Refuses while an upgrade already runs or at the last level, then pays in money only.
		// upgrades has one entry per tools level, so with 3 entries levels 0 and 1 can still
		// upgrade; upgradeToolsCost needs an entry for each level below the last.
		bool isItemBar = storeKind == StoreKind.Item;
		bool isUpgrading = isItemBar ? createItemManager.STORE_ItemTools_IsUpgrading : createItemManager.STORE_WeaponTools_IsUpgrading;
		int toolsLevel = isItemBar ? createItemManager.STORE_Level_Item : createItemManager.STORE_Level_Weapon;
		UpgradeToolsPropertyClass[] upgrades = isItemBar ? createItemManager.upgradeItemToolsProperty : createItemManager.upgradeWeaponToolsProperty;
		
		if (isUpgrading)
		{
			ShowMessageWindow(alreadyUpgradingText);
			return;
		}
		if (toolsLevel >= upgrades.Length - 1)
		{
			ShowMessageWindow(maxLevelText);
			return;
		}
		if (playerInformation.totalMoney < upgradeToolsCost[toolsLevel])
		{
			ShowNoMoneyWindow(notEnoughMoneyText);
			return;
		}
		
		playerInformation.totalMoney -= upgradeToolsCost[toolsLevel];
		// The upgrade is recorded on the entry at the current tools level, the same entry
		// DrawToolsUpgrade reads; it finishes at UTC now plus its wait time.
		upgrades[toolsLevel].isInternetTime = false;
		upgrades[toolsLevel].offlineTimer = 0;
		upgrades[toolsLevel].StartTime = DateTime.UtcNow;
		upgrades[toolsLevel].FinishTime = upgrades[toolsLevel].StartTime.AddSeconds(upgrades[toolsLevel].upgradeWaitTimeSeconds);
		if (isItemBar)
		{
			createItemManager.STORE_ItemTools_IsUpgrading = true;
			createItemManager.STORE_ItemTools_IsUpgrading_Started = true;
		}
		else
		{
			createItemManager.STORE_WeaponTools_IsUpgrading = true;
			createItemManager.STORE_WeaponTools_IsUpgrading_Started = true;
		}
		upgradeToolsButtonPressed = true;
		
		saveGameController.DeleteOldAndSaveGameNow();
	}
	
	private void ShowMessageWindow (string _text)
	{
		// Both windows share messageText; only the no-money window also leads to the IAP screen.
		messageText = _text;
		showMessageWindow = true;
		PlayButtonSound(false);
	}
	
	private void ShowNoMoneyWindow (string _text)
	{
		messageText = _text;
		showNoMoneyWindow = true;
		PlayButtonSound(false);
	}
	
	private void PlayButtonSound (bool _allowed)
	{
		// Needs an AudioSource on this GameObject; true plays the allow clip, false the deny clip.
		GetComponent<AudioSource>().PlayOneShot(_allowed ? resourcesForGuiTouchScroll.allowAudioClip : resourcesForGuiTouchScroll.denyAudioClip);
	}
	
	#endregion
	
	#region TOUCH AND GUI
	
	// A finger dragged over the list scrolls it.
	void Update ()
	{
		// Only a single finger scrolls, and only while it moves, so taps reach the GUI buttons.
		if (!scrollableBarEnabled || Input.touchCount != 1)
			return;
		
		Touch touch = Input.GetTouch(0);
		if (touch.phase != TouchPhase.Moved)
			return;
		
		// Maps the touch from screen pixels with the origin bottom-left to design space with the
		// origin top-left: on a 1920x1280 screen a touch at (200, 1000) becomes (100, 140), which
		// lies inside listRectangle.
		Vector2 designPoint = new Vector2(touch.position.x * originalWidth / Screen.width, (Screen.height - touch.position.y) * originalHeight / Screen.height);
		if (listRectangle.Contains(designPoint))
		{
			// 10 entries of 86 give 860, minus 430 visible, so the list scrolls up to 430; a list
			// that fits cannot scroll.
			float maxOffset = Mathf.Max(0f, STORE_itemList.Length * listEntryHeight - listRectangle.height);
			// A finger moving up gives a positive delta, raises the offset and moves the entries
			// up.
			scrollOffset = Mathf.Clamp(scrollOffset + touch.deltaPosition.y * originalHeight / Screen.height, 0f, maxOffset);
		}
	}
	
	void OnGUI ()
	{
		if (!scrollableBarEnabled)
			return;
		
		GUI.skin = guiSkin;
		// The saved matrix is put back on every exit, so GUI drawn later keeps its own scale.
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / originalWidth, Screen.height / originalHeight, 1));
		
		if (showMessageWindow || showNoMoneyWindow)
		{
			DrawWindows();
			GUI.matrix = svMat;
			return;
		}
		
		// The list: entries outside the list area are not drawn.
		for (int i = 0; i < STORE_itemList.Length; i++)
		{
			float y = listRectangle.y + i * listEntryHeight - scrollOffset;
			// Only entries wholly inside the list area are drawn: with offset 40 the first entry
			// sits at 90 - 40 = 50, above the top at 90, and is skipped.
			if (y < listRectangle.y || y + listEntryHeight > listRectangle.yMax)
				continue;
			Rect entryRectangle = new Rect(listRectangle.x, y, listRectangle.width, listEntryHeight - 4);
			if (GUI.Button(entryRectangle, STORE_itemList[i].name))
			{
				PlayButtonSound(true);
				ButtonUseItem(i);
			}
			// The icon is drawn over the button as a square inset by 4 units.
			GUI.DrawTexture(new Rect(entryRectangle.x + 4, entryRectangle.y + 4, entryRectangle.height - 8, entryRectangle.height - 8), STORE_itemList[i].icon);
		}
		
		if (selectedItem >= 0)
		{
			PurchasableItem_Class item = STORE_itemList[selectedItem];
			GUI.Label(detailRectangle, item.name + "  " + levelText + " " + item.level + "\n" + costText + ": " + item.cost + "\n" + timeText + ": " + item.buildWaitTimeString);
			
			// The button says upgrade in the same case where OrderSelectedItem orders an upgrade.
			string orderText = (storeKind == StoreKind.Weapon && item.levelDrivenCost.Length > 1 && purchasedWeaponSave.PurchasedWeapon[selectedItem] > 0) ? upgradeText : buyText;
			if (GUI.Button(buyButtonRectangle, orderText + " " + item.cost))
				OrderSelectedItem(false);
			if (GUI.Button(buyWithDiamondsButtonRectangle, buyWithDiamondsText + " " + item.diamondsCost))
				OrderSelectedItem(true);
		}
		
		// Boosters have no build slots or tools upgrade.
		if (storeKind != StoreKind.Booster)
		{
			DrawSlots();
			
			Texture2D upgradeTexture = upgradeToolsButtonPressed ? resourcesForGuiTouchScroll.upgradeToolsPressedTexture : resourcesForGuiTouchScroll.upgradeToolsTexture;
			GUI.DrawTexture(upgradeToolsButtonRectangle, upgradeTexture);
			if (GUI.Button(upgradeToolsButtonRectangle, upgradeToolsText))
				UpgradeTools();
			DrawToolsUpgrade();
		}
		
		GUI.matrix = svMat;
	}
	
	// The build slots of this bar: free, blocked or building (with the time left and the diamond
	// price to finish now).
	private void DrawSlots ()
	{
		CreateSlotClass[] slots = (storeKind == StoreKind.Item) ? createItemManager.createSlot_Item : createItemManager.createSlot_Weapon;
		// Slots share the area equally: 580 units over 4 slots gives 145 each, drawn 139 wide with
		// a 6 unit gap.
		float slotWidth = slotsRectangle.width / slots.Length;
		for (int i = 0; i < slots.Length; i++)
		{
			Rect slotRectangle = new Rect(slotsRectangle.x + i * slotWidth, slotsRectangle.y, slotWidth - 6, slotsRectangle.height);
			GUI.DrawTexture(slotRectangle, slots[i].ItemIcon);
			// Free slots and slots already finished with diamonds get no finish button.
			if (slots[i].isBusy && !slots[i].boughtWithDiamonds)
			{
				// The price comes from the diamond cost of the item the slot is building.
				int price = DiamondsToFinish(STORE_itemList[slots[i].ItemID].diamondsCost, slots[i].RemainingTime, slots[i].BuildWaitingTime);
				if (FinishButton(slotRectangle, slots[i].RemainingTime, price))
					FinishSlotWithDiamonds(slots[i], price);
			}
		}
	}
	
	// The running tools upgrade of this bar, with its time left and the diamond price to finish now.
	private void DrawToolsUpgrade ()
	{
		bool isItemBar = storeKind == StoreKind.Item;
		if (!(isItemBar ? createItemManager.STORE_ItemTools_IsUpgrading : createItemManager.STORE_WeaponTools_IsUpgrading))
			return;
		// The running upgrade is the entry at the current tools level, the one UpgradeTools
		// started.
		UpgradeToolsPropertyClass upgrade = isItemBar ? createItemManager.upgradeItemToolsProperty[createItemManager.STORE_Level_Item] : createItemManager.upgradeWeaponToolsProperty[createItemManager.STORE_Level_Weapon];
		if (upgrade.boughtWithDiamond)
			return;
		int price = DiamondsToFinish(upgrade.upgradeDiamondsCost, upgrade.RemainingTime, upgrade.upgradeWaitTimeSeconds);
		if (FinishButton(upgradeToolsFinishRectangle, upgrade.RemainingTime, price))
			FinishToolsUpgradeWithDiamonds(upgrade, price);
	}
	
	// The time left over the finish-with-diamonds button. Once the time is up the button is gone,
	// as for the player upgrade: what is due costs nothing more and still waits for the time check.
	private bool FinishButton (Rect _rectangle, TimeSpan _left, int _price)
	{
		// Hours are total hours, so 26 hours and 5 minutes left shows 26:05:00.
		GUI.Label(new Rect(_rectangle.x, _rectangle.y, _rectangle.width, _rectangle.height / 2), string.Format("{0:00}:{1:00}:{2:00}", (int)_left.TotalHours, _left.Minutes, _left.Seconds));
		// The && stops before GUI.Button, so once no time is left the button is not drawn at all.
		return _left > TimeSpan.Zero && GUI.Button(new Rect(_rectangle.x, _rectangle.y + _rectangle.height / 2, _rectangle.width, _rectangle.height / 2), buyWithDiamondsText + " " + _price);
	}
	
	private void DrawWindows ()
	{
		// The no-money window has two textured buttons without text; the message window has only
		// an OK button.
		if (showNoMoneyWindow)
		{
			// Left closes, right opens the IAP screen.
			GUI.DrawTexture(windowRectangle, resourcesForGuiTouchScroll.noMoneyDiamondsWindowTexture);
			GUI.Label(windowRectangle, messageText);
			if (GUI.Button(windowLeftButtonRectangle, string.Empty))
			{
				PlayButtonSound(true);
				showNoMoneyWindow = false;
			}
			if (GUI.Button(windowRightButtonRectangle, string.Empty))
			{
				PlayButtonSound(true);
				showNoMoneyWindow = false;
				// Going to the IAP screen also closes this window.
				mainScreen.EnterIAP();
			}
		}
		else
		{
			GUI.Label(windowRectangle, messageText);
			if (GUI.Button(windowRightButtonRectangle, okText))
			{
				PlayButtonSound(true);
				showMessageWindow = false;
			}
		}
	}
	
	#endregion
}
