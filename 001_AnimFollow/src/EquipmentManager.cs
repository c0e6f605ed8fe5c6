/*
 * Drives the player page of the equipment menu with immediate-mode GUI. A tab bar switches between
 * player info, items and weapons, and the info page shows level, stat bars, backpack capacity and
 * a timed level upgrade paid with money that diamonds can finish early. Awake finds its
 * collaborators, picks Italian or English strings, turns percentage layout fields into pixel
 * rectangles and asks the equipment page for its inventory. The two SetActual methods store the
 * inventory arrays, and the second then re-adds any purchased weapon found nowhere. OnGUI draws
 * windows chosen by a set of visibility flags, and starting an upgrade runs GetNistTime,
 * SetActualInternetTime and InternetTimeRetrieved in turn to stamp the start and finish times and
 * save.
 */
using UnityEngine;
using System.Collections;
using System;

public class EquipmentManager : MonoBehaviour
{
  /// <summary>
  /// Assigned to GUI.skin on every OnGUI call; the normal background of its first custom style is
  /// swapped between the upgrade textures to show whether an upgrade is running.
  /// </summary>
  public GUISkin guiSkin;
  PlayerLevelManager playerLevelManager;
  PlayerInformation playerInformation;

  GameObject menuInventory;
  GameObject equipmentPage;
  CreateItemManager createItemManager;
  MainScreen mainScreen;
  /// <summary>
  /// Source of every texture and audio clip this panel draws or plays, including both upgrade
  /// button textures and the allow and deny clips.
  /// </summary>
  public ResourcesForGuiTouchScroll resourcesForGuiTouchScroll;


  // Resolution independent
  float originalWidth = 960f;  // define here the original resolution
  float originalHeight = 640f; // you used to create the GUI contents 
  /// <summary>
  /// Set in Awake from GlobalAspectRatioGuiManager_C; every layout rectangle multiplies its
  /// percentage fields by these two values.
  /// </summary>
  private float scaledWidth;
  private float scaledHeight;
  /// <summary>
  /// Rebuilt on every OnGUI call as the screen size divided by the reference size; z stays 1 so the
  /// matrix scales only in 2D.
  /// </summary>
  private Vector3 scale;
  /// <summary>
  /// Divisor that makes the editor layout fields percentages: X = 25 with scaledWidth 960 gives 25
  /// / 100 * 960 = 240 pixels.
  /// </summary>
  float percent = 100;

  public MeshRenderer equipCoverPlane;
  /// <summary>
  /// The three bar renderers are enabled together when the info tab or the menu bar is shown and
  /// disabled for the item and weapon tabs.
  /// </summary>
  public EnergyBarToolkit.EnergyBarRenderer energyBar;
  public EnergyBarToolkit.EnergyBarRepeatRenderer mentalHealthBar;
  public EnergyBarToolkit.EnergyBarRenderer strengthBar;
  /// <summary>
  /// Their valueCurrent is copied each OnGUI call from the level manager's per-level stat tables at
  /// the current level.
  /// </summary>
  public EnergyBar energyBarValue, mentalHealthBarValue, strengthBarValue;

  /// <summary>
  /// Set by SetActualInternetTime; true makes InternetTimeRetrieved stamp the upgrade with the
  /// device's UTC clock instead of the retrieved time.
  /// </summary>
  public bool NoInternetTimeConnection = false;

  //Booster
  public Rect upgradeWindowRect;
  /// <summary>
  /// This and the other X, Y, Width and Height groups are percentages; Awake converts them into
  /// their Rect once, so changing them later does not move anything.
  /// </summary>
  public float upgradeWindowX;
  public float upgradeWindowY;
  public float upgradeWindowWidth;
  public float upgradeWindowHeight;

  public Rect playerLevelRectangle;
  public float playerLevelRectangleX;
  public float playerLevelRectangleY;
  public float playerLevelRectangleWidth;
  public float playerLevelRectangleHeight;

  public Rect playerHealthRectangle;
  public float playerHealthRectangleX;
  public float playerHealthRectangleY;
  public float playerHealthRectangleWidth;
  public float playerHealthRectangleHeight;
  /// <summary>
  /// Chosen in Awake from the ITA or ENG field according to the system language.
  /// </summary>
  public string playerHealthText;
  public string playerHealthTextITA;
  public string playerHealthTextENG;
  /// <summary>
  /// Shown on the upgrade button once the player level reaches 3 and no further upgrade is offered.
  /// </summary>
  string completedText;
  public string completedTextITA = "Completato";
  public string completedTextENG = "Completed";

  public Rect playerStrengthRectangle;
  public float playerStrengthRectangleX;
  public float playerStrengthRectangleY;
  public float playerStrengthRectangleWidth;
  public float playerStrengthRectangleHeight;
  public string playerStrengthText;
  public string playerStrengthTextITA;
  public string playerStrengthTextENG;

  public Rect playerMentalHealthRectangle;
  public float playerMentalHealthRectangleX;
  public float playerMentalHealthRectangleY;
  public float playerMentalHealthRectangleWidth;
  public float playerMentalHealthRectangleHeight;
  public string playerMentalHealthText;
  public string playerMentalHealthTextITA;
  public string playerMentalHealthTextENG;

  public Rect playerLevelDescriptionRectangle;
  public float playerLevelDescriptionRectangleX;
  public float playerLevelDescriptionRectangleY;
  public float playerLevelDescriptionRectangleWidth;
  public float playerLevelDescriptionRectangleHeight;
  public string playerLevelDesctiptionText;
  /// <summary>
  /// Body text of the upgrade confirmation window, set in Awake from one of the two language
  /// variants below.
  /// </summary>
  string upgradePlayerLevelText = string.Empty;
  string upgradePlayerLevelText_ITA = "Effettuando l'upgrade di Daniel i livelli iniziali di salute, resistenza e forza saranno aumentati, potrai portare con te piu' oggetti dello stesso tipo, i chip celebrali avarnno durata e ragio d'azione maggiore. Nelle missioni sniper sarai puù preciso.";
  string upgradePlayerLevelText_ENG = "By upgrading Daniel the health, strength and stealth attack staring levels will be increased, you also can bring with you more items of equipped kind and brain extension will have extended timer and a bigger working range. In sniper missions you will be more accurate.";

  public Rect playerLevelBackgroundRectangle;
  public float playerLevelBackgroundRectangleX;
  public float playerLevelBackgroundRectangleY;
  public float playerLevelBackgroundRectangleWidth;
  public float playerLevelBackgroundRectangleHeight;

  public Rect boosterBackgroundRectangle;
  public float boosterBackgroundRectangleX;
  public float boosterBackgroundRectangleY;
  public float boosterBackgroundRectangleWidth;
  public float boosterBackgroundRectangleHeight;

  public Rect boosterTitleRectangle;
  public float boosterTitleRectangleX;
  public float boosterTitleRectangleY;
  public float boosterTitleRectangleWidth;
  public float boosterTitleRectangleHeight;

  //Place upgrade button
  public Rect UpgradeButtonRectangle;
  public float UpgradeButtonRectangleX;
  public float UpgradeButtonRectangleY;
  public float UpgradeButtonRectangleWidth;
  public float UpgradeButtonRectangleHeight;
  public string UpgradeButtonText;

  //Complete with diamonds button
  public Rect CompleteWithDiamondsButtonRectangle;
  public float CompleteWithDiamondsButtonRectangleX;
  public float CompleteWithDiamondsButtonRectangleY;
  public float CompleteWithDiamondsButtonRectangleWidth;
  public float CompleteWithDiamondsButtonRectangleHeight;


  //2 button send window
  public Rect windowLeftButtonRectangle;
  public float windowLeftButtonRectangleX;
  public float windowLeftButtonRectangleY;
  public float windowLeftButtonRectangleWidth;
  public float windowLeftButtonRectangleHeight;

  public Rect windowRightButtonRectangle;
  public float windowRightButtonRectangleX;
  public float windowRightButtonRectangleY;
  public float windowRightButtonRectangleWidth;
  public float windowRightButtonRectangleHeight;

  public Rect toolsUpgradeInfoTextRectangle;
  public float toolsUpgradeInfoTextRectangleX;
  public float toolsUpgradeInfoTextRectangleY;
  public float toolsUpgradeInfoTextRectangleWidth;
  public float toolsUpgradeInfoTextRectangleHeight;

  public Rect toolsUpgradeMoneyRectangle;
  public float toolsUpgradeMoneyRectangleX;
  public float toolsUpgradeMoneyRectangleY;
  public float toolsUpgradeMoneyRectangleWidth;
  public float toolsUpgradeMoneyRectangleHeight;

  public Rect toolsUpgradeDiamondsRectangle;
  public float toolsUpgradeDiamondsRectangleX;
  public float toolsUpgradeDiamondsRectangleY;
  public float toolsUpgradeDiamondsRectangleWidth;
  public float toolsUpgradeDiamondsRectangleHeight;

  public Rect toolsUpgradeTimeRectangle;
  public float toolsUpgradeTimeRectangleX;
  public float toolsUpgradeTimeRectangleY;
  public float toolsUpgradeTimeRectangleWidth;
  public float toolsUpgradeTimeRectangleHeight;
  /// <summary>
  /// Captions drawn half a rectangle height above the cost and wait-time values in the upgrade
  /// window.
  /// </summary>
  string upgradeToolsCostString = string.Empty;
  string upgradeToolsCostString_ITA = "Costo";
  string upgradeToolsCostString_ENG = "Cost";
  string upgradeToolsRequiredTimeString = string.Empty;
  string upgradeToolsRequiredTimeString_ITA = "Tempo richiesto";
  string upgradeToolsRequiredTimeString_ENG = "Required time";


  public Rect errorButtonRectangle;
  public float errorButtonRectangleX;
  public float errorButtonRectangleY;
  public float errorButtonRectangleWidth;
  public float errorButtonRectangleHeight;
  public string errorButtonText;

  public Rect MoneyDiamondsErrorRectangle;
  public float MoneyDiamondsErrorRectangleX;
  public float MoneyDiamondsErrorRectangleY;
  public float MoneyDiamondsErrorRectangleWidth;
  public float MoneyDiamondsErrorRectangleHeight;
  public string MoneyDiamondsErrorText;

  public Rect PlayerInfoButtonRectangle;
  public float PlayerInfoButtonRectangleX;
  public float PlayerInfoButtonRectangleY;
  public float PlayerInfoButtonRectangleWidth;
  public float PlayerInfoButtonRectangleHeight;
  public string PlayerInfoButtonText;
  public string PlayerInfoButtonTextITA;
  public string PlayerInfoButtonTextENG;

  public Rect PlayerEquipItemsButtonRectangle;
  public float PlayerEquipItemsButtonRectangleX;
  public float PlayerEquipItemsButtonRectangleY;
  public float PlayerEquipItemsButtonRectangleWidth;
  public float PlayerEquipItemsButtonRectangleHeight;
  public string PlayerEquipItemsButtonText;
  public string PlayerEquipItemsButtonTextITA;
  public string PlayerEquipItemsButtonTextENG;

  public Rect PlayerEquipWeaponsButtonRectangle;
  public float PlayerEquipWeaponsButtonRectangleX;
  public float PlayerEquipWeaponsButtonRectangleY;
  public float PlayerEquipWeaponsButtonRectangleWidth;
  public float PlayerEquipWeaponsButtonRectangleHeight;
  public string PlayerEquipWeaponsButtonText;
  public string PlayerEquipWeaponsButtonTextITA;
  public string PlayerEquipWeaponsButtonTextENG;


  /// <summary>
  /// Enum name of Application.systemLanguage; only "Italian" selects the Italian strings, every
  /// other language gets English, and OnGUI checks it again for the backpack text.
  /// </summary>
  public string languageSelector;

  /// <summary>
  /// Gates the three tab buttons; set through EnableEquipMenuBar.
  /// </summary>
  public bool equipMenuBar = false;
  /// <summary>
  /// The player info page; the methods that open a modal window clear it, and the windows' own
  /// buttons set it back.
  /// </summary>
  public bool showBaseWindow = false;
  /// <summary>
  /// These flags pick the modal windows drawn after the base page; more than one can be true, and
  /// OnGUI then draws them in its fixed order.
  /// </summary>
  bool showErrorButton = false;
  bool showUpgradeWindow = false;
  bool showTwoButtonShop = false;
  bool showSaving = false;

  /// <summary>
  /// Resolved in Awake from the ITA or ENG field and passed to the shop window when money runs
  /// short.
  /// </summary>
  string notEnoughMoney;
  public string notEnoughMoneyTextITA;
  public string notEnoughMoneyTextENG;

  string notEnoughDiamonds;
  public string notEnoughDiamondsTextITA;
  public string notEnoughDiamondsTextENG;

  string notAllowedIfUpgrading;
  public string notAllowedIfUpgradingTextITA;
  public string notAllowedIfUpgradingTextENG;


  /// <summary>
  /// Supplies the time-cheat flag read by the upgrade timer and the internet time request;
  /// SetActualInternetTime clears its request flags.
  /// </summary>
  GetWWWTimeCS getWWWTimeCS;
  /// <summary>
  /// Holds the received internet time between SetActualInternetTime and InternetTimeRetrieved;
  /// default(DateTime) when none arrived.
  /// </summary>
  DateTime dateTime;

  PurchasedWeaponSave purchasedWeaponSave;
  MeleeWeaponResistanceSave meleeWeaponResistanceSave;

  /// <summary>
  /// Taken from the equipment page in Awake; receives the saved melee resistance list and reports
  /// how many explosive distractions are held.
  /// </summary>
  public CharacterEquipmentCheck characterEquipmentCheck;
  /// <summary>
  /// Receives the Pick messages, each carrying the prefab of a purchased weapon that was found
  /// nowhere else.
  /// </summary>
  GameObject equipmentInventoryContentSave;

  /// <summary>
  /// These prefabs are the arguments of the Pick messages sent by
  /// CheckIfAllBuyedWeaponIsInInventory.
  /// </summary>
  public GameObject PFB_Gun9mm; // Assegnato nell'Editor
  public GameObject PFB_Shotgun; // Assegnato nell'Editor
  public GameObject PFB_Brick; // Assegnato nell'Editor
  public GameObject PFB_Plank; // Assegnato nell'Editor
  public GameObject PFB_Pipe; // Assegnato nell'Editor
  public GameObject PFB_FireAxe; // Assegnato nell'Editor
  public GameObject PFB_ExplosiveDistraction; // Assegnato nell'Editor

  SaveGameController saveGameController;

  ShopTutorialManager shopTutorialManager;

  GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;

  /// <summary>
  /// Order matters: the references used by CheckIfAllBuyedWeaponIsInInventory are resolved before
  /// the inventory is requested, and the layout rectangles come last.
  /// </summary>
  void Awake()
  {
    // The four save and level components share one tagged object; a missing tag makes
    // FindGameObjectWithTag return null and GetComponent throw.
    playerLevelManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLevelManager>();
    playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
    purchasedWeaponSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PurchasedWeaponSave>();
    meleeWeaponResistanceSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<MeleeWeaponResistanceSave>();

    createItemManager = GameObject.FindGameObjectWithTag("CreateItemManager").GetComponent<CreateItemManager>();
    // Found by object name rather than by tag, so renaming the menu manager object breaks this
    // lookup.
    mainScreen = GameObject.Find("MainMenuManager").GetComponent<MainScreen>();

    menuInventory = GameObject.FindGameObjectWithTag("MenuInventory");
    equipmentPage = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
    equipmentInventoryContentSave = GameObject.FindGameObjectWithTag("EquipInventoryContentForSave");
    characterEquipmentCheck = equipmentPage.GetComponent<CharacterEquipmentCheck>();
    saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
    shopTutorialManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ShopTutorialManager>();

    // Hands the saved melee resistance array to the equipment check; the weapons tab passes it
    // again each time it opens so the values are current.
    characterEquipmentCheck.SetMeleeWeaponResistenceList(meleeWeaponResistanceSave.meleeWeaponResistance);

    // The cover plane starts hidden; nothing shown here enables it again.
    equipCoverPlane.enabled = false;

    globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
    // Both layout axes use this size, while OnGUI separately scales the GUI matrix by the screen
    // size over the reference size.
    Vector2 correctSize = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
    scaledWidth = correctSize.x;
    scaledHeight = correctSize.y;

    // Application.systemLanguage.ToString() yields the enum name, so the comparison below needs
    // the exact spelling "Italian".
    languageSelector = Application.systemLanguage.ToString();
    if (languageSelector == "Italian")
    {
      playerHealthText = playerHealthTextITA;
      playerStrengthText = playerStrengthTextITA;
      playerMentalHealthText = playerMentalHealthTextITA;
      PlayerInfoButtonText = PlayerInfoButtonTextITA;
      PlayerEquipItemsButtonText = PlayerEquipItemsButtonTextITA;
      PlayerEquipWeaponsButtonText = PlayerEquipWeaponsButtonTextITA;
      upgradePlayerLevelText = upgradePlayerLevelText_ITA;


      upgradeToolsCostString = upgradeToolsCostString_ITA;
      upgradeToolsRequiredTimeString = upgradeToolsRequiredTimeString_ITA;

      notEnoughMoney = notEnoughMoneyTextITA;
      notEnoughDiamonds = notEnoughDiamondsTextITA;

      completedText = completedTextITA;
    }
    else
    {
      playerHealthText = playerHealthTextENG;
      playerStrengthText = playerStrengthTextENG;
      playerMentalHealthText = playerMentalHealthTextENG;
      PlayerInfoButtonText = PlayerInfoButtonTextENG;
      PlayerEquipItemsButtonText = PlayerEquipItemsButtonTextENG;
      PlayerEquipWeaponsButtonText = PlayerEquipWeaponsButtonTextENG;
      upgradePlayerLevelText = upgradePlayerLevelText_ENG;

      upgradeToolsCostString = upgradeToolsCostString_ENG;
      upgradeToolsRequiredTimeString = upgradeToolsRequiredTimeString_ENG;

      notEnoughMoney = notEnoughMoneyTextENG;
      notEnoughDiamonds = notEnoughDiamondsTextENG;
      
      completedText = completedTextENG;
    }

    getWWWTimeCS = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GetWWWTimeCS>();

    // SendMessage runs the receiver at once and passes this GameObject, so anything
    // RetrieveInventoryContents does with it happens before the rectangles below exist.
    equipmentPage.SendMessage("RetrieveInventoryContents", gameObject);

    // Each rectangle follows the same formula: X 10, Y 5, width 20, height 10 with a 960 by 640
    // size give Rect(96, 32, 192, 64).
    playerLevelRectangle = new Rect(playerLevelRectangleX / percent * scaledWidth, playerLevelRectangleY / percent * scaledHeight, playerLevelRectangleWidth / percent * scaledWidth, playerLevelRectangleHeight / percent * scaledHeight);
    playerHealthRectangle = new Rect(playerHealthRectangleX / percent * scaledWidth, playerHealthRectangleY / percent * scaledHeight, playerHealthRectangleWidth / percent * scaledWidth, playerHealthRectangleHeight / percent * scaledHeight);
    playerStrengthRectangle = new Rect(playerStrengthRectangleX / percent * scaledWidth, playerStrengthRectangleY / percent * scaledHeight, playerStrengthRectangleWidth / percent * scaledWidth, playerStrengthRectangleHeight / percent * scaledHeight);
    playerMentalHealthRectangle = new Rect(playerMentalHealthRectangleX / percent * scaledWidth, playerMentalHealthRectangleY / percent * scaledHeight, playerMentalHealthRectangleWidth / percent * scaledWidth, playerMentalHealthRectangleHeight / percent * scaledHeight);
    playerLevelDescriptionRectangle = new Rect(playerLevelDescriptionRectangleX / percent * scaledWidth, playerLevelDescriptionRectangleY / percent * scaledHeight, playerLevelDescriptionRectangleWidth / percent * scaledWidth, playerLevelDescriptionRectangleHeight / percent * scaledHeight);
    playerLevelBackgroundRectangle = new Rect(playerLevelBackgroundRectangleX / percent * scaledWidth, playerLevelBackgroundRectangleY / percent * scaledHeight, playerLevelBackgroundRectangleWidth / percent * scaledWidth, playerLevelBackgroundRectangleHeight / percent * scaledHeight);
    boosterBackgroundRectangle = new Rect(boosterBackgroundRectangleX / percent * scaledWidth, boosterBackgroundRectangleY / percent * scaledHeight, boosterBackgroundRectangleWidth / percent * scaledWidth, boosterBackgroundRectangleHeight / percent * scaledHeight);
    boosterTitleRectangle = new Rect(boosterTitleRectangleX / percent * scaledWidth, boosterTitleRectangleY / percent * scaledHeight, boosterTitleRectangleWidth / percent * scaledWidth, boosterTitleRectangleHeight / percent * scaledHeight);

    UpgradeButtonRectangle = new Rect(UpgradeButtonRectangleX / percent * scaledWidth, UpgradeButtonRectangleY / percent * scaledHeight, UpgradeButtonRectangleWidth / percent * scaledWidth, UpgradeButtonRectangleHeight / percent * scaledHeight);
    CompleteWithDiamondsButtonRectangle = new Rect(CompleteWithDiamondsButtonRectangleX / percent * scaledWidth, CompleteWithDiamondsButtonRectangleY / percent * scaledHeight, CompleteWithDiamondsButtonRectangleWidth / percent * scaledWidth, CompleteWithDiamondsButtonRectangleHeight / percent * scaledHeight);
    windowLeftButtonRectangle = new Rect(windowLeftButtonRectangleX / percent * scaledWidth, windowLeftButtonRectangleY / percent * scaledHeight, windowLeftButtonRectangleWidth / percent * scaledWidth, windowLeftButtonRectangleHeight / percent * scaledHeight);
    windowRightButtonRectangle = new Rect(windowRightButtonRectangleX / percent * scaledWidth, windowRightButtonRectangleY / percent * scaledHeight, windowRightButtonRectangleWidth / percent * scaledWidth, windowRightButtonRectangleHeight / percent * scaledHeight);

    toolsUpgradeMoneyRectangle = new Rect(toolsUpgradeMoneyRectangleX / percent * scaledWidth, toolsUpgradeMoneyRectangleY / percent * scaledHeight, toolsUpgradeMoneyRectangleWidth / percent * scaledWidth, toolsUpgradeMoneyRectangleHeight / percent * scaledHeight);
    toolsUpgradeDiamondsRectangle = new Rect(toolsUpgradeDiamondsRectangleX / percent * scaledWidth, toolsUpgradeDiamondsRectangleY / percent * scaledHeight, toolsUpgradeDiamondsRectangleWidth / percent * scaledWidth, toolsUpgradeDiamondsRectangleHeight / percent * scaledHeight);
    toolsUpgradeTimeRectangle = new Rect(toolsUpgradeTimeRectangleX / percent * scaledWidth, toolsUpgradeTimeRectangleY / percent * scaledHeight, toolsUpgradeTimeRectangleWidth / percent * scaledWidth, toolsUpgradeTimeRectangleHeight / percent * scaledHeight);

    MoneyDiamondsErrorRectangle = new Rect(MoneyDiamondsErrorRectangleX / percent * scaledWidth, MoneyDiamondsErrorRectangleY / percent * scaledHeight, MoneyDiamondsErrorRectangleWidth / percent * scaledWidth, MoneyDiamondsErrorRectangleHeight / percent * scaledHeight);

    upgradeWindowRect = new Rect(upgradeWindowX / percent * scaledWidth, upgradeWindowY / percent * scaledHeight, upgradeWindowWidth / percent * scaledWidth, upgradeWindowHeight / percent * scaledHeight);
    toolsUpgradeInfoTextRectangle = new Rect(toolsUpgradeInfoTextRectangleX / percent * scaledWidth, toolsUpgradeInfoTextRectangleY / percent * scaledHeight, toolsUpgradeInfoTextRectangleWidth / percent * scaledWidth, toolsUpgradeInfoTextRectangleHeight / percent * scaledHeight);

    PlayerInfoButtonRectangle = new Rect(PlayerInfoButtonRectangleX / percent * scaledWidth, PlayerInfoButtonRectangleY / percent * scaledHeight, PlayerInfoButtonRectangleWidth / percent * scaledWidth, PlayerInfoButtonRectangleHeight / percent * scaledHeight);
    PlayerEquipItemsButtonRectangle = new Rect(PlayerEquipItemsButtonRectangleX / percent * scaledWidth, PlayerEquipItemsButtonRectangleY / percent * scaledHeight, PlayerEquipItemsButtonRectangleWidth / percent * scaledWidth, PlayerEquipItemsButtonRectangleHeight / percent * scaledHeight);
    PlayerEquipWeaponsButtonRectangle = new Rect(PlayerEquipWeaponsButtonRectangleX / percent * scaledWidth, PlayerEquipWeaponsButtonRectangleY / percent * scaledHeight, PlayerEquipWeaponsButtonRectangleWidth / percent * scaledWidth, PlayerEquipWeaponsButtonRectangleHeight / percent * scaledHeight);

    errorButtonRectangle = new Rect(errorButtonRectangleX / percent * scaledWidth, errorButtonRectangleY / percent * scaledHeight, errorButtonRectangleWidth / percent * scaledWidth, errorButtonRectangleHeight / percent * scaledHeight);

    // Sets the initial upgrade button texture once the delayed check below has run.
    StartCoroutine(CheckAtStartForCorrectTextureOnUpgradeButton());
  }
  bool checkAtStartForCorrectTextureOnUpgradeButton = true;
  /// <summary>
  /// Waits two seconds before reading playerIsUpgrading, then shows the pressed texture if an
  /// upgrade is running and the normal one otherwise.
  /// </summary>
  IEnumerator CheckAtStartForCorrectTextureOnUpgradeButton()
  {
    yield return new WaitForSeconds(2f);
    if (playerLevelManager.playerIsUpgrading)
    {
      guiSkin.customStyles[0].normal.background = resourcesForGuiTouchScroll.upgradeToolsPressedTexture;
    }
    else
    {
      guiSkin.customStyles[0].normal.background = resourcesForGuiTouchScroll.upgradeToolsTexture;
    }
  }

  /// <summary>
  /// Transforms whose GameObject names are matched against weapon prefab names; the empty default
  /// makes those name searches skip until it is set.
  /// </summary>
  public Transform[] inventoryContents = new Transform[0];

  /// <summary>
  /// Allocates a new array and copies each reference, so the caller's later changes to its array do
  /// not reach this one; the Transforms themselves are shared, and a null argument throws.
  /// </summary>
  void SetActualInventoryContents(Transform[] _inventoryContents)
  {
    inventoryContents = new Transform[_inventoryContents.Length];
    for (int i = 0; i < _inventoryContents.Length; i++)
    {
      inventoryContents[i] = _inventoryContents[i];
    }
  }

  /// <summary>
  /// Read at slot 0 for firearms, slot 1 for melee weapons and slot 2 for the distraction, so the
  /// array needs at least three entries whenever one of those items is owned.
  /// </summary>
  public int[] equippedWeaponsId = new int[0];

  /// <summary>
  /// Copies the IDs, then runs the missing-weapon check, which also reads inventoryContents, so the
  /// inventory should be set before this call.
  /// </summary>
  void SetActualEquippedWeaponsId(int[] _equippedWeaponsId)
  {
    equippedWeaponsId = new int[_equippedWeaponsId.Length];
    for (int i = 0; i < _equippedWeaponsId.Length; i++)
    {
      equippedWeaponsId[i] = _equippedWeaponsId[i];
    }

    CheckIfAllBuyedWeaponIsInInventory();
  }

  /// <summary>
  /// For each owned weapon it looks in the crafting slots, in FinishedObjectID at indexes 2 and 3,
  /// in inventory object names and in the equipped slot. It sends the matching Pick message only
  /// when none of them holds the weapon. Example: PurchasedWeapon[2] = 1, no crafting match, no
  /// "PFB_Weapon_Shotgun" in the inventory and equippedWeaponsId[0] = 1 sends PickWeaponShotgun.
  /// </summary>
  void CheckIfAllBuyedWeaponIsInInventory()
  {
    //Check if all bought weapon is in equip/inventory 
    System.Collections.Generic.List<int> _createObjectsId = new System.Collections.Generic.List<int>();

    // Collects the item IDs of the weapon crafting slots; -1 marks an empty slot and is left out.
    for (int i = 0; i < createItemManager.createSlot_Weapon.Length; i++)
    {
      if (createItemManager.createSlot_Weapon[i].ItemID != -1)
      {
        _createObjectsId.Add(createItemManager.createSlot_Weapon[i].ItemID);
      }
    }

    //Gun 9 mm
    bool gun9mmIsInInventory = false;
    // The purchase count at index 1 pairs with item ID 1 and the prefab name PFB_Weapon_Gun9mm.
    if (purchasedWeaponSave.PurchasedWeapon[1] > 0)
    {
      for (int i = 0; i < _createObjectsId.Count; i++)
      {
        // Once a match is found the remaining comparisons are skipped; the flag ends the same as a
        // plain search.
        if (!gun9mmIsInInventory)
        {
					if (_createObjectsId[i] == 1)
					{
						gun9mmIsInInventory = true;
					}
        }
      }

			// Index 2 or 3 of FinishedObjectID holding this weapon's ID also counts as owned.
			if (createItemManager.FinishedObjectID[2] == 1 || createItemManager.FinishedObjectID[3] == 1)
			{
				gun9mmIsInInventory = true;
			}

      for (int i = 0; i < inventoryContents.Length; i++)
      {
        // Names must match exactly, so an instance named differently, for example with a suffix,
        // is not counted.
        if (inventoryContents[i].gameObject.name == "PFB_Weapon_Gun9mm")
        {
          gun9mmIsInInventory = true;
        }
      }

      if (!gun9mmIsInInventory)
      {
        // Firearms are checked only against equipped slot 0.
        if (equippedWeaponsId[0] == 1)
        {
          gun9mmIsInInventory = true;
        }
      }

      if (!gun9mmIsInInventory)
      {
        // SendMessage uses the default RequireReceiver option, so Unity logs an error if nothing
        // on the target handles PickWeaponGun.
        equipmentInventoryContentSave.SendMessage("PickWeaponGun", PFB_Gun9mm);
      }
    }

    //Shotgun
    bool shotgunIsInInventory = false;
    // Same steps with ID 2 and PFB_Weapon_Shotgun; both firearms share equipped slot 0, so only
    // one of them can be found there.
    if (purchasedWeaponSave.PurchasedWeapon[2] > 0)
    {
      for (int i = 0; i < _createObjectsId.Count; i++)
      {
        if (!shotgunIsInInventory)
        {
					if (_createObjectsId[i] == 2)
					{
						shotgunIsInInventory = true;
					}
        }
      }

			if (createItemManager.FinishedObjectID[2] == 2 || createItemManager.FinishedObjectID[3] == 2)
			{
				shotgunIsInInventory = true;
			}

      for (int i = 0; i < inventoryContents.Length; i++)
      {
        if (inventoryContents[i].gameObject.name == "PFB_Weapon_Shotgun")
        {
          shotgunIsInInventory = true;
        }
      }

      if (!shotgunIsInInventory)
      {
        if (equippedWeaponsId[0] == 2)
        {
          shotgunIsInInventory = true;
        }
      }

      if (!shotgunIsInInventory)
      {
        equipmentInventoryContentSave.SendMessage("PickWeaponShotgun", PFB_Shotgun);
      }
    }

    //Brick
    bool brickIsInInventory = false;
    // Melee weapons use purchase index 3 to 6, and the matching ID and resistance index, starting
    // with the brick at 3.
    if (purchasedWeaponSave.PurchasedWeapon[3] > 0)
    {
      for (int i = 0; i < _createObjectsId.Count; i++)
      {
        if (!brickIsInInventory)
        {
					if (_createObjectsId[i] == 3)
					{
						brickIsInInventory = true;
					}
        }
      }

			if (createItemManager.FinishedObjectID[2] == 3 || createItemManager.FinishedObjectID[3] == 3)
			{
				brickIsInInventory = true;
			}

			// With a resistance of zero or less, the inventory and equipped checks and the re-add
			// are all skipped, so nothing is sent for the brick whatever the crafting checks
			// found.
			if (meleeWeaponResistanceSave.meleeWeaponResistance[3] > 0)
			{
				for (int i = 0; i < inventoryContents.Length; i++)
				{
					if (inventoryContents[i].gameObject.name == "PFB_Weapon_Brick")
					{
						brickIsInInventory = true;
					}
				}

        if (!brickIsInInventory)
        {
          // Melee weapons are checked only against equipped slot 1.
          if (equippedWeaponsId[1] == 3)
          {
            brickIsInInventory = true;
          }
        }

				if (!brickIsInInventory)
				{
					equipmentInventoryContentSave.SendMessage("PickWeaponBrick", PFB_Brick);
				}
			}
    }

    //Plank
    bool plankIsInInventory = false;
    // Plank: ID 4, purchase and resistance index 4, name PFB_Weapon_Plank.
    if (purchasedWeaponSave.PurchasedWeapon[4] > 0)
    {
      for (int i = 0; i < _createObjectsId.Count; i++)
      {
        if (!plankIsInInventory)
        {
					if (_createObjectsId[i] == 4)
					{
						plankIsInInventory = true;
					}
        }
      }

			if (createItemManager.FinishedObjectID[2] == 4 || createItemManager.FinishedObjectID[3] == 4)
			{
				plankIsInInventory = true;
			}

			if (meleeWeaponResistanceSave.meleeWeaponResistance[4] > 0)
			{
				for (int i = 0; i < inventoryContents.Length; i++)
				{
					if (inventoryContents[i].gameObject.name == "PFB_Weapon_Plank")
					{
						plankIsInInventory = true;
					}
				}


        if (!plankIsInInventory)
        {
          if (equippedWeaponsId[1] == 4)
          {
            plankIsInInventory = true;
          }
        }

				if (!plankIsInInventory)
				{
					equipmentInventoryContentSave.SendMessage("PickWeaponPlank", PFB_Plank);
				}
			}
    }

    //Pipe
    bool pipeIsInInventory = false;
    // Pipe: ID 5, purchase and resistance index 5, name PFB_Weapon_Pipe.
    if (purchasedWeaponSave.PurchasedWeapon[5] > 0)
    {
      for (int i = 0; i < _createObjectsId.Count; i++)
      {
        if (!pipeIsInInventory)
        {
					if (_createObjectsId[i] == 5)
					{
						pipeIsInInventory = true;
					}
        }
      }

			if (createItemManager.FinishedObjectID[2] == 5 || createItemManager.FinishedObjectID[3] == 5)
			{
				pipeIsInInventory = true;
			}

			if (meleeWeaponResistanceSave.meleeWeaponResistance[5] > 0)
			{
				for (int i = 0; i < inventoryContents.Length; i++)
				{
					if (inventoryContents[i].gameObject.name == "PFB_Weapon_Pipe")
					{
						pipeIsInInventory = true;
					}
				}


        if (!pipeIsInInventory)
        {
          if (equippedWeaponsId[1] == 5)
          {
            pipeIsInInventory = true;
          }
        }

				if (!pipeIsInInventory)
				{
					equipmentInventoryContentSave.SendMessage("PickWeaponPipe", PFB_Pipe);
				}
			}
    }

    //FireAxe
    bool firaAxeIsInInventory = false;
    // Fire axe: ID 6, purchase and resistance index 6, name PFB_Weapon_FireAxe.
    if (purchasedWeaponSave.PurchasedWeapon[6] > 0)
    {
      for (int i = 0; i < _createObjectsId.Count; i++)
      {
        if (!firaAxeIsInInventory)
        {
					if (_createObjectsId[i] == 6)
					{
						firaAxeIsInInventory = true;
					}
        }
      }

			if (createItemManager.FinishedObjectID[2] == 6 || createItemManager.FinishedObjectID[3] == 6)
			{
				firaAxeIsInInventory = true;
			}

			if (meleeWeaponResistanceSave.meleeWeaponResistance[6] > 0)
			{
				for (int i = 0; i < inventoryContents.Length; i++)
				{
					if (inventoryContents[i].gameObject.name == "PFB_Weapon_FireAxe")
					{
						firaAxeIsInInventory = true;
					}
				}

        if (!firaAxeIsInInventory)
        {
          if (equippedWeaponsId[1] == 6)
          {
            firaAxeIsInInventory = true;
          }
        }

				if (!firaAxeIsInInventory)
				{
					equipmentInventoryContentSave.SendMessage("PickWeaponFireAxe", PFB_FireAxe);
				}
			}
    }

    //Explosvie distraction
    bool explosiveDistractionIsInInventory = false;
    // Unlike the weapons above, this uses the count held by characterEquipmentCheck instead of a
    // purchase record and does not look at crafting slots.
    if (characterEquipmentCheck.distraction7NumberInInventory > 0)
    {
      for (int i = 0; i < inventoryContents.Length; i++)
      {
        if (inventoryContents[i].gameObject.name == "PFB_Weapon_DonaldDistraction")
        {
          explosiveDistractionIsInInventory = true;
        }
      }

      if (!explosiveDistractionIsInInventory)
      {
        // The distraction is checked only against equipped slot 2 with ID 7.
        if (equippedWeaponsId[2] == 7)
        {
          explosiveDistractionIsInInventory = true;
        }
      }

      if (!explosiveDistractionIsInInventory)
      {
        equipmentInventoryContentSave.SendMessage("PickWeaponExplosiveDistraction", PFB_ExplosiveDistraction);
      }
    }
  }

  /// <summary>
  /// Unity can call OnGUI several times a frame, once per GUI event, so the labels, bar values and
  /// button texts below are rebuilt on each call. Windows drawn later in the method are drawn over
  /// earlier ones.
  /// </summary>
  void OnGUI()
  {
    GUI.skin = guiSkin;

    // Compute a scale matrix (depends of the current resolution)
    scale.x = Screen.width / originalWidth;
    // A 1920 by 1280 screen gives a scale of (2, 2, 1), doubling everything drawn after the matrix
    // is set.
    scale.y = Screen.height / originalHeight;
    scale.z = 1;

    Matrix4x4 svMat = GUI.matrix; // save current matrix 
    // Substitute matrix to make all coordinate in "real" resolution
    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

    // A lower GUI.depth puts this script's controls above those of GUI scripts with a higher
    // depth.
    GUI.depth = -1;
    if (equipMenuBar)
    {
      // Each press is passed through PlayButtonOkSound, which plays the allow clip and returns the
      // same bool; the info tab shows the base page, booster list and stat bars and hides both
      // equipment pages.
      if (PlayButtonOkSound(GUIButton.Button(PlayerInfoButtonRectangle, PlayerInfoButtonText, "PlayerInfoButton")))
      {
        showBaseWindow = true;
        menuInventory.SendMessage("ShowItemEquipment", false);
        equipmentPage.SendMessage("ShowWeaponEquipment", false);

        menuInventory.SendMessage("ShowBoosterList", true);
        energyBar.enabled = true;
        mentalHealthBar.enabled = true;
        strengthBar.enabled = true;
      }

      // The items tab shows the item equipment and hides the base page, booster list and stat
      // bars.
      if (PlayButtonOkSound(GUIButton.Button(PlayerEquipItemsButtonRectangle, PlayerEquipItemsButtonText, "PlayerEquipItemsButton")))
      {
        showBaseWindow = false;
        menuInventory.SendMessage("ShowItemEquipment", true);
        equipmentPage.SendMessage("ShowWeaponEquipment", false);

        menuInventory.SendMessage("ShowBoosterList", false);
        energyBar.enabled = false;
        mentalHealthBar.enabled = false;
        strengthBar.enabled = false;
      }

      // Advances the shop tutorial and gives the equipment check fresh melee resistance values
      // before the weapon page is shown.
      if (PlayButtonOkSound(GUIButton.Button(PlayerEquipWeaponsButtonRectangle, PlayerEquipWeaponsButtonText, "PlayerEquipWeaponsButton")))
      {
        //TUTORIAL
        shopTutorialManager.StepDone();

        characterEquipmentCheck.SetMeleeWeaponResistenceList(meleeWeaponResistanceSave.meleeWeaponResistance);
        showBaseWindow = false;
        menuInventory.SendMessage("ShowItemEquipment", false);
        equipmentPage.SendMessage("ShowWeaponEquipment", true);

        menuInventory.SendMessage("ShowBoosterList", false);
        energyBar.enabled = false;
        mentalHealthBar.enabled = false;
        strengthBar.enabled = false;
      }
    }
    if (showBaseWindow)
    {
      GUI.Label(boosterBackgroundRectangle, string.Empty, "BoosterBackground");
      GUI.Label(playerLevelBackgroundRectangle, string.Empty, "PlayerLevelBackground");
      GUI.Label(boosterTitleRectangle, string.Empty, "BoosterTitle");
      GUI.Label(playerLevelRectangle, playerLevelManager.playerLevel.ToString(), "PlayerLevel");
      GUI.Label(playerHealthRectangle, string.Empty, "PlayerHealth");
      GUI.Label(playerStrengthRectangle, string.Empty, "PlayerStrength");
      GUI.Label(playerMentalHealthRectangle, string.Empty, "PlayerMentalHealth");

      // Each stat table is indexed by the current level, so it needs an entry at playerLevel.
      energyBarValue.valueCurrent = playerLevelManager.playerHealthLevel[playerLevelManager.playerLevel];
      strengthBarValue.valueCurrent = playerLevelManager.playerStrengthLevel[playerLevelManager.playerLevel];
      mentalHealthBarValue.valueCurrent = playerLevelManager.playerMentalHealthLevel[playerLevelManager.playerLevel];

      // The backpack text is rebuilt on each call from the level manager's current limits.
      if (languageSelector == "Italian")
      {
        playerLevelDesctiptionText = "Lo zaino può contenere:" + "\n\n" +
          playerLevelManager.maxNumberOfItemBig + " oggetti grandi" + "\n\n" +
          playerLevelManager.maxNumberOfItemSmall + " oggetti piccoli" + "\n\n" +
          playerLevelManager.maxNumberOfChip + " chip celebrali" + "\n";
      }
      else
      {
        playerLevelDesctiptionText = "The backpack can hold:" + "\n\n" +
          playerLevelManager.maxNumberOfItemBig + " big items" + "\n\n" +
          playerLevelManager.maxNumberOfItemSmall + " small items" + "\n\n" +
          playerLevelManager.maxNumberOfChip + " celebral chip" + "\n";
      }

      GUI.Label(playerLevelDescriptionRectangle, playerLevelDesctiptionText, "PlayerLevelDescription");

      // Levels below 3 show the upgrade controls; level 3 or above shows only a completed button
      // that plays the deny clip.
      if (playerLevelManager.playerLevel < 3)
      {
        if (playerLevelManager.playerIsUpgrading)
        {
          // With time cheating detected the button shows "???", which also hides the diamond
          // button below.
          if (getWWWTimeCS.timeCheatingDetected)
          {
            UpgradeButtonText = "???";
          }
          else if (playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Days > 0)
          {
            // Picks the largest nonzero unit: 1 day, 2 h, 5 min gives "1d02h05m".
            UpgradeButtonText = string.Format("{0:0}d{1:00}h{2:00}m", playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Days, playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Hours, playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Minutes);
          }
          else if (playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Hours > 0)
          {
            // With no days, 3 h, 4 min, 9 s gives "03h04m09s".
            UpgradeButtonText = string.Format("{0:00}h{1:00}m{2:00}s", playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Hours, playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Minutes, playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Seconds);
          }
          else if (playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Minutes > 0)
          {
            // With 7 min and 5 s remaining the text is "07m05s".
            UpgradeButtonText = string.Format("{0:00}m{1:00}s", playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Minutes, playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Seconds);
          }
          else if (playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Seconds > 0)
          {
            // With only 9 s remaining the text is "09s".
            UpgradeButtonText = string.Format("{0:00}s", playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.Seconds);
          }
          else
          {
            // Zero remaining time shows "Upgrading", and the diamond button is then hidden.
            UpgradeButtonText = "Upgrading";
          }

          // While upgrading the button only plays the deny clip.
          if (PlayButtonWrongSound(GUIButton.Button(UpgradeButtonRectangle, UpgradeButtonText, "UpgradePlayerButton")))
          {
          }

          // The diamond option depends on the text set above, so it appears only while some time
          // remains and the clock is trusted.
          if (UpgradeButtonText != "Upgrading" && UpgradeButtonText != "???")
          {
            // Diamond price is 1 plus the full diamond cost scaled by the fraction of time left,
            // truncated to int: cost 50 with 1800 of 3600 seconds left gives 1 + 25 = 26, and 1799
            // seconds gives 25.
            if (PlayButtonOkSound(GUIButton.Button(CompleteWithDiamondsButtonRectangle, ((int)(1 + playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeDiamondsCost * playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.TotalSeconds / playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeWaitTimeSeconds)).ToString(), "CompleteWithDiamonds")))
            {
              //Buy with diamonds
              if (playerInformation.totalDiamonds >= (int)(1 + playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeDiamondsCost * playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.TotalSeconds / playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeWaitTimeSeconds))
              {
                // Charges the same formula, then sets boughtWithDiamond, zeroes the remaining time
                // and sets offlineTimer to positive infinity for this level.
                playerInformation.totalDiamonds -= (int)(1 + playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeDiamondsCost * playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime.TotalSeconds / playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeWaitTimeSeconds);
                playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].boughtWithDiamond = true;
                UpgradeButtonText = "Upgrading";
                playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].RemainingTime = TimeSpan.Zero;
                playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].offlineTimer = float.PositiveInfinity;
              }
              else
              {
                // Too few diamonds opens the shop window, which offers the in-app purchase screen.
                ShowMoneyDiamondsErrorWindow(notEnoughDiamonds);
              }
            }
          }
        }
        else
        {
          // Pressing Upgrade shows the pressed texture and opens the confirmation window.
          if (PlayButtonOkSound(GUIButton.Button(UpgradeButtonRectangle, "Upgrade", "UpgradePlayerButton")))
          {
            if (!playerLevelManager.playerIsUpgrading)
            {
              guiSkin.customStyles[0].normal.background = resourcesForGuiTouchScroll.upgradeToolsPressedTexture;
              ShowTwoButtonsWindow_Upgrade();
            }
            else
            {
              ShowErrorWindow(notAllowedIfUpgrading);
            }
          }
        }
      }
      else
      {
        // The completed state plays only the deny clip.
        if (PlayButtonWrongSound(GUIButton.Button(UpgradeButtonRectangle, completedText, "UpgradePlayerButton")))
        {

        }
      }
    }
    // Dismissing the error window returns to the base page.
    if (showErrorButton)
    {
      if (PlayButtonOkSound(GUIButton.Button(errorButtonRectangle, errorButtonText, "ErrorButton")))
      {
        showErrorButton = false;
        showBaseWindow = true;
      }
    }
    // Left button closes the window back to the base page; right button opens the in-app purchase
    // screen through mainScreen and leaves the base page hidden.
    if (showTwoButtonShop)
    {
      GUI.DrawTexture(errorButtonRectangle, resourcesForGuiTouchScroll.noMoneyDiamondsWindowTexture);
      if (PlayButtonOkSound(GUIButton.Button(windowLeftButtonRectangle, string.Empty, null)))
      {
        showTwoButtonShop = false;
        showBaseWindow = true;
      }

      if (PlayButtonOkSound(GUIButton.Button(windowRightButtonRectangle, string.Empty, null)))
      {
        mainScreen.EnterIAP();
        showTwoButtonShop = false;
        showBaseWindow = false;
      }
      GUI.Label(MoneyDiamondsErrorRectangle, MoneyDiamondsErrorText, "MoneyDiamondsErrorWindow");
    }

    if (showSaving)
    {
      if (PlayButtonOkSound(GUIButton.Button(errorButtonRectangle, "Contacting Server", null)))
      {

      }
    }

    // Confirmation window listing the description, money cost and wait time for the current level.
    if (showUpgradeWindow)
    {
      GUI.DrawTexture(upgradeWindowRect, resourcesForGuiTouchScroll.upgradeToolsWindowTexture);

      GUI.Label(toolsUpgradeInfoTextRectangle, upgradePlayerLevelText, "UpgradeToolsDescription");

      // Captions sit half a rectangle higher than their values: a value rect at y 300 with height
      // 40 gets its caption at y 280.
      GUI.Label(new Rect(toolsUpgradeMoneyRectangle.x, toolsUpgradeMoneyRectangle.y - (toolsUpgradeMoneyRectangle.height / 2), toolsUpgradeMoneyRectangle.width, toolsUpgradeMoneyRectangle.height), upgradeToolsCostString, "UpgradeToolsDescription");
      GUI.Label(toolsUpgradeMoneyRectangle, playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeCost.ToString(), "UpgradePlayerMoneyCost");

      GUI.Label(new Rect(toolsUpgradeTimeRectangle.x, toolsUpgradeTimeRectangle.y - (toolsUpgradeTimeRectangle.height / 2), toolsUpgradeTimeRectangle.width, toolsUpgradeTimeRectangle.height), upgradeToolsRequiredTimeString, "UpgradeToolsDescription");
      GUI.Label(toolsUpgradeTimeRectangle, playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeWaitTimeString, "UpgradePlayerWaitTime");

      // The left button cancels and restores the normal upgrade texture.
      if (PlayButtonOkSound(GUIButton.Button(windowLeftButtonRectangle, string.Empty, null)))
      {
        guiSkin.customStyles[0].normal.background = resourcesForGuiTouchScroll.upgradeToolsTexture;
        showUpgradeWindow = false;
        showBaseWindow = true;
      }

      // The right button checks money here, but the money is taken in GetNistTime about 0.01 s
      // later.
      if (PlayButtonOkSound(GUIButton.Button(windowRightButtonRectangle, string.Empty, null)))
      {
        //Upgrade now
        if (playerInformation.totalMoney >= playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeCost)
        {
          if (!playerLevelManager.playerIsUpgrading)
          {
            StartCoroutine(GetNistTime());

            showUpgradeWindow = false;
            showBaseWindow = true;
          }
          else
          {
            guiSkin.customStyles[0].normal.background = resourcesForGuiTouchScroll.upgradeToolsTexture;
            ShowErrorWindow(notAllowedIfUpgrading);
          }
        }
        else
        {
          guiSkin.customStyles[0].normal.background = resourcesForGuiTouchScroll.upgradeToolsTexture;
          // Short of money, the texture is reset and the shop window replaces the upgrade window.
          ShowMoneyDiamondsErrorWindow(notEnoughMoney);
        }
      }
    }
  }

  /// <summary>
  /// Restores the normal upgrade texture and button text; while an upgrade runs OnGUI overwrites
  /// the text again on its next call.
  /// </summary>
  public void ResetUpgradeButton()
  {
    guiSkin.customStyles[0].normal.background = resourcesForGuiTouchScroll.upgradeToolsTexture;
    UpgradeButtonText = "Upgrade";
  }

  /// <summary>
  /// Hides the base page but leaves the other window flags as they are; the error button's press
  /// shows the base page again.
  /// </summary>
  public void ShowErrorWindow(string errorText)
  {
    errorButtonText = errorText;
    showErrorButton = true;

    showBaseWindow = false;
  }

  /// <summary>
  /// Replaces both the base page and the upgrade window with the shop window.
  /// </summary>
  void ShowMoneyDiamondsErrorWindow(string errorText)
  {
    MoneyDiamondsErrorText = errorText;
    showTwoButtonShop = true;

    showBaseWindow = false;

    showUpgradeWindow = false;
  }

  /// <summary>
  /// Opens the confirmation window only when no upgrade is running, and the error window otherwise.
  /// </summary>
  void ShowTwoButtonsWindow_Upgrade()
  {
    if (!playerLevelManager.playerIsUpgrading)
    {
      showUpgradeWindow = true;
      showBaseWindow = false;
    }
    else
    {
      ShowErrorWindow(notAllowedIfUpgrading);
    }
  }

  /// <summary>
  /// Keeps the booster list visible together with the base page.
  /// </summary>
  public void EnableBaseWindow(bool enabled)
  {
    showBaseWindow = enabled;
    menuInventory.SendMessage("ShowBoosterList", enabled);
  }

  /// <summary>
  /// The three stat bars follow the menu bar's visibility.
  /// </summary>
  public void EnableEquipMenuBar(bool enabled)
  {
    equipMenuBar = enabled;
    energyBar.enabled = enabled;
    mentalHealthBar.enabled = enabled;
    strengthBar.enabled = enabled;

    if (!enabled)
    {
    }
  }

  /// <summary>
  /// Lets other scripts read the base page flag without being able to set it.
  /// </summary>
  public bool GetBaseWindowVisibility()
  {
    return showBaseWindow;
  }
  public bool GetEquipMenuBarVisibility()
  {
    return equipMenuBar;
  }

  /// <summary>
  /// Pass-through wrapper so a button call can be wrapped inline; needs an AudioSource on this
  /// GameObject and looks it up on each press.
  /// </summary>
  bool PlayButtonOkSound(bool value)
  {
    if (value)
    {
      GetComponent<AudioSource>().PlayOneShot(resourcesForGuiTouchScroll.allowAudioClip);
    }

    return value;
  }

  /// <summary>
  /// Same as the allow wrapper but plays the deny clip.
  /// </summary>
  bool PlayButtonWrongSound(bool value)
  {
    if (value)
    {
      GetComponent<AudioSource>().PlayOneShot(resourcesForGuiTouchScroll.denyAudioClip);
    }

    return value;
  }

  /// <summary>
  /// Clears playerIsUpgrading_Started, deducts the level's upgrade cost, marks the player as
  /// upgrading and asks getWWWTimeCS for internet time, passing this GameObject. Start and finish
  /// times stay unset until InternetTimeRetrieved sets playerIsUpgrading_Started back to true.
  /// </summary>
  IEnumerator GetNistTime()
  {
    yield return new WaitForSeconds(0.01f);

    //Dismiss save before because it can take a while if it is not get back
    playerLevelManager.playerIsUpgrading_Started = false;

    playerInformation.totalMoney -= playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeCost;

    playerLevelManager.playerIsUpgrading = true;

    getWWWTimeCS.GetInternetTimeForMobile(gameObject);
  }

  /// <summary>
  /// The branch depends on getWWWTimeCS.internetTimeRetrieved, not on the argument; both branches
  /// clear the retrieved and requested flags and start InternetTimeRetrieved.
  /// </summary>
  public void SetActualInternetTime(DateTime _internetTime)
  {
    if(getWWWTimeCS.internetTimeRetrieved)
    {
      dateTime = _internetTime;
      NoInternetTimeConnection = false;
      StartCoroutine(InternetTimeRetrieved());
      getWWWTimeCS.internetTimeRetrieved = false;
      getWWWTimeCS.internetTimeRequested = false;
    }
    else
    {
      // With no retrieved time the stored value is default(DateTime), and NoInternetTimeConnection
      // makes InternetTimeRetrieved use the device clock.
      dateTime = default(DateTime);
      NoInternetTimeConnection = true;
      StartCoroutine(InternetTimeRetrieved());
      getWWWTimeCS.internetTimeRetrieved = false;
      getWWWTimeCS.internetTimeRequested = false;
    }
  }

  /// <summary>
  /// Runs 0.1 s after the time result and stamps the current level's upgrade entry.
  /// </summary>
  IEnumerator InternetTimeRetrieved()
  {
    yield return new WaitForSeconds(0.1f);
    if (!NoInternetTimeConnection)
    {
      if (NoInternetTimeConnection)
      {
        playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].StartTime = DateTime.UtcNow;
        playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].isInternetTime = false;
      }
      else
      {
        playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].StartTime = dateTime;
        playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].isInternetTime = true;
      }

      // Finish time is start plus the wait: a start at 10:00:00 with 3600 seconds gives 11:00:00.
      playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].FinishTime = playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].StartTime.AddSeconds(playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeWaitTimeSeconds);

      //Enable save after the time has been initialized
      playerLevelManager.playerIsUpgrading_Started = true;

      // The save runs after playerIsUpgrading_Started is set again, so it includes the new start
      // and finish times.
      saveGameController.DeleteOldAndSaveGameNow();

      showUpgradeWindow = false;
      showBaseWindow = true;
    }
    else
    {
      if (NoInternetTimeConnection)
      {
        // Without internet time the device UTC clock is used and isInternetTime is set to false.
        playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].StartTime = DateTime.UtcNow;
        playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].isInternetTime = false;
      }
      else
      {
        playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].StartTime = dateTime;
        playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].isInternetTime = true;
      }
      playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].FinishTime = playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].StartTime.AddSeconds(playerLevelManager.upgradePlayerValues[playerLevelManager.playerLevel].upgradeWaitTimeSeconds);

      //Enable save after the time has been initialized
      playerLevelManager.playerIsUpgrading_Started = true;
      // Both branches save and return to the base page in the same way.
      saveGameController.DeleteOldAndSaveGameNow();
      showUpgradeWindow = false;
      showBaseWindow = true;
    }
  }
}
