/*
 * Tracks the player's upgrade level, the per-level caps on chips and on two equipped item slots,
 * and two countdowns: a timed level upgrade and a life regeneration. In each LateUpdate it applies
 * the level-dependent stats once whenever playerLevel rises. On the MainScreen scene it also
 * resets per-level usage and advances the upgrade timer, either from device time plus an
 * accumulated offline counter or from a finish time anchored to internet time. GetNistTime asks
 * GetWWWTimeCS for internet time, and SetActualInternetTime or RefreshActualInternetTime store the
 * answer in CheckInternetConnection and NoInternetConnection, which the upgrade completion check
 * reads. The button methods spend chips and items against the caps and send remaining counts to
 * ButtonSelectionManager, and a finished upgrade or life saves the game at once.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class PlayerLevelManager : MonoBehaviour
{
    public int playerLevel;
    /// <summary>
    /// Level for which UpgradePlayerLevelDependant last ran; LateUpdate compares it with
    /// playerLevel so the level-dependent changes are applied once per increase.
    /// </summary>
    public int playerLevel_Old;

    /// <summary>
    /// Both upgrade flags must be true for LateUpdate to run the upgrade timer and for
    /// ConvertTimerFromOfflineToInternet to act.
    /// </summary>
    public bool playerIsUpgrading;
    public bool playerIsUpgrading_Started;

    /// <summary>
    /// Indexed by playerLevel in UpgradePlayerLevelDependant; with four entries, levels 0 to 3 are
    /// the ones that can be read.
    /// </summary>
    public int[] playerHealthLevel = new int[4];
    public int[] playerStrengthLevel = new int[4];
    public int[] playerMentalHealthLevel = new int[4];

    /// <summary>
    /// Caps set by level alone: each level-dependent upgrade adds one chip, doubles the small-item
    /// cap and adds one big item, so a small cap of 2 becomes 4 and then 8.
    /// </summary>
    public int levelDrivenMaxNumberOfItemSmall;
    public int levelDrivenMaxNumberOfItemBig;
    public int levelDrivenMaxNumberOfChip;

    /// <summary>
    /// Working caps, copied from the level-driven ones in Start, ResetActionButtons and
    /// UpgradePlayerLevelDependant; HowManyRemainingChip can lower maxNumberOfChip to the stock on
    /// hand.
    /// </summary>
    public int maxNumberOfItemSmall;
    public int maxNumberOfItemBig;
    public int maxNumberOfChip;

    /// <summary>
    /// Per-slot caps, _1 for item slot 1 and _2 for slot 2; HowManyRemainingItem1/2 lower the one
    /// matching the equipped item's size when stock is below the level cap.
    /// </summary>
    public int maxNumberOfItemSmall_1;
    public int maxNumberOfItemBig_1;
    public int maxNumberOfItemSmall_2;
    public int maxNumberOfItemBig_2;

    public int actualChipQuantity;
    public int actualItem1Quantity;
    public int actualItem2Quantity;

    /// <summary>
    /// Uses in the current level; each remaining count shown on the buttons is a cap minus one of
    /// these.
    /// </summary>
    public int usedChipInThisLevel;
    public int usedItem1InThisLevel;
    public int usedItem2InThisLevel;

    /// <summary>
    /// Item IDs 0 to 5 as listed in the button methods: even IDs are small items and are checked
    /// against the small caps, odd IDs against the big caps.
    /// </summary>
    public int idOfEquippedItem1;
    public int idOfEquippedItem2;

    public int playerLevelCounter;
    public int playerLevelCounterLimit;

    /// <summary>
    /// One entry per level, read at index playerLevel while an upgrade runs; completing an upgrade
    /// clears the entry at the new playerLevel.
    /// </summary>
    public UpgradePlayerClass[] upgradePlayerValues = new UpgradePlayerClass[4];

    public ChipLevelSaveState chipLevelSaveState;

    /// <summary>
    /// One table per chip, each holding arrays that UpgradePlayerLevelDependant reads at index
    /// playerLevel.
    /// </summary>
    public chipUpgradeInformation[] chipInformationByLevels = new chipUpgradeInformation[3];

    public PlayerInformation playerInformation;
    DonePlayerHealth donePlayerHealth;
    PlayerLivesManager playerLivesManager;

    /// <summary>
    /// Latest internet timestamp, or a default DateTime after a failed request.
    /// </summary>
    public DateTime CheckInternetConnection;

    /// <summary>
    /// Seconds counted between internet time requests while an upgrade looks finished; a request
    /// goes out once it passes WaitTimeForInternetcheck.
    /// </summary>
    public float timerForInternetcheck;
    public float WaitTimeForInternetcheck = 2;

    /// <summary>
    /// Set after a failed request; LateUpdate then waits WaitTimeForInternetCheckAgain seconds
    /// before clearing it and allowing another request.
    /// </summary>
    public bool checkedAndNoConnectionAvailable;
    public float timerForInternetCheckAgain;
    public float WaitTimeForInternetCheckAgain = 10;

    public bool FirstRun = true;
    public bool NoInternetTimeConnection;
    public bool NoInternetConnection;

    GetWWWTimeCS getWWWTimeCS;

    /// <summary>
    /// Set just before GetNistTime starts, so SetActualInternetTime handles only answers to
    /// requests made here.
    /// </summary>
    bool iHaveRequestedInternetTime;

    SaveGameController saveGameController;

    //LifeUpgradePart
    public GameObject createItemManager;
    /// <summary>
    /// Life countdown state: StartTime, FinishTime, RemainingTime and the flags read in LateUpdate.
    /// </summary>
    public LifeClass life;
    public int diamondsCostOfOneLife = 1;
    public bool lifeMissing;
    public bool lifeTimer_Started;
    public float lifeGenerationWaitTime;
    public InGameUpperBarManager inGameUpperBarManager_ABS;

    ButtonSelectionManager itemsButtonManager;

    //Stocked Life Checker part
    public float waitTimeForStuckedLife = 10;
    /// <summary>
    /// Used by StuckedLifeChecker, which after waitTimeForStuckedLife seconds asks
    /// PlayerLivesManager to recheck lives when none is regenerating.
    /// </summary>
    float timerForStuckedLife;
    bool stuckedLifeCheckerEnabled;

    #region Global_Functions

    void Start()
    {
        getWWWTimeCS = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GetWWWTimeCS>();
        // Registers this GameObject with GetWWWTimeCS for internet time.
        getWWWTimeCS.RegisterForRetrieveInternetTime(this.gameObject);

        chipLevelSaveState = this.GetComponent<ChipLevelSaveState>();
        playerInformation = this.GetComponent<PlayerInformation>();
        playerLivesManager = this.GetComponent<PlayerLivesManager>();

        donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();

        itemsButtonManager = GameObject.Find("SelectItemButtonManager").GetComponent<ButtonSelectionManager>();

        // Working caps and both slots' caps start at the level-driven values until an inventory
        // count lowers them.
        this.maxNumberOfChip = this.levelDrivenMaxNumberOfChip;
        this.maxNumberOfItemSmall = this.levelDrivenMaxNumberOfItemSmall;
        this.maxNumberOfItemBig = this.levelDrivenMaxNumberOfItemBig;

        this.maxNumberOfItemSmall_1 = this.maxNumberOfItemSmall;
        this.maxNumberOfItemSmall_2 = this.maxNumberOfItemSmall;

        this.maxNumberOfItemBig_1 = this.maxNumberOfItemBig;
        this.maxNumberOfItemBig_2 = this.maxNumberOfItemBig;

        saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
    }

    void LateUpdate()
    {
        // Applies the level-dependent stats one frame after playerLevel is raised, including the
        // raise made below when an upgrade finishes.
        if (playerLevel > playerLevel_Old)
        {
            UpgradePlayerLevelDependant();

            playerLevel_Old = playerLevel;
        }

        // Application.loadedLevelName is the name of the loaded scene; upgrade timing and the
        // reset of action buttons happen only on this scene.
        if (Application.loadedLevelName == "MainScreen")
        {
            // Runs every frame here, so usage counters, equipped IDs and caps are back to their
            // level defaults whenever the main screen is shown.
            ResetActionButtons();

            if (playerIsUpgrading && this.playerIsUpgrading_Started)
            {
                if (upgradePlayerValues[playerLevel].isInternetTime)
                {
                    if (!upgradePlayerValues[playerLevel].boughtWithDiamond)
                    {
                        // Internet mode: FinishTime was anchored to an internet timestamp, so the
                        // remaining time is measured against the device's UTC clock.
                        upgradePlayerValues[playerLevel].RemainingTime = upgradePlayerValues[playerLevel].FinishTime - System.DateTime.UtcNow;
                    }
                }//TIME OF INTERNET 
                else
                {
                    if (!upgradePlayerValues[playerLevel].boughtWithDiamond)
                    {
                        // Offline mode: remaining time is FinishTime minus (StartTime plus
                        // offlineTimer). With a 300 s span between them and offlineTimer at 120,
                        // 180 s remain; offlineTimer grows only by frame time, so it advances only
                        // while this code runs.
                        upgradePlayerValues[playerLevel].RemainingTime = upgradePlayerValues[playerLevel].FinishTime - upgradePlayerValues[playerLevel].StartTime.AddSeconds(upgradePlayerValues[playerLevel].offlineTimer);

                        upgradePlayerValues[playerLevel].offlineTimer += Time.deltaTime;
                    }
                }//TIME OF OFFLINE (phone time)

                // Entering this block does not finish the upgrade: completion below still needs an
                // internet timestamp far enough past StartTime, or a diamond purchase.
                if (upgradePlayerValues[playerLevel].RemainingTime.CompareTo(System.TimeSpan.Zero) == -1 || upgradePlayerValues[playerLevel].offlineTimer > (float)upgradePlayerValues[playerLevel].RemainingTime.TotalSeconds)
                {
                    // After a failed request, and while no request timer is counting, the code
                    // waits here before trying the network again.
                    if (checkedAndNoConnectionAvailable && timerForInternetcheck == 0 && !upgradePlayerValues[playerLevel].boughtWithDiamond)
                    {
                        timerForInternetCheckAgain += Time.deltaTime;

                        if (timerForInternetCheckAgain > WaitTimeForInternetCheckAgain)
                        {
                            // Clearing the flag lets the next frame fall to the request branch
                            // below.
                            checkedAndNoConnectionAvailable = false;
                            timerForInternetCheckAgain = 0;
                        }
                    }
                    else
                    {
                        // Requests internet time at most once per WaitTimeForInternetcheck
                        // seconds; the flag is set before the coroutine starts so the answer is
                        // accepted.
                        timerForInternetcheck += Time.deltaTime;

                        if (timerForInternetcheck > WaitTimeForInternetcheck)
                        {
                            iHaveRequestedInternetTime = true;

                            StartCoroutine(GetNistTime());

                            timerForInternetcheck = 0;
                        }

                        // A failed last answer switches to the retry wait above, unless the
                        // upgrade was bought with diamonds.
                        if (NoInternetConnection && !upgradePlayerValues[playerLevel].boughtWithDiamond)
                        {
                            checkedAndNoConnectionAvailable = true;
                            timerForInternetCheckAgain = 0;  
                        }//NO INTERNET->OFFLINE timer

                        else if ((float)CheckInternetConnection.Subtract(upgradePlayerValues[playerLevel].StartTime).TotalSeconds + 60 > upgradePlayerValues[playerLevel].upgradeWaitTimeSeconds || upgradePlayerValues[playerLevel].boughtWithDiamond)
                        {
                            // Reached when the last internet timestamp minus StartTime, plus 60 s,
                            // exceeds upgradeWaitTimeSeconds, or when bought with diamonds. With a
                            // 600 s wait, a timestamp 545 s after StartTime gives 545 + 60 = 605 >
                            // 600 and completes.
                            this.playerIsUpgrading = false;

                            // The equipment menu is looked up by tag at this point, so one tagged
                            // EquipmentMenu with an EquipmentManager must be present.
                            GameObject.FindGameObjectWithTag("EquipmentMenu").GetComponent<EquipmentManager>().ResetUpgradeButton();

                            upgradePlayerValues[playerLevel].isInternetTime = false;
                            // Raising the level here makes the next LateUpdate call
                            // UpgradePlayerLevelDependant; the entry for the new level is then
                            // cleared so its own upgrade starts from zero.
                            playerLevel++;
                            upgradePlayerValues[playerLevel].StartTime = default(System.DateTime);
                            upgradePlayerValues[playerLevel].FinishTime = default(System.DateTime);
                            upgradePlayerValues[playerLevel].RemainingTime = System.TimeSpan.Zero;
                            upgradePlayerValues[playerLevel].offlineTimer = 0;

                            saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
                            // Saves immediately so the finished upgrade survives a restart.
                            saveGameController.DeleteOldAndSaveGameNow();
                        }
                    }
                }
            }
        }



        if (lifeMissing)
        {
            // Without diamonds the remaining time is recomputed from the UTC clock each frame;
            // with diamonds the check below runs only if remainingTimeIsSetted was already true
            // from an earlier frame.
            if (!life.boughtWithDiamonds)//TIME OF INTERNET
            {
                life.RemainingTime = life.FinishTime - System.DateTime.UtcNow;
                life.remainingTimeIsSetted = true;
            }
            //TIME OFFLINE
            if (life.remainingTimeIsSetted)
            {
                if (life.RemainingTime.CompareTo(System.TimeSpan.Zero) == -1 || life.boughtWithDiamonds)
                {
                    // The moment this life was due, StartTime plus lifeGenerationWaitTime, taken
                    // before StartTime is cleared and passed on as the start of the next life's
                    // countdown.
                    System.DateTime previousStartTime = life.StartTime.AddSeconds(lifeGenerationWaitTime);

                    // Clears every life timer field and flag so the next countdown starts clean.
                    life.StartTime = default(System.DateTime);
                    life.FinishTime = default(System.DateTime);
                    life.RemainingTime = System.TimeSpan.Zero;
                    life.offlineTimer = 0;

                    lifeMissing = false;
                    lifeTimer_Started = false;

                    life.isInternetTime = false;
                    life.boughtWithDiamonds = false;

                    life.remainingTimeIsSetted = false;

                    timerForInternetcheck = 0;

                    // Adds one to the current lives: with 3 of 5, 4 < 5 starts another generation;
                    // with 4 of 5, 5 < 5 fails and SetAutoLifeFull is called.
                    if (playerInformation.actualNumberOfLives + 1 < playerInformation.maxNumberOfLives)
                    {
                        playerLivesManager.StartNextLifeGeneration(previousStartTime);
                    }
                    else
                    {
                        playerLivesManager.SetAutoLifeFull();
                    }

                    saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
                    saveGameController.DeleteOldAndSaveGameNow();
                }
            }
        }
    }
    #endregion

    #region Upgrader_Function
    /// <summary>
    /// Moves a running offline-timed upgrade onto internet time: FinishTime becomes the given time
    /// plus the wait minus the seconds already counted offline. With a 600 s wait and offlineTimer
    /// at 150, it finishes 450 s after _internetTime; setting isInternetTime makes this happen once
    /// per upgrade.
    /// </summary>
    public void ConvertTimerFromOfflineToInternet(System.DateTime _internetTime)
    {
        if (playerIsUpgrading && this.playerIsUpgrading_Started && !upgradePlayerValues[playerLevel].isInternetTime && !upgradePlayerValues[playerLevel].boughtWithDiamond)
        {
            upgradePlayerValues[playerLevel].FinishTime = _internetTime.AddSeconds(upgradePlayerValues[playerLevel].upgradeWaitTimeSeconds - upgradePlayerValues[playerLevel].offlineTimer);

            upgradePlayerValues[playerLevel].isInternetTime = true;
        }
    }
    #endregion

    #region Stocked_Life_Checker
    /// <summary>
    /// Waits waitTimeForStuckedLife seconds, then asks PlayerLivesManager to check internet time if
    /// lives are below the maximum and no life timer is running; it clears
    /// stuckedLifeCheckerEnabled either way.
    /// </summary>
    IEnumerator StuckedLifeChecker()
    {
        yield return new WaitForSeconds(waitTimeForStuckedLife);

        if (playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives && !lifeTimer_Started)
        {
            playerLivesManager.CheckInternetTimeForStuckedLife();

            timerForStuckedLife = 0;
        }

        stuckedLifeCheckerEnabled = false;
    }
    #endregion

    #region Level_Update_Functions

    /// <summary>
    /// Applies one level's worth of changes: chip stats from per-level tables, base stats from the
    /// per-level arrays, and larger level-driven caps. Every table is indexed by playerLevel, so it
    /// must be called after playerLevel holds the new level.
    /// </summary>
    public void UpgradePlayerLevelDependant()
    {
        for (int i = 0; i < chipInformationByLevels.Length; i++)
        {
            if (i != 1)
            {
                // A chip stops taking table values once its level reaches 3.
                if (chipLevelSaveState.chipInformation[i].level < 3)
                {
                    chipLevelSaveState.chipInformation[i].effectDuration = chipInformationByLevels[i].effectDuration[playerLevel];
                    chipLevelSaveState.chipInformation[i].waitTimeToRecharge = chipInformationByLevels[i].waitTimeToRecharge[playerLevel];
                    chipLevelSaveState.chipInformation[i].waitTimeForBrainVision = chipInformationByLevels[i].waitTimeForBrainVision[playerLevel];
                    chipLevelSaveState.chipInformation[i].range = chipInformationByLevels[i].range[playerLevel];

                    chipLevelSaveState.chipInformation[i].level++;
                }//Dato che il chip 1 è collegato anche all'attivazione del chip 0, devo essere certo esso si aggiorni soltanto se è già abilitato
            }
            else
            {
                // Chip 1 is tied to the activation of chip 0, so it is updated only when chip 0's
                // level is above 2.
                if (chipLevelSaveState.chipInformation[0].level > 2)
                {
                    chipLevelSaveState.chipInformation[i].effectDuration = chipInformationByLevels[i].effectDuration[playerLevel];
                    chipLevelSaveState.chipInformation[i].waitTimeToRecharge = chipInformationByLevels[i].waitTimeToRecharge[playerLevel];
                    chipLevelSaveState.chipInformation[i].waitTimeForBrainVision = chipInformationByLevels[i].waitTimeForBrainVision[playerLevel];
                    chipLevelSaveState.chipInformation[i].range = chipInformationByLevels[i].range[playerLevel];

                    chipLevelSaveState.chipInformation[i].level++;
                }
            }
        }//CHIP LEVEL INCREASE

        // Starting stats for the new level come from the arrays at index playerLevel.
        playerInformation.StartingHealth = playerHealthLevel[playerLevel];
        playerInformation.StartingStrength = playerStrengthLevel[playerLevel];
        playerInformation.StartingMentalHealth = playerMentalHealthLevel[playerLevel];

        // Caps grow per level: a chip cap of 2 becomes 3, a small cap of 3 becomes 6 and a big cap
        // of 1 becomes 2; the working and per-slot caps are then copied from them.
        levelDrivenMaxNumberOfChip++;
        levelDrivenMaxNumberOfItemSmall = levelDrivenMaxNumberOfItemSmall * 2;
        levelDrivenMaxNumberOfItemBig++;

        this.maxNumberOfChip = this.levelDrivenMaxNumberOfChip;
        this.maxNumberOfItemSmall = this.levelDrivenMaxNumberOfItemSmall;
        this.maxNumberOfItemBig = this.levelDrivenMaxNumberOfItemBig;

        this.maxNumberOfItemSmall_1 = this.maxNumberOfItemSmall;
        this.maxNumberOfItemSmall_2 = this.maxNumberOfItemSmall;

        this.maxNumberOfItemBig_1 = this.maxNumberOfItemBig;
        this.maxNumberOfItemBig_2 = this.maxNumberOfItemBig;
    }
    #endregion

    #region Update_Actions_Functions
    /// <summary>
    /// Counts one chip use and shows the cap minus uses, clamped at zero: cap 2 with a third use
    /// shows 0.
    /// </summary>
    public void ButtonChipPressed()
    {
        this.usedChipInThisLevel++;
        this.actualChipQuantity--;
        int remainingChip = this.maxNumberOfChip - this.usedChipInThisLevel;

        if (remainingChip <= 0)
        {
            remainingChip = 0;
        }

        itemsButtonManager.UpdateItemCounter(0, remainingChip);
    }

    /// <summary>
    /// Uses the item in slot 1 if there is stock, the matching stat is not already high and the
    /// per-level cap for its size is not reached. Health or strength above 90, or mental health at
    /// 5 or more, ends the call with nothing changed.
    /// </summary>
    public void ButtonItem1Pressed()
    {
        if (this.actualItem1Quantity > 0)
        {
            // Both counts use the same slot-1 usage counter; the ID decides which one applies.
            int remainingItemSmall = this.maxNumberOfItemSmall_1 - this.usedItem1InThisLevel;
            int remainingItemBig = this.maxNumberOfItemBig_1 - this.usedItem1InThisLevel;

            /**
             * ID = 0 -> item piccolo minor health
             * ID = 1 -> item grande mayor health
             * ID = 2 -> item piccolo minor strength
             * ID = 3 -> item grande mayor strength
             * ID = 4 -> item piccolo minor mental health
             * ID = 5 -> item grande mayor mental health
             */

            if (this.idOfEquippedItem1 == 0 || this.idOfEquippedItem1 == 1)
            {
                // Returning here leaves stock, usage and the counter untouched.
                if (donePlayerHealth.health > 90)
                {
                    return;
                }
            }//check se health a pieno o meno
            else if (this.idOfEquippedItem1 == 2 || this.idOfEquippedItem1 == 3)
            {
                if (donePlayerHealth.strength > 90)
                {
                    return;
                }
            }
            //check se strength a pieno o meno
            else if (this.idOfEquippedItem1 == 4 || this.idOfEquippedItem1 == 5)
            {
                if (donePlayerHealth.mentalHealth >= 5)
                {
                    return;
                }
            }
            //check se mental health a pieno o meno

            if (this.idOfEquippedItem1 == 0 || this.idOfEquippedItem1 == 2 || this.idOfEquippedItem1 == 4)
            {
                if (remainingItemSmall > 0)
                {
                    this.usedItem1InThisLevel++;
                    this.actualItem1Quantity--;

                    // The remaining count was taken before this use, so one is subtracted: cap 4
                    // with 1 used gives 3 and the button shows 2.
                    itemsButtonManager.UpdateItemCounter(1, remainingItemSmall - 1);

                    switch (this.idOfEquippedItem1)
                    {
                        case 0:
                            donePlayerHealth.IncreaseHealth(25);
                            break;
                        case 1:
                            donePlayerHealth.IncreaseHealth(75);
                            break;
                        case 2:
                            donePlayerHealth.IncreaseStrength(25);
                            break;
                        case 3:
                            donePlayerHealth.IncreaseStrength(80);
                            break;
                        case 4:
                            donePlayerHealth.IncreaseKillStealthPower(1);
                            break;
                        case 5:
                            donePlayerHealth.IncreaseKillStealthPower(3);
                            break;
                    }

                    // SendMessage calls SubtractAnItem by name on each component of the
                    // PlayerInformation GameObject, passing the item ID.
                    playerInformation.SendMessage("SubtractAnItem", this.idOfEquippedItem1);
                }
            }
            else
            {
                if (remainingItemBig > 0)
                {
                    this.usedItem1InThisLevel++;
                    this.actualItem1Quantity--;

                    // Big items follow the same counting against the big cap: cap 2 with none used
                    // shows 1 after this use.
                    itemsButtonManager.UpdateItemCounter(1, remainingItemBig - 1);

                    switch (this.idOfEquippedItem1)
                    {
                        case 0:
                            donePlayerHealth.IncreaseHealth(25);
                            break;
                        case 1:
                            donePlayerHealth.IncreaseHealth(75);
                            break;
                        case 2:
                            donePlayerHealth.IncreaseStrength(25);
                            break;
                        case 3:
                            donePlayerHealth.IncreaseStrength(80);
                            break;
                        case 4:
                            donePlayerHealth.IncreaseKillStealthPower(1);
                            break;
                        case 5:
                            donePlayerHealth.IncreaseKillStealthPower(3);
                            break;
                    }

                    playerInformation.SendMessage("SubtractAnItem", this.idOfEquippedItem1);
                }
            }
        }
    }

    /// <summary>
    /// Same rules as ButtonItem1Pressed for slot 2, using slot 2's counters, caps and counter index
    /// 2.
    /// </summary>
    public void ButtonItem2Pressed()
    {
        if (this.actualItem2Quantity > 0)
        {
            int remainingItemSmall = this.maxNumberOfItemSmall_2 - this.usedItem2InThisLevel;
            int remainingItemBig = this.maxNumberOfItemBig_2 - this.usedItem2InThisLevel;

            /**
             * ID = 0 -> item piccolo minor health
             * ID = 1 -> item grande mayor health
             * ID = 2 -> item piccolo minor strength
             * ID = 3 -> item grande mayor strength
             * ID = 4 -> item piccolo minor mental health
             * ID = 5 -> item grande mayor mental health
             */

            if (this.idOfEquippedItem2 == 0 || this.idOfEquippedItem2 == 1)
            {
                if (donePlayerHealth.health > 90)
                {
                    return;
                }
            }//check se health a pieno o meno
            else if (this.idOfEquippedItem2 == 2 || this.idOfEquippedItem2 == 3)
            {
                if (donePlayerHealth.strength > 90)
                {
                    return;
                }
            }
            //check se strength a pieno o meno
            else if (this.idOfEquippedItem2 == 4 || this.idOfEquippedItem2 == 5)
            {
                if (donePlayerHealth.mentalHealth >= 5)
                {
                    return;
                }
            }
            //check se mental health a pieno o meno

            if (this.idOfEquippedItem2 == 0 || this.idOfEquippedItem2 == 2 || this.idOfEquippedItem2 == 4)
            {
                if (remainingItemSmall > 0)
                {
                    this.usedItem2InThisLevel++;
                    this.actualItem2Quantity--;

                    // Shows slot 2's count after this use, one less than the value computed before
                    // the increment.
                    itemsButtonManager.UpdateItemCounter(2, remainingItemSmall - 1);

                    switch (this.idOfEquippedItem2)
                    {
                        case 0:
                            donePlayerHealth.IncreaseHealth(25);
                            break;
                        case 1:
                            donePlayerHealth.IncreaseHealth(75);
                            break;
                        case 2:
                            donePlayerHealth.IncreaseStrength(25);
                            break;
                        case 3:
                            donePlayerHealth.IncreaseStrength(80);
                            break;
                        case 4:
                            donePlayerHealth.IncreaseKillStealthPower(1);
                            break;
                        case 5:
                            donePlayerHealth.IncreaseKillStealthPower(3);
                            break;
                    }

                    playerInformation.SendMessage("SubtractAnItem", this.idOfEquippedItem2);
                }
            }
            else
            {
                if (remainingItemBig > 0)
                {
                    this.usedItem2InThisLevel++;
                    this.actualItem2Quantity--;

                    // Same one-less display for a big item in slot 2.
                    itemsButtonManager.UpdateItemCounter(2, remainingItemBig - 1);

                    switch (this.idOfEquippedItem2)
                    {
                        case 0:
                            donePlayerHealth.IncreaseHealth(25);
                            break;
                        case 1:
                            donePlayerHealth.IncreaseHealth(75);
                            break;
                        case 2:
                            donePlayerHealth.IncreaseStrength(25);
                            break;
                        case 3:
                            donePlayerHealth.IncreaseStrength(80);
                            break;
                        case 4:
                            donePlayerHealth.IncreaseKillStealthPower(1);
                            break;
                        case 5:
                            donePlayerHealth.IncreaseKillStealthPower(3);
                            break;
                    }

                    playerInformation.SendMessage("SubtractAnItem", this.idOfEquippedItem2);
                }
            }
        }
    }
    #endregion

    #region updateFunctions

    private void SetIdOfEquippedItem1(int ID)
    {
        // Decides whether the slot-1 methods use the small or big caps and which stat effect
        // applies.
        this.idOfEquippedItem1 = ID;
    }

    private void SetIdOfEquippedItem2(int ID)
    {
        this.idOfEquippedItem2 = ID;
    }

    /// <summary>
    /// Stores the chip stock and sets the cap to the smaller of stock and the level cap: stock 1
    /// with a level cap of 3 gives a cap of 1, and the button shows cap minus uses.
    /// </summary>
    private void HowManyRemainingChip(int actualChipinInventory)
    {
        this.actualChipQuantity = actualChipinInventory;

        if (actualChipinInventory < this.levelDrivenMaxNumberOfChip)
        {
            this.maxNumberOfChip = actualChipinInventory;
        }
        else
        {
            this.maxNumberOfChip = this.levelDrivenMaxNumberOfChip;
        }

        itemsButtonManager.UpdateItemCounter(0, this.maxNumberOfChip - this.usedChipInThisLevel);
    }

    /// <summary>
    /// Stores slot 1's stock and lowers only the cap for the equipped item's size to the stock when
    /// it is under the level cap, then shows cap minus uses.
    /// </summary>
    private void HowManyRemainingItem1(int actualItem1inInventory)
    {
        this.actualItem1Quantity = actualItem1inInventory;

        if (this.idOfEquippedItem1 == 0 || this.idOfEquippedItem1 == 2 || this.idOfEquippedItem1 == 4)
        {
            if (actualItem1inInventory < this.levelDrivenMaxNumberOfItemSmall)
            {
                this.maxNumberOfItemSmall_1 = actualItem1inInventory;
            }
            else
            {
                this.maxNumberOfItemSmall_1 = this.levelDrivenMaxNumberOfItemSmall;
            }

            itemsButtonManager.UpdateItemCounter(1, this.maxNumberOfItemSmall_1 - this.usedItem1InThisLevel);
        }
        else
        {
            if (actualItem1inInventory < this.levelDrivenMaxNumberOfItemBig)
            {
                this.maxNumberOfItemBig_1 = actualItem1inInventory;
            }
            else
            {
                this.maxNumberOfItemBig_1 = this.levelDrivenMaxNumberOfItemBig;
            }

            itemsButtonManager.UpdateItemCounter(1, this.maxNumberOfItemBig_1 - this.usedItem1InThisLevel);
        }
    }

    /// <summary>
    /// Same as HowManyRemainingItem1 for slot 2, updating the size cap for slot 2 and counter index
    /// 2.
    /// </summary>
    private void HowManyRemainingItem2(int actualItem2inInventory)
    {
        this.actualItem2Quantity = actualItem2inInventory;

        if (this.idOfEquippedItem2 == 0 || this.idOfEquippedItem2 == 2 || this.idOfEquippedItem2 == 4)
        {
            if (actualItem2inInventory < this.levelDrivenMaxNumberOfItemSmall)
            {
                this.maxNumberOfItemSmall_2 = actualItem2inInventory;
            }
            else
            {
                this.maxNumberOfItemSmall_2 = this.levelDrivenMaxNumberOfItemSmall;
            }

            itemsButtonManager.UpdateItemCounter(2, this.maxNumberOfItemSmall_2 - this.usedItem2InThisLevel);
        }
        else
        {
            if (actualItem2inInventory < this.levelDrivenMaxNumberOfItemBig)
            {
                this.maxNumberOfItemBig_2 = actualItem2inInventory;
            }
            else
            {
                this.maxNumberOfItemBig_2 = this.levelDrivenMaxNumberOfItemBig;
            }

            itemsButtonManager.UpdateItemCounter(2, this.maxNumberOfItemBig_2 - this.usedItem2InThisLevel);
        }
    }

    /// <summary>
    /// Updates the stock and redraws the counter without touching the cap.
    /// </summary>
    private void UpdateRemainingChip(int actualChipinInventory)
    {
        this.actualChipQuantity = actualChipinInventory;

        itemsButtonManager.UpdateItemCounter(0, this.maxNumberOfChip - this.usedChipInThisLevel);
    }

    /// <summary>
    /// Redraws slot 1's counter from the cap for the equipped item's size; the cap is left as it
    /// is.
    /// </summary>
    private void UpdateRemainingItem1(int actualItem1inInventory)
    {
        this.actualItem1Quantity = actualItem1inInventory;

        if (this.idOfEquippedItem1 == 0 || this.idOfEquippedItem1 == 2 || this.idOfEquippedItem1 == 4)
        {
            itemsButtonManager.UpdateItemCounter(1, this.maxNumberOfItemSmall_1 - this.usedItem1InThisLevel);
        }
        else
        {
            itemsButtonManager.UpdateItemCounter(1, this.maxNumberOfItemBig_1 - this.usedItem1InThisLevel);
        }
    }

    private void UpdateRemainingItem2(int actualItem2inInventory)
    {
        this.actualItem2Quantity = actualItem2inInventory;

        if (this.idOfEquippedItem2 == 0 || this.idOfEquippedItem2 == 2 || this.idOfEquippedItem2 == 4)
        {
            itemsButtonManager.UpdateItemCounter(2, this.maxNumberOfItemSmall_2 - this.usedItem2InThisLevel);
        }
        else
        {
            itemsButtonManager.UpdateItemCounter(2, this.maxNumberOfItemBig_2 - this.usedItem2InThisLevel);
        }
    }
    #endregion

    #region Action_File_Buttons
    /// <summary>
    /// Zeroes each usage counter, sending the new value to the button only when it was above zero,
    /// then resets both equipped IDs to 0 and restores every cap to its level-driven value,
    /// dropping any limit set from inventory counts.
    /// </summary>
    public void ResetActionButtons()
    {
        if (this.usedChipInThisLevel > 0)
        {
            this.usedChipInThisLevel = 0;

            itemsButtonManager.UpdateItemCounter(0, this.usedChipInThisLevel);
        }

        if (this.usedItem1InThisLevel > 0)
        {
            this.usedItem1InThisLevel = 0;

            itemsButtonManager.UpdateItemCounter(1, this.usedItem1InThisLevel);
        }

        if (this.usedItem2InThisLevel > 0)
        {
            this.usedItem2InThisLevel = 0;

            itemsButtonManager.UpdateItemCounter(2, this.usedItem2InThisLevel);
        }

        this.idOfEquippedItem1 = 0;
        this.idOfEquippedItem2 = 0;

        this.maxNumberOfChip = this.levelDrivenMaxNumberOfChip;
        this.maxNumberOfItemSmall = this.levelDrivenMaxNumberOfItemSmall;
        this.maxNumberOfItemBig = this.levelDrivenMaxNumberOfItemBig;

        this.maxNumberOfItemSmall_1 = this.maxNumberOfItemSmall;
        this.maxNumberOfItemSmall_2 = this.maxNumberOfItemSmall;

        this.maxNumberOfItemBig_1 = this.maxNumberOfItemBig;
        this.maxNumberOfItemBig_2 = this.maxNumberOfItemBig;
    }
    #endregion

    #region TimeStampManager

    /// <summary>
    /// Waits 0.1 s, then asks GetWWWTimeCS for the time only if no request is already pending, so
    /// repeated calls do not stack requests.
    /// </summary>
    IEnumerator GetNistTime()
    { 
        yield return new WaitForSeconds(0.1f);

        if (!getWWWTimeCS.internetTimeRequested)
        {
            getWWWTimeCS.GetInternetTimeForMobile(this.gameObject);
        }
    }

    /// <summary>
    /// Handles an answer only when this component asked for it, clearing the ownership flag first.
    /// Both paths reset GetWWWTimeCS's request and retrieved flags so a new request can start; a
    /// failure also begins the wait before the next try.
    /// </summary>
    public void SetActualInternetTime(DateTime _internetTime)
    {
        if (iHaveRequestedInternetTime)
        {
            iHaveRequestedInternetTime = false;

            if (getWWWTimeCS.internetTimeRetrieved)
            {
                // Success: the timestamp is stored, and any pending retry wait is cancelled.
                CheckInternetConnection = _internetTime;

                NoInternetConnection = false;

                getWWWTimeCS.internetTimeRetrieved = false;
                getWWWTimeCS.internetTimeRequested = false;

                checkedAndNoConnectionAvailable = false;
                timerForInternetCheckAgain = 0;
            }
            else
            {
                // A default DateTime marks the missing timestamp; setting NoInternetConnection
                // with it keeps LateUpdate from comparing it with StartTime unless the upgrade was
                // bought with diamonds.
                CheckInternetConnection = new DateTime();

                NoInternetConnection = true;

                getWWWTimeCS.internetTimeRetrieved = false;
                getWWWTimeCS.internetTimeRequested = false;

                checkedAndNoConnectionAvailable = true;
                timerForInternetCheckAgain = 0;
            }
        }
    }

    /// <summary>
    /// Records an answer like SetActualInternetTime but without the ownership check and without
    /// clearing GetWWWTimeCS's flags.
    /// </summary>
    private void RefreshActualInternetTime(DateTime _internetTime)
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
            CheckInternetConnection = new DateTime();

            NoInternetConnection = true;

            checkedAndNoConnectionAvailable = true;
            timerForInternetCheckAgain = 0;
        }
    }
    #endregion
}
