/*
 * Runs per-frame countdowns in the MainScreen scene for store tool upgrades, active boosters, and
 * item and weapon build slots. Each countdown uses one of two clocks: the UTC clock once it is
 * tied to internet time, or otherwise a per-frame offline counter. When an upgrade or slot
 * countdown runs out, completion waits for an internet time check. GetNistTime asks GetWWWTimeCS
 * for the time, and SetActualInternetTime records the result in CheckInternetConnection and
 * NoInternetConnection, which the completion tests read. Finished objects go into two item and two
 * weapon display positions, tracked by busy flags, FinishedObjectID and free-slot counters, and
 * PickedObjetFromDesktop frees them again. Every state change is followed by
 * saveGameController.DeleteOldAndSaveGameNow.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class CreateItemManager : MonoBehaviour
{

    /// <summary>
    /// Each flag is 0 while its display position is empty and 1 once a finished object has been
    /// placed there. Placement in LateUpdate sets it to 1, and WaitAndCheckFinishedObjectID puts it
    /// back to 0.
    /// </summary>
    public int itemSlot1Busy = 0, itemSlot2Busy = 0, weaponSlot1Busy = 0, weaponSlot2Busy = 0;
    public int MaxTotalSlot = 4;
    /// <summary>
    /// Kept equal to freeFinishedSlot_Item plus freeFinishedSlot_Weapon. It is recomputed after
    /// each placement and incremented directly when a placement is freed; the starting 4 matches 2
    /// plus 2.
    /// </summary>
    public int FreeFinishedTotalSlot = 4;
    public int freeFinishedSlot_Item = 2;
    public int freeFinishedSlot_Weapon = 2;
    /// <summary>
    /// Index 0 and 1 are ItemPosition_01 and _02, index 2 and 3 are WeaponPosition_01 and _02. -1
    /// marks an empty position. On the first frame, the non-negative entries are re-created in
    /// their positions.
    /// </summary>
    public int[] FinishedObjectID = new int[4];
    /// <summary>
    /// Set to true while LateUpdate processes a busy item slot whose time has been set.
    /// </summary>
    public bool itemIsUnderConstruction = false, weaponIsUnderConstruction = false;
    public GameObject GO_GunM9;
    public GameObject GO_Shotgun;
    /// <summary>
    /// Receives the SaveGunAttributes and SaveShotgunAttributes messages when a weapon upgrade
    /// completes. The tag lookup that assigns it runs only on a first frame after the shop tutorial
    /// has ended.
    /// </summary>
    public GameObject EquipmentSaveState;
    /// <summary>
    /// Scratch reference to the InstantiateItem component of whichever display position is being
    /// filled at the moment.
    /// </summary>
    InstantiateItem instantiateItem;

    /// <summary>
    /// Indexes both upgradeItemToolsProperty and createSlot_Item. A completed upgrade increments it
    /// and then writes to the entries at the new value. For the four-entry arrays, it must
    /// therefore be at most 2 when an upgrade finishes.
    /// </summary>
    public int STORE_Level_Item = 1;
    /// <summary>
    /// One entry per store level. Only the entry at STORE_Level_Item is advanced or converted,
    /// using its StartTime, FinishTime, offlineTimer, upgradeWaitTimeSeconds, isInternetTime and
    /// boughtWithDiamond.
    /// </summary>
    public UpgradeToolsPropertyClass[] upgradeItemToolsProperty = new UpgradeToolsPropertyClass[4];
    public bool STORE_ItemTools_IsUpgrading = false;
    /// <summary>
    /// The upgrade countdown runs only while both flags are true. Completion clears
    /// STORE_ItemTools_IsUpgrading and leaves this one as it is.
    /// </summary>
    public bool STORE_ItemTools_IsUpgrading_Started = false;
    public CreateSlotClass[] createSlot_Item = new CreateSlotClass[4];

    public int STORE_Level_Weapon = 1;
    /// <summary>
    /// Weapon counterpart of upgradeItemToolsProperty, indexed by STORE_Level_Weapon under the same
    /// range rule.
    /// </summary>
    public UpgradeToolsPropertyClass[] upgradeWeaponToolsProperty = new UpgradeToolsPropertyClass[4];
    public bool STORE_WeaponTools_IsUpgrading = false;
    public bool STORE_WeaponTools_IsUpgrading_Started = false;
    public CreateSlotClass[] createSlot_Weapon = new CreateSlotClass[4];

    /// <summary>
    /// Cached on the first frame after the tutorial, so that weapon store levels can be synced from
    /// weaponLevels.
    /// </summary>
    GUITouchScroll WeaponShopManager;

    /// <summary>
    /// LateUpdate and ConvertTimerFromOfflineToInternet both walk its PurchasedBoosterList. Nothing
    /// in this class assigns it.
    /// </summary>
    public BoosterSaveState boosterSaveState;

    //internet connection
    public bool NoInternetConnection = false;
    /// <summary>
    /// CheckInternetConnection holds the last retrieved internet time, or DateTime(0) after a
    /// failed check. The completion tests subtract a timer's StartTime from it.
    /// </summary>
    public DateTime CheckInternetConnection, CheckInternetConnectionBooster;
    /// <summary>
    /// Grows by the frame delta while a finished countdown waits for confirmation. Once it passes
    /// WaitTimeForInternetcheck, a request fires and it resets to 0. It is one shared value: with
    /// three waiting countdowns, each adds the delta every frame, so it reaches 2 s in about 0.67
    /// s.
    /// </summary>
    public float timerForInternetcheck;
    public float timerForInternetcheckBooster;
    private GetWWWTimeCS getWWWTimeCS;
    /// <summary>
    /// While true, and while timerForInternetcheck is 0, no request is made.
    /// timerForInternetCheckAgain then counts up to WaitTimeForInternetCheckAgain and clears the
    /// flag. With the defaults, checks run about every 2 s and pause about 10 s after a failure.
    /// </summary>
    public bool checkedAndNoConnectionAvailable;
    public float timerForInternetCheckAgain;
    /// <summary>
    /// Indexed by weapon ItemID. It is raised when a weapon upgrade action completes, and on the
    /// first frame it is copied into the store list wherever it is higher.
    /// </summary>
    public int[] weaponLevels = new int[10]; 
    public float checkInternetIfBuildInOfflineMode;
    /// <summary>
    /// Set only on a first frame after the tutorial. It makes the next SetActualInternetTime
    /// convert offline countdowns, and that call clears it whether or not time was retrieved.
    /// </summary>
    private bool convertOfflineTimerToInternetTimer;
    PlayerLivesManager playerLivesManager;
    SaveGameController saveGameController;
    InGameTutorialSave inGameTutorialSave;
    PurchasedWeaponSave purchasedWeaponSave;
    MeleeWeaponResistanceSave meleeWeaponResistanceSave;

    /// <summary>
    /// Start sets it to true. The first LateUpdate frame in MainScreen consumes it, after that
    /// frame's slot processing.
    /// </summary>
    public bool FirstRun = true;

    DateTime internetTime = new DateTime();
    public float WaitTimeForInternetcheck = 2f;
    public float WaitTimeForInternetCheckAgain = 10f;

    /*Web Server database test version 1.0*/
    private WebAsync webAsync = new WebAsync();
    public List<BuyedObjectWaitingForInternetResponse> buyedObjectWaitingForInternetResponseList = new List<BuyedObjectWaitingForInternetResponse>();
    /*Web Server database test version 1.0*/

    void Start()
    {
        // The lookups need the objects tagged UsefullScripts and PlayerInformation to exist with
        // these components. FindGameObjectWithTag returns null when no object has the tag, and the
        // chained GetComponent would then throw.
        saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
        FirstRun = true;

        getWWWTimeCS = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GetWWWTimeCS>();
        // Registers this GameObject with GetWWWTimeCS. GetNistTime also passes gameObject when it
        // asks for the time.
        getWWWTimeCS.RegisterForRetrieveInternetTime(gameObject);

        playerLivesManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLivesManager>();
        inGameTutorialSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<InGameTutorialSave>();
        purchasedWeaponSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PurchasedWeaponSave>();
        meleeWeaponResistanceSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<MeleeWeaponResistanceSave>();
    }

    /// <summary>
    /// The sections run in this order: item upgrade, boosters, weapon upgrade, item slots, weapon
    /// slots, then the first-run restore or reset. All of them share the internet-check timers and
    /// flags.
    /// </summary>
    void LateUpdate()
    {
        // Application.loadedLevelName is the name of the loaded scene. In any other scene no
        // countdown advances, so offline counters stop there.
        if (Application.loadedLevelName == "MainScreen")
        {
            //TOOLS
            //ITEMS UPGRADE
            if (STORE_ItemTools_IsUpgrading && STORE_ItemTools_IsUpgrading_Started)
            {
                // For an internet-timed upgrade, the remaining time is FinishTime minus the
                // current UTC time. A diamond purchase leaves RemainingTime as it was.
                if (upgradeItemToolsProperty[STORE_Level_Item].isInternetTime)
                {
                    if (!upgradeItemToolsProperty[STORE_Level_Item].boughtWithDiamond)
                    {
                        upgradeItemToolsProperty[STORE_Level_Item].RemainingTime = upgradeItemToolsProperty[STORE_Level_Item].FinishTime - DateTime.UtcNow;
                    }
                }
                else
                {
                    if (!upgradeItemToolsProperty[STORE_Level_Item].boughtWithDiamond)
                    {
                        // The offline remaining time is FinishTime minus (StartTime plus
                        // offlineTimer), and offlineTimer then grows by the frame delta. Example:
                        // with a 5-minute span and offlineTimer 120, the remaining time is 180 s.
                        upgradeItemToolsProperty[STORE_Level_Item].RemainingTime = upgradeItemToolsProperty[STORE_Level_Item].FinishTime - upgradeItemToolsProperty[STORE_Level_Item].StartTime.AddSeconds(upgradeItemToolsProperty[STORE_Level_Item].offlineTimer);
                        upgradeItemToolsProperty[STORE_Level_Item].offlineTimer += Time.deltaTime;
                    }
                }

                // The countdown counts as run out when the remaining time is negative, or when
                // offlineTimer exceeds the remaining seconds. For an offline 300 s upgrade, the
                // second test passes once offlineTimer goes past about 150 s. Completion still
                // needs the internet test below.
                if (upgradeItemToolsProperty[STORE_Level_Item].RemainingTime.CompareTo(TimeSpan.Zero) == -1 || upgradeItemToolsProperty[STORE_Level_Item].offlineTimer > upgradeItemToolsProperty[STORE_Level_Item].RemainingTime.TotalSeconds)
                {
                    // Back-off path: the last check found no connection, so counting toward a
                    // retry replaces new requests until WaitTimeForInternetCheckAgain has passed.
                    if (checkedAndNoConnectionAvailable && timerForInternetcheck == 0)
                    {
                        timerForInternetCheckAgain += Time.deltaTime;
                        if (timerForInternetCheckAgain > WaitTimeForInternetCheckAgain)
                        {
                            checkedAndNoConnectionAvailable = false;
                            timerForInternetCheckAgain = 0;
                        }
                    }
                    else
                    {
                        timerForInternetcheck += Time.deltaTime;
                        if (timerForInternetcheck > WaitTimeForInternetcheck)
                        {
                            // GetNistTime waits one frame and does not send a second request while
                            // one is already pending.
                            StartCoroutine(GetNistTime());
                            timerForInternetcheck = 0;
                        }

                        // A missing connection puts checks into back-off unless the upgrade was
                        // bought with diamonds; diamond upgrades complete without a connection.
                        if (NoInternetConnection && !upgradeItemToolsProperty[STORE_Level_Item].boughtWithDiamond)
                        {
                            checkedAndNoConnectionAvailable = true;
                            timerForInternetCheckAgain = 0;
                        }
                        else if ((float)CheckInternetConnection.Subtract(upgradeItemToolsProperty[STORE_Level_Item].StartTime).TotalSeconds + 60 > upgradeItemToolsProperty[STORE_Level_Item].upgradeWaitTimeSeconds || upgradeItemToolsProperty[STORE_Level_Item].boughtWithDiamond)
                        {
                            // Stops the upgrade countdown and resets the upgrade button on the
                            // item shop's GUITouchScroll before the level changes.
                            STORE_ItemTools_IsUpgrading = false;
                            GameObject.Find("Shop_ItemScrollBar").GetComponent<GUITouchScroll>().ResetUpgradeButton();
                            upgradeItemToolsProperty[STORE_Level_Item].isInternetTime = false;

                            // The level is raised first, so the lines below act on the next
                            // level's entries. For example, going from 1 to 2 frees
                            // createSlot_Item[2] and clears upgradeItemToolsProperty[2].
                            STORE_Level_Item++;

                            createSlot_Item[STORE_Level_Item].ItemIcon = createSlot_Item[STORE_Level_Item].SlotIconFree;
                            // Clears the next level's upgrade entry, so a later upgrade starts
                            // with zeroed times and counter.
                            upgradeItemToolsProperty[STORE_Level_Item].StartTime = new DateTime();
                            upgradeItemToolsProperty[STORE_Level_Item].FinishTime = new DateTime();
                            upgradeItemToolsProperty[STORE_Level_Item].RemainingTime = TimeSpan.Zero;
                            upgradeItemToolsProperty[STORE_Level_Item].offlineTimer = 0;
                            saveGameController.DeleteOldAndSaveGameNow();
                        }
                    }
                }
            }

            //BOOSTERS
            for (int j = 0; j < boosterSaveState.PurchasedBoosterList.Length; j++)
            {
                if (boosterSaveState.PurchasedBoosterList[j].isUsedNow)
                {
                    if (boosterSaveState.PurchasedBoosterList[j].isInternetTime)
                    {
                        // For an internet-timed booster, the remaining time is updated only while
                        // FinishTime minus now is less than its full WaitingTime. Example:
                        // WaitingTime 3600 s and FinishTime 3700 s away sets isSospended and
                        // leaves RemainingTime unchanged.
                        if (boosterSaveState.PurchasedBoosterList[j].FinishTime - System.DateTime.UtcNow < System.TimeSpan.FromSeconds(boosterSaveState.PurchasedBoosterList[j].WaitingTime))
                        {
                            boosterSaveState.PurchasedBoosterList[j].RemainingTime = boosterSaveState.PurchasedBoosterList[j].FinishTime - System.DateTime.UtcNow;
                            boosterSaveState.PurchasedBoosterList[j].isSospended = false;
                        }
                        else
                        {
                            boosterSaveState.PurchasedBoosterList[j].isSospended = true;
                        }
                    }
                    else
                    {
                        // Offline booster: same formula as the offline upgrade, with offlineTimer
                        // growing by the frame delta.
                        boosterSaveState.PurchasedBoosterList[j].RemainingTime = boosterSaveState.PurchasedBoosterList[j].FinishTime - boosterSaveState.PurchasedBoosterList[j].StartTime.AddSeconds(boosterSaveState.PurchasedBoosterList[j].offlineTimer);
                        boosterSaveState.PurchasedBoosterList[j].offlineTimer += UnityEngine.Time.deltaTime;
                    }

                    // A negative remaining time empties the entry, setting id to -1, name to empty
                    // and the times to MinValue, and then saves.
                    if (boosterSaveState.PurchasedBoosterList[j].RemainingTime.CompareTo(TimeSpan.Zero) == -1)
                    {
                        boosterSaveState.PurchasedBoosterList[j].isInternetTime = false;
                        boosterSaveState.PurchasedBoosterList[j].id = -1;
                        boosterSaveState.PurchasedBoosterList[j].isUsedNow = false;
                        boosterSaveState.PurchasedBoosterList[j].name = string.Empty;
                        boosterSaveState.PurchasedBoosterList[j].StartTime = System.DateTime.MinValue;
                        boosterSaveState.PurchasedBoosterList[j].FinishTime = System.DateTime.MinValue;
                        boosterSaveState.PurchasedBoosterList[j].RemainingTime = System.TimeSpan.Zero;
                        boosterSaveState.PurchasedBoosterList[j].offlineTimer = 0;
                        saveGameController.DeleteOldAndSaveGameNow();
                    }
                }
            }

            //WEAPONS UPGRADE
            if (STORE_WeaponTools_IsUpgrading && STORE_WeaponTools_IsUpgrading_Started)
            {
                if (upgradeWeaponToolsProperty[STORE_Level_Weapon].isInternetTime)
                {
                    if (!upgradeWeaponToolsProperty[STORE_Level_Weapon].boughtWithDiamond)
                    {
                        upgradeWeaponToolsProperty[STORE_Level_Weapon].RemainingTime = upgradeWeaponToolsProperty[STORE_Level_Weapon].FinishTime - DateTime.UtcNow;
                    }
                }
                else
                {
                    if (!upgradeWeaponToolsProperty[STORE_Level_Weapon].boughtWithDiamond)
                    {
                        upgradeWeaponToolsProperty[STORE_Level_Weapon].RemainingTime = upgradeWeaponToolsProperty[STORE_Level_Weapon].FinishTime - upgradeWeaponToolsProperty[STORE_Level_Weapon].StartTime.AddSeconds(upgradeWeaponToolsProperty[STORE_Level_Weapon].offlineTimer);
                        upgradeWeaponToolsProperty[STORE_Level_Weapon].offlineTimer += Time.deltaTime;
                    }
                }

                if (upgradeWeaponToolsProperty[STORE_Level_Weapon].RemainingTime.CompareTo(TimeSpan.Zero) == -1 || upgradeWeaponToolsProperty[STORE_Level_Weapon].offlineTimer > upgradeWeaponToolsProperty[STORE_Level_Weapon].RemainingTime.TotalSeconds)
                {
                    if (checkedAndNoConnectionAvailable && timerForInternetcheck == 0)
                    {
                        timerForInternetCheckAgain += Time.deltaTime;
                        if (timerForInternetCheckAgain > WaitTimeForInternetCheckAgain)
                        {
                            checkedAndNoConnectionAvailable = false;
                            timerForInternetCheckAgain = 0;
                        }
                    }
                    else
                    {
                        timerForInternetcheck += Time.deltaTime;
                        if (timerForInternetcheck > WaitTimeForInternetcheck)
                        {
                            StartCoroutine(GetNistTime());
                            timerForInternetcheck = 0;
                        }

                        if (NoInternetConnection && !upgradeWeaponToolsProperty[STORE_Level_Weapon].boughtWithDiamond)
                        {
                            checkedAndNoConnectionAvailable = true;
                            timerForInternetCheckAgain = 0;
                        }
                        else if ((float)CheckInternetConnection.Subtract(upgradeWeaponToolsProperty[STORE_Level_Weapon].StartTime).TotalSeconds + 60 > upgradeWeaponToolsProperty[STORE_Level_Weapon].upgradeWaitTimeSeconds || upgradeWeaponToolsProperty[STORE_Level_Weapon].boughtWithDiamond)
                        {
                            STORE_WeaponTools_IsUpgrading = false;
                            GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>().ResetUpgradeButton();
                            upgradeWeaponToolsProperty[STORE_Level_Weapon].isInternetTime = false;

                            STORE_Level_Weapon++;

                            createSlot_Weapon[STORE_Level_Weapon].ItemIcon = createSlot_Weapon[STORE_Level_Weapon].SlotIconFree;
                            upgradeWeaponToolsProperty[STORE_Level_Weapon].StartTime = new DateTime();
                            upgradeWeaponToolsProperty[STORE_Level_Weapon].FinishTime = new DateTime();
                            upgradeWeaponToolsProperty[STORE_Level_Weapon].RemainingTime = TimeSpan.Zero;
                            upgradeWeaponToolsProperty[STORE_Level_Weapon].offlineTimer = 0;
                            saveGameController.DeleteOldAndSaveGameNow();
                        }
                    }
                }
            }

            // Each item slot is handled in one of three states. A busy slot with a set time counts
            // down and completes. A busy slot without a set time is skipped. An idle slot gets its
            // icon once.
            foreach (CreateSlotClass item in createSlot_Item)
            {
                if (item.isBusy)
                {
                    // Internet-timed slots update their remaining time even when bought with
                    // diamonds. Offline diamond slots keep their stored RemainingTime.
                    if (item.isTimeSetted)
                    {
                        itemIsUnderConstruction = true;
                        if (item.isInternetTime)
                        {
                            item.RemainingTime = item.FinishTime - DateTime.UtcNow;
                        }
                        else
                        {
                            if (!item.boughtWithDiamonds)
                            {
                                item.RemainingTime = item.FinishTime - item.StartTime.AddSeconds(item.offlineTimer);
                                item.offlineTimer += Time.deltaTime;
                            }
                        }

                        if (item.RemainingTime.CompareTo(TimeSpan.Zero) == -1 || item.offlineTimer > item.RemainingTime.TotalSeconds)
                        {
                            item.isReady = true;
                            if (item.ItemIcon == null)
                            {
                                // The icon comes from the item shop's STORE_itemList at ItemID, so
                                // ItemID must be a valid index there while the slot is busy.
                                item.ItemIcon = GameObject.Find("Shop_ItemScrollBar").GetComponent<GUITouchScroll>().STORE_itemList[item.ItemID].icon;
                            }

                            // check internet for mobile
                            if (checkedAndNoConnectionAvailable && timerForInternetcheck == 0)
                            {
                                timerForInternetCheckAgain += Time.deltaTime;
                                if (timerForInternetCheckAgain > WaitTimeForInternetCheckAgain)
                                {
                                    checkedAndNoConnectionAvailable = false;
                                    timerForInternetCheckAgain = 0;
                                }
                            }
                            else
                            {
                                timerForInternetcheck += Time.deltaTime;
                                if (timerForInternetcheck > WaitTimeForInternetcheck)
                                {
                                    StartCoroutine(GetNistTime());
                                    timerForInternetcheck = 0;
                                }

                                if (NoInternetConnection && !item.boughtWithDiamonds)
                                {
                                    checkedAndNoConnectionAvailable = true;
                                    timerForInternetCheckAgain = 0;
                                }
                                else if ((float)CheckInternetConnection.Subtract(item.StartTime).TotalSeconds + 60 > item.BuildWaitingTime || item.boughtWithDiamonds)
                                {
                                    // If both item positions are occupied, the slot stays busy and
                                    // ready and is re-tested every frame until
                                    // WaitAndCheckFinishedObjectID frees a position.
                                    if (itemSlot1Busy == 0 || itemSlot2Busy == 0)
                                    {
                                        // The slot is reset to free before placement. ItemID is
                                        // kept until after the object has been instantiated.
                                        item.isBusy = false;
                                        item.isReady = false;
                                        item.ItemIcon = item.SlotIconFree;
                                        item.isInternetTime = false;
                                        item.boughtWithDiamonds = false;
                                        item.BuildWaitingTime = 0;
                                        item.StartTime = new DateTime();
                                        item.FinishTime = new DateTime();
                                        item.RemainingTime = TimeSpan.Zero;
                                        item.offlineTimer = 0;
                                        // actionSelector 0 places the finished item. Other values
                                        // skip placement, and the counters below change either
                                        // way.
                                        if (item.actionSelector == 0)
                                        {
                                            // Position 01 is filled first. The matching
                                            // FinishedObjectID entry lets the first-frame restore
                                            // re-create the object later.
                                            if (itemSlot1Busy == 0)
                                            {
                                                instantiateItem = GameObject.Find("ItemPosition_01").GetComponent<InstantiateItem>();
                                                FinishedObjectID[0] = item.ItemID;
                                                itemSlot1Busy = 1;
                                            }
                                            else if (itemSlot2Busy == 0)
                                            {
                                                instantiateItem = GameObject.Find("ItemPosition_02").GetComponent<InstantiateItem>();
                                                FinishedObjectID[1] = item.ItemID;
                                                itemSlot2Busy = 1;
                                            }
                                            instantiateItem.InstantiateItemNow(item.ItemID);
                                        }

                                        // An ItemID of -1 marks the slot as holding nothing.
                                        item.ItemID = -1;

                                        // Example: two free item positions become 1 after a
                                        // placement, and the total becomes 1 + 2 = 3.
                                        freeFinishedSlot_Item = freeFinishedSlot_Item - 1;
                                        FreeFinishedTotalSlot = freeFinishedSlot_Item + freeFinishedSlot_Weapon;

                                        saveGameController.DeleteOldAndSaveGameNow();
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (item.ItemIcon == null)
                            {
                                item.ItemIcon = GameObject.Find("Shop_ItemScrollBar").GetComponent<GUITouchScroll>().STORE_itemList[item.ItemID].icon;
                            }
                        }
                    }
                }
                else
                {
                    if (item.ItemIcon == null)
                    {
                        // An idle slot is usable once the store level reaches its SlotLevel.
                        // Example: store level 1 with SlotLevel 2 shows SlotIconBlocked.
                        if (STORE_Level_Item >= item.SlotLevel)
                        {
                            item.ItemIcon = item.SlotIconFree;
                        }
                        else
                        {
                            item.ItemIcon = item.SlotIconBlocked;
                        }

                        // Only runs while the icon is still unset, and restarts the shared request
                        // timer.
                        timerForInternetcheck = 0;
                    }
                }//end if else busy
            }

            //Check For Weapon Create
            foreach (CreateSlotClass weapon in createSlot_Weapon)
            {
                // While the shop tutorial is not over, only diamond-bought busy weapons are
                // handled. They complete immediately, with no countdown or internet check, and
                // other busy weapons are left untouched. After the tutorial, weapons follow the
                // timed flow used for items.
                if (!inGameTutorialSave.shopTutorialIsEnded)
                {
                    if (weapon.isBusy)
                    {
                        if (weapon.boughtWithDiamonds)
                        {
                            // The free-position test also guards upgrades, so an upgrade waits
                            // while both weapon positions are occupied, even though it places
                            // nothing.
                            if (weaponSlot1Busy == 0 || weaponSlot2Busy == 0)
                            {
                                weapon.isBusy = false;
                                weapon.isReady = false;
                                weapon.ItemIcon = weapon.SlotIconFree;
                                weapon.isInternetTime = false;
                                weapon.boughtWithDiamonds = false;
                                weapon.BuildWaitingTime = 0;
                                weapon.StartTime = new DateTime();
                                weapon.FinishTime = new DateTime();
                                weapon.RemainingTime = TimeSpan.Zero;
                                weapon.offlineTimer = 0;
                                // actionSelector 0 places the weapon and asks the weapon shop to
                                // refresh its values. Any other value is an upgrade of weapon
                                // ItemID.
                                if (weapon.actionSelector == 0)
                                {
                                    if (weaponSlot1Busy == 0)
                                    {
                                        instantiateItem = GameObject.Find("WeaponPosition_01").GetComponent<InstantiateItem>();
                                        FinishedObjectID[2] = weapon.ItemID;
                                        weaponSlot1Busy = 1;
                                    }

                                    else if (weaponSlot2Busy == 0)
                                    {
                                        instantiateItem = GameObject.Find("WeaponPosition_02").GetComponent<InstantiateItem>();
                                        FinishedObjectID[3] = weapon.ItemID;
                                        weaponSlot2Busy = 1;
                                    }
                                    instantiateItem.InstantiateWeaponNow(weapon.ItemID);
                                    GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>().SendMessage("RefreshWeaponValues", weapon.ItemID);
                                }
                                else
                                {
                                    GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>().SendMessage("UpgradeWeaponLevel", weapon.ItemID);
                                    if (weapon.ItemID == 1)
                                    {
                                        // weaponLevels[ItemID] + 1 is the level reached by this
                                        // upgrade, sent before the array is incremented. Only
                                        // ItemID 1 and 2 send an attribute save.
                                        EquipmentSaveState.SendMessage("SaveGunAttributes", weaponLevels[weapon.ItemID] + 1);
                                    }
                                    else if (weapon.ItemID == 2)
                                    {
                                        EquipmentSaveState.SendMessage("SaveShotgunAttributes", weaponLevels[weapon.ItemID] + 1);
                                    }
                                    // The increment here and the decrement below cancel out for
                                    // upgrades. Example: 2 becomes 3 and then 2 again. A placement
                                    // lowers the count from 2 to 1.
                                    freeFinishedSlot_Weapon++;
                                    weaponLevels[weapon.ItemID]++;
                                }

                                weapon.ItemID = -1;

                                freeFinishedSlot_Weapon = freeFinishedSlot_Weapon - 1;
                                FreeFinishedTotalSlot = freeFinishedSlot_Item + freeFinishedSlot_Weapon;

                                saveGameController.DeleteOldAndSaveGameNow();
                            }
                        }
                    }
                    else
                    {
                        if (weapon.ItemIcon == null)
                        {
                            if (STORE_Level_Weapon >= weapon.SlotLevel)
                            {
                                weapon.ItemIcon = weapon.SlotIconFree;
                            }
                            else
                            {
                                weapon.ItemIcon = weapon.SlotIconBlocked;
                            }

                            timerForInternetcheck = 0;
                        }
                    }
                }
                else
                {
                    // After the tutorial, a weapon follows the same countdown as an item slot. One
                    // difference: an internet-timed weapon bought with diamonds keeps its stored
                    // RemainingTime.
                    if (weapon.isBusy)
                    {
                        if (weapon.isTimeSetted)
                        {
                            if (weapon.isInternetTime)
                            {
                                if (!weapon.boughtWithDiamonds)
                                {
                                    weapon.RemainingTime = weapon.FinishTime - DateTime.UtcNow;
                                }
                            }
                            else
                            {
                                if (!weapon.boughtWithDiamonds)
                                {
                                    weapon.RemainingTime = weapon.FinishTime - weapon.StartTime.AddSeconds(weapon.offlineTimer);
                                    weapon.offlineTimer += Time.deltaTime;
                                }
                            }

                            if (weapon.RemainingTime.CompareTo(TimeSpan.Zero) == -1 || weapon.offlineTimer > weapon.RemainingTime.TotalSeconds)
                            {
                                weapon.isReady = true;
                                if (weapon.ItemIcon == null)
                                {
                                    weapon.ItemIcon = GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>().STORE_itemList[weapon.ItemID].icon;
                                }

                                // check internet for mobile
                                if (checkedAndNoConnectionAvailable && timerForInternetcheck == 0)
                                {
                                    timerForInternetCheckAgain += Time.deltaTime;
                                    if (timerForInternetCheckAgain > WaitTimeForInternetCheckAgain)
                                    {
                                        checkedAndNoConnectionAvailable = false;
                                        timerForInternetCheckAgain = 0;
                                    }
                                }
                                else
                                {
                                    timerForInternetcheck += Time.deltaTime;
                                    if (timerForInternetcheck > WaitTimeForInternetcheck)
                                    {
                                        StartCoroutine(GetNistTime());
                                        timerForInternetcheck = 0;
                                    }

                                    if (NoInternetConnection && !weapon.boughtWithDiamonds)
                                    {
                                    }
                                    else if ((float)CheckInternetConnection.Subtract(weapon.StartTime).TotalSeconds + 60 > weapon.BuildWaitingTime || weapon.boughtWithDiamonds)
                                    {
                                        if (weaponSlot1Busy == 0 || weaponSlot2Busy == 0)
                                        {
                                            weapon.isBusy = false;
                                            weapon.isReady = false;
                                            weapon.ItemIcon = weapon.SlotIconFree;
                                            weapon.isInternetTime = false;
                                            weapon.boughtWithDiamonds = false;
                                            weapon.BuildWaitingTime = 0;
                                            weapon.StartTime = new DateTime();
                                            weapon.FinishTime = new DateTime();
                                            weapon.RemainingTime = TimeSpan.Zero;
                                            weapon.offlineTimer = 0;
                                            if (weapon.actionSelector == 0)
                                            {
                                                if (weaponSlot1Busy == 0)
                                                {
                                                    instantiateItem = GameObject.Find("WeaponPosition_01").GetComponent<InstantiateItem>();
                                                    FinishedObjectID[2] = weapon.ItemID;
                                                    weaponSlot1Busy = 1;
                                                }

                                                else if (weaponSlot2Busy == 0)
                                                {
                                                    instantiateItem = GameObject.Find("WeaponPosition_02").GetComponent<InstantiateItem>();
                                                    FinishedObjectID[3] = weapon.ItemID;
                                                    weaponSlot2Busy = 1;
                                                }
                                                instantiateItem.InstantiateWeaponNow(weapon.ItemID);
                                                GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>().SendMessage("RefreshWeaponValues", weapon.ItemID);
                                            }
                                            else
                                            {
                                                // Same upgrade handling as the tutorial branch: shop
                                                // level message, attribute save for ItemID 1 or 2,
                                                // then weaponLevels raised.
                                                GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>().SendMessage("UpgradeWeaponLevel", weapon.ItemID);
                                                if (weapon.ItemID == 1)
                                                {
                                                    EquipmentSaveState.SendMessage("SaveGunAttributes", weaponLevels[weapon.ItemID] + 1);
                                                }
                                                else if (weapon.ItemID == 2)
                                                {
                                                    EquipmentSaveState.SendMessage("SaveShotgunAttributes", weaponLevels[weapon.ItemID] + 1);
                                                }
                                                freeFinishedSlot_Weapon++;
                                                weaponLevels[weapon.ItemID]++;
                                            }

                                            weapon.ItemID = -1;

                                            freeFinishedSlot_Weapon = freeFinishedSlot_Weapon - 1;
                                            FreeFinishedTotalSlot = freeFinishedSlot_Item + freeFinishedSlot_Weapon;

                                            saveGameController.DeleteOldAndSaveGameNow();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (weapon.ItemIcon == null)
                                {
                                    weapon.ItemIcon = GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>().STORE_itemList[weapon.ItemID].icon;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (weapon.ItemIcon == null)
                        {
                            if (STORE_Level_Weapon >= weapon.SlotLevel)
                            {
                                weapon.ItemIcon = weapon.SlotIconFree;
                            }
                            else
                            {
                                weapon.ItemIcon = weapon.SlotIconBlocked;
                            }

                            timerForInternetcheck = 0;
                        }
                    }
                }
            }

            // Runs once, on the first MainScreen frame, after that frame's slot processing.
            if (FirstRun == true)
            {
                FirstRun = false;
                // After the tutorial, the saved state is restored. Placed objects are re-created,
                // weapon store levels are synced, and one time request converts offline
                // countdowns.
                if (inGameTutorialSave.shopTutorialIsEnded)
                {
                    // Each index maps to a fixed position, matching the FinishedObjectID layout.
                    // Entries of -1 are skipped.
                    for (int i = 0; i < FinishedObjectID.Length; i++)
                    {
                        if (FinishedObjectID[i] != -1)
                        {
                            if (i == 0)
                            {
                                instantiateItem = GameObject.Find("ItemPosition_01").GetComponent<InstantiateItem>();
                                instantiateItem.InstantiateItemNow(FinishedObjectID[i]);
                            }
                            else if (i == 1)
                            {
                                instantiateItem = GameObject.Find("ItemPosition_02").GetComponent<InstantiateItem>();
                                instantiateItem.InstantiateItemNow(FinishedObjectID[i]);
                            }
                            else if (i == 2)
                            {
                                instantiateItem = GameObject.Find("WeaponPosition_01").GetComponent<InstantiateItem>();
                                instantiateItem.InstantiateWeaponNow(FinishedObjectID[i]);
                            }
                            else if (i == 3)
                            {
                                instantiateItem = GameObject.Find("WeaponPosition_02").GetComponent<InstantiateItem>();
                                instantiateItem.InstantiateWeaponNow(FinishedObjectID[i]);
                            }
                            instantiateItem = null;
                        }
                    }

                    GO_GunM9 = GameObject.Find("GO_GunM9");
                    GO_Shotgun = GameObject.Find("GO_Shotgun");
                    EquipmentSaveState = GameObject.FindGameObjectWithTag("EquipInventoryContentForSave");

                    WeaponShopManager = GameObject.Find("Shop_WeaponScrollBar").GetComponent<GUITouchScroll>();
                    // weaponLevels has 10 entries, so STORE_itemList must not be longer. The
                    // levelDriven arrays need an entry at each resulting level. Example:
                    // weaponLevels[1] = 3 with store level 1 sets level 3 and cost
                    // levelDrivenCost[3].
                    for (int i = 0; i < WeaponShopManager.STORE_itemList.Length; i++)
                    {
                        if (weaponLevels[i] > WeaponShopManager.STORE_itemList[i].level)
                        {
                            WeaponShopManager.STORE_itemList[i].level = weaponLevels[i];
                            WeaponShopManager.STORE_itemList[i].cost = WeaponShopManager.STORE_itemList[i].levelDrivenCost[WeaponShopManager.STORE_itemList[i].level];
                            WeaponShopManager.STORE_itemList[i].buildWaitTimeSecondsFloat = WeaponShopManager.STORE_itemList[i].levelDrivenWaitTimeSecondFloat[WeaponShopManager.STORE_itemList[i].level];
                            WeaponShopManager.STORE_itemList[i].buildWaitTimeString = WeaponShopManager.STORE_itemList[i].levelDrivenWaitTimeSecondString[WeaponShopManager.STORE_itemList[i].level];
                            WeaponShopManager.STORE_itemList[i].meleeResistance = WeaponShopManager.STORE_itemList[i].levelDrivenMeleeResistance[WeaponShopManager.STORE_itemList[i].level];
                        }
                    }

                    // The flag makes the response to this request rebase every offline countdown
                    // on internet time.
                    internetTime = new DateTime();
                    convertOfflineTimerToInternetTimer = true;
                    StartCoroutine(GetNistTime());
                }
                else
                {
                    // Before the tutorial has ended, placed objects, weapon slots, the busy flags
                    // and the counters are reset. The counters go back to 2, 2 and 4. Item slots
                    // are kept.
                    for (int i = 0; i < FinishedObjectID.Length; i++)
                    {
                        FinishedObjectID[i] = -1;
                    }

                    foreach (CreateSlotClass weapon in createSlot_Weapon)
                    {
                        weapon.isBusy = false;
                        weapon.isReady = false;
                        weapon.isInternetTime = false;
                        weapon.boughtWithDiamonds = false;
                        weapon.BuildWaitingTime = 0;
                        weapon.StartTime = new DateTime();
                        weapon.FinishTime = new DateTime();
                        weapon.RemainingTime = TimeSpan.Zero;
                        weapon.offlineTimer = 0;
                        weapon.ItemID = -1;
                    }
                    // Runs after the weapon slots are cleared, so each of them gets its free or
                    // blocked icon.
                    SetEmptyIconOnSlot();

                    itemSlot1Busy = 0;
                    itemSlot2Busy = 0;
                    weaponSlot1Busy = 0;
                    weaponSlot2Busy = 0;
                    freeFinishedSlot_Weapon = 2;
                    freeFinishedSlot_Item = 2;
                    FreeFinishedTotalSlot = freeFinishedSlot_Item + freeFinishedSlot_Weapon;
                    // Purchased weapons and their resistance and stun data are reset as well, and
                    // the reset state is saved.
                    purchasedWeaponSave.ResetAllPurchasedWeapons();
                    meleeWeaponResistanceSave.ResetAllPurchasedResistanceAndStunTime();
                    saveGameController.DeleteOldAndSaveGameNow();
                }
            }
        }
    }

    /// <summary>
    /// The one-second delay gives a picked-up object time to leave its position before the child
    /// counts are read.
    /// </summary>
    public void PickedObjetFromDesktop()
    {
        StartCoroutine(WaitAndCheckFinishedObjectID(1f));
    }

    IEnumerator WaitAndCheckFinishedObjectID(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // A position marked busy but with no child object has been emptied, so it is freed.
        // Example: freeFinishedSlot_Item 0 and total 2 become 1 and 3. The save runs even when
        // nothing changed.
        if (itemSlot1Busy > 0 && GameObject.Find("ItemPosition_01").transform.childCount <= 0)
        {
            FinishedObjectID[0] = -1;
            itemSlot1Busy = 0;
            freeFinishedSlot_Item++;
            FreeFinishedTotalSlot++;
        }
        if (itemSlot2Busy > 0 && GameObject.Find("ItemPosition_02").transform.childCount <= 0)
        {
            FinishedObjectID[1] = -1;
            itemSlot2Busy = 0;
            freeFinishedSlot_Item++;
            FreeFinishedTotalSlot++;
        }
        //fine item, inzio weapon
        if (weaponSlot1Busy > 0 && GameObject.Find("WeaponPosition_01").transform.childCount <= 0)
        {
            FinishedObjectID[2] = -1;
            weaponSlot1Busy = 0;
            freeFinishedSlot_Weapon++;
            FreeFinishedTotalSlot++;
        }
        if (weaponSlot2Busy > 0 && GameObject.Find("WeaponPosition_02").transform.childCount <= 0)
        {
            FinishedObjectID[3] = -1;
            weaponSlot2Busy = 0;
            freeFinishedSlot_Weapon++;
            FreeFinishedTotalSlot++;
        }
        saveGameController.DeleteOldAndSaveGameNow();
    }

    /// <summary>
    /// Rebases offline countdowns onto internet time as the internet time plus the wait minus
    /// offlineTimer. Example: BuildWaitingTime 600 and offlineTimer 250 at 12:00:00 give a
    /// FinishTime of 12:05:50.
    /// </summary>
    void ConvertTimerFromOfflineToInternet(DateTime _internetTime)
    {
        foreach (CreateSlotClass item in createSlot_Item)
        {
            // Diamond-bought slots stay on the offline clock. Busy slots are converted whether or
            // not isTimeSetted is set.
            if (item.isBusy && !item.isInternetTime)
            {
                if (!item.boughtWithDiamonds)
                {
                    item.FinishTime = _internetTime.AddSeconds(item.BuildWaitingTime - item.offlineTimer);
                    item.isInternetTime = true;
                }
            }
        }

        foreach (CreateSlotClass weapon in createSlot_Weapon)
        {
            if (weapon.isBusy && !weapon.isInternetTime)
            {
                if (!weapon.boughtWithDiamonds)
                {
                    weapon.FinishTime = _internetTime.AddSeconds(weapon.BuildWaitingTime - weapon.offlineTimer);
                    weapon.isInternetTime = true;
                }
            }
        }

        // Only the upgrade at the current level is converted. A diamond upgrade gets the internet
        // time itself as FinishTime, so it counts as due at once.
        if (STORE_ItemTools_IsUpgrading && !upgradeItemToolsProperty[STORE_Level_Item].isInternetTime)
        {
            if (upgradeItemToolsProperty[STORE_Level_Item].boughtWithDiamond)
            {
                upgradeItemToolsProperty[STORE_Level_Item].FinishTime = _internetTime;
                upgradeItemToolsProperty[STORE_Level_Item].isInternetTime = true;
            }
            else
            {
                upgradeItemToolsProperty[STORE_Level_Item].FinishTime = _internetTime.AddSeconds(upgradeItemToolsProperty[STORE_Level_Item].upgradeWaitTimeSeconds - upgradeItemToolsProperty[STORE_Level_Item].offlineTimer);
                upgradeItemToolsProperty[STORE_Level_Item].isInternetTime = true;
            }
        }

        if (STORE_WeaponTools_IsUpgrading && !upgradeWeaponToolsProperty[STORE_Level_Weapon].isInternetTime)
        {
            if (upgradeWeaponToolsProperty[STORE_Level_Weapon].boughtWithDiamond)
            {
                upgradeWeaponToolsProperty[STORE_Level_Weapon].FinishTime = _internetTime;
                upgradeWeaponToolsProperty[STORE_Level_Weapon].isInternetTime = true;
            }
            else
            {
                upgradeWeaponToolsProperty[STORE_Level_Weapon].FinishTime = _internetTime.AddSeconds(upgradeWeaponToolsProperty[STORE_Level_Weapon].upgradeWaitTimeSeconds - upgradeWeaponToolsProperty[STORE_Level_Weapon].offlineTimer);
                upgradeWeaponToolsProperty[STORE_Level_Weapon].isInternetTime = true;
            }
        }

        // Boosters are converted regardless of how they were bought.
        for (int j = 0; j < boosterSaveState.PurchasedBoosterList.Length; j++)
        {
            if (boosterSaveState.PurchasedBoosterList[j].isUsedNow && !boosterSaveState.PurchasedBoosterList[j].isInternetTime)
            {
                boosterSaveState.PurchasedBoosterList[j].FinishTime = _internetTime.AddSeconds(boosterSaveState.PurchasedBoosterList[j].WaitingTime - boosterSaveState.PurchasedBoosterList[j].offlineTimer);
                boosterSaveState.PurchasedBoosterList[j].isInternetTime = true;
            }
        }
    }

    /// <summary>
    /// internetTimeRequested on GetWWWTimeCS prevents a second request while one is pending.
    /// </summary>
    IEnumerator GetNistTime()
    {
        yield return null;
        if (!getWWWTimeCS.internetTimeRequested)
        {
            getWWWTimeCS.GetInternetTimeForMobile(gameObject);
        }
    }

    /// <summary>
    /// On success, it records the time, clears the no-connection state, converts timers when the
    /// first-run flag is set, and clears GetWWWTimeCS's request flags so that GetNistTime can ask
    /// again. On failure, the times become DateTime(0), which is the DateTime default, so
    /// non-diamond completions stay blocked and checks go into back-off.
    /// </summary>
    public void SetActualInternetTime(DateTime _internetTime)
    {
        if (getWWWTimeCS.internetTimeRetrieved)
        {
            internetTime = _internetTime;
            CheckInternetConnection = _internetTime;
            NoInternetConnection = false;
            if (convertOfflineTimerToInternetTimer)
            {
                ConvertTimerFromOfflineToInternet(_internetTime);
                // Player lives and player level timers, on the same GameObject as
                // PlayerLivesManager, are rebased together with this class's timers.
                playerLivesManager.ConvertTimerFromOfflineToInternet(_internetTime);
                playerLivesManager.GetComponent<PlayerLevelManager>().ConvertTimerFromOfflineToInternet(_internetTime);
            }
            getWWWTimeCS.internetTimeRetrieved = false;
            getWWWTimeCS.internetTimeRequested = false;
            checkedAndNoConnectionAvailable = false;
            timerForInternetCheckAgain = 0;
        }
        else
        {
            internetTime = new DateTime(0);
            CheckInternetConnection = new DateTime(0);
            NoInternetConnection = true;
            getWWWTimeCS.internetTimeRetrieved = false;
            getWWWTimeCS.internetTimeRequested = false;
            checkedAndNoConnectionAvailable = true;
            timerForInternetCheckAgain = 0;
        }

        // Cleared after either outcome, so a failed first request leaves the offline countdowns on
        // the offline clock.
        if (convertOfflineTimerToInternetTimer)
        {
            convertOfflineTimerToInternetTimer = false;
        }
    }

    /// <summary>
    /// Updates only the connection state. Unlike SetActualInternetTime, it does not convert timers
    /// or touch GetWWWTimeCS's request flags.
    /// </summary>
    void RefreshActualInternetTime(DateTime _internetTime)
    {
        if (getWWWTimeCS.internetTimeRetrieved)
        {
            CheckInternetConnection = _internetTime;
            NoInternetConnection = false;
            checkedAndNoConnectionAvailable = false;
            timerForInternetCheckAgain = 0;
        }
        else
        {
            CheckInternetConnection = new DateTime(0);
            NoInternetConnection = true;
            checkedAndNoConnectionAvailable = true;
            timerForInternetCheckAgain = 0;
        }
    }

    /// <summary>
    /// Waits waitTime seconds, then logs Time.time.
    /// </summary>
    IEnumerator WaitAndCheckInternet(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        print("WaitAndPrint " + Time.time);
    }

    /// <summary>
    /// Unlike LateUpdate, which fills only unset icons, this overwrites the icon of every idle slot
    /// with the free or blocked one for the current store level. Busy slots keep their icons.
    /// </summary>
    public void SetEmptyIconOnSlot()
    {
        foreach (CreateSlotClass weapon in createSlot_Weapon)
        {
            if (!weapon.isBusy)
            {
                if (STORE_Level_Weapon >= weapon.SlotLevel)
                {
                    weapon.ItemIcon = weapon.SlotIconFree;
                }
                else
                {
                    weapon.ItemIcon = weapon.SlotIconBlocked;
                }
            }
        }

        foreach (CreateSlotClass item in createSlot_Item)
        {
            if (!item.isBusy)
            {
                if (STORE_Level_Item >= item.SlotLevel)
                {
                    item.ItemIcon = item.SlotIconFree;
                }
                else
                {
                    item.ItemIcon = item.SlotIconBlocked;
                }
            }
        }
    }
}
