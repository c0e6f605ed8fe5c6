/*
 * Runs the end-of-level results screen. On a win or a death it fills in score texts, reveals
 * inspector-assigned objects one at a time on timed coroutines, and credits money, diamonds,
 * items, parts or chips to the player's totals. StartWinScreen or StartDeadScreen resets the
 * shared index and starts the CalcolateNextTimer/ShowNextGameObject loop, which walks the list for
 * the level kind and outcome. When a normal or sniper win list runs out, ShowRewardState paints
 * the skull panel and ShowRewardsScreen opens reward panels one per call, until the bottom win
 * buttons are shown. The skull flags are written only by CheckRewardState, so it has to be called
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Needs an AudioSource on the same GameObject, because every sound goes through PlayAudioClip,
/// which fetches it with GetComponent on each call; the scene must also hold objects tagged
/// GameController, Player, PlayerInformation, MenuInventory and UsefullScripts with the components
/// looked up in Start.
/// </summary>
public class EndLevelScreenManager : MonoBehaviour
{
	//go------go------go------go------go------go
	public GameObject shareButton_INSP;
	//go------go------go------go------go------go
	private LevelLogicManager levelLogicManager;
	/// <summary>
	/// Per-mission data on the Player object: timer, mission money, best-time flag, objectives
	/// already taken, and the openWorldObject fields that several methods here fill and then read
	/// back to grant and display a reward.
	/// </summary>
	private ActualMissionData actualMissionData;
	private DonePlayerHealth donePlayerHealth;
	private PlayerInformation playerInformation;
	private DoneLastPlayerSighting doneLastPlayerSighting;
	/// <summary>
	/// Delay in seconds between revealed lines on a win; the open-world win list uses half of it,
	/// and each step also waits the extra 0.1 seconds at the top of ShowNextGameObject.
	/// </summary>
	public float nextWinEventWaitTime;
	/// <summary>
	/// Delay between revealed lines on a death, also reused for every tutorial list, win or lose.
	/// </summary>
	public float nextLoseEventWaitTime;
	public AudioClip showWritesClip, showRewardClip;
	//goConArray------goConArray------goConArray
	public GameObject[] winObjectToShowList = new GameObject[0];
	/// <summary>
	/// Sniper counterpart of the win list; entries at index 0 to 2 line up with finalValuesList and
	/// spacing, and the entry at index 2 carries the money caption.
	/// </summary>
	public GameObject[] sniperWinObjectToShowList = new GameObject[0];
	/// <summary>
	/// Sniper win objects switched off each time ShowRewardsScreen runs on a sniper level, clearing
	/// the stats before the reward panel.
	/// </summary>
	public GameObject[] sniperWinObjectToHideFromReward = new GameObject[0];
	/// <summary>
	/// Skull panel entries by position: 1 is the title, 2, 4, 6 and 8 are TextMesh captions, and 3,
	/// 5, 7 and 9 are renderers whose texture becomes a gold or grey skull; index 0 is only
	/// activated. All are shown at once, not one by one.
	/// </summary>
	public GameObject[] rewardObjectToShowList = new GameObject[0];
	/// <summary>
	/// Death list, shared by normal, sniper and open-world levels; ShowNextGameObject only
	/// activates its entries in order and writes no text into them.
	/// </summary>
	public GameObject[] loseObjectToShowList = new GameObject[0];
	public GameObject[] tutorialWinObjectToShowList = new GameObject[0];
	public GameObject[] tutorialLoseObjectToShowList = new GameObject[0];
	public GameObject[] openWorldWinObjectToShowList = new GameObject[0];
	/// <summary>
	/// Position of the next entry to reveal in whichever list is running; reset to 0 by
	/// StartWinScreen and StartDeadScreen and advanced once per ShowNextGameObject step.
	/// </summary>
	private int index;
	/// <summary>
	/// True for the win sequence and false for the death sequence; it decides which list
	/// ShowNextGameObject walks.
	/// </summary>
	private bool winLoseSelector;
	public GameObject newBestTime_GO;
	public GameObject newOWBestTime_GO;
	public GameObject newSniperBestTime_GO;
	/// <summary>
	/// Panel showing one reward at a time; ShowRewardsScreen fills and opens it, and
	/// RewardScreenBackButtonPressed closes it and asks for the next reward.
	/// </summary>
	public GameObject rewardScreen;
	public TextMesh rewardItemTileText;
	public MeshRenderer rewardItemMaterial;
	public TextMesh rewardItemText, moneyRewardItemText, moneyRewardItemNumericText;
	public GameObject moneyRewardItemIcon;
	//go------go------go------go------go------go
	public GameObject doubleMoneyButtonForTutorial;
	public GameObject restartButtonForTutorial;
	public GameObject menuButtonForTutorial;
	//TextMeshArray----TextMeshArray----TextMeshArray----TextMeshArray
	private TextMesh[] winTextMesh;
	/// <summary>
	/// TextMesh of each sniper win entry, or null where the entry has none, filled in Start in the
	/// same order as the object list.
	/// </summary>
	private TextMesh[] sniperWinTextMesh;
	private TextMesh[] loseTextMesh;
	private TextMesh[] openWorldWinTextMesh;
	//rr------rr------rr------rr------rr------rr------
	private Texture iconOfPickedObject;
	/// <summary>
	/// Caption for the reward or pickup panel; kinds 2 and 3 put the amount and a line break before
	/// the name, as in "50\nname".
	/// </summary>
	private string textOfPickedObject;
	/// <summary>
	/// Sniper money caption as it was before the earned amount was appended; the lines that write
	/// the amount build on it.
	/// </summary>
	private string totalEarnedString = string.Empty;
	/// <summary>
	/// Six display values for the stats lines, paired by index with spacing; StartWinScreen and
	/// StartDeadScreen fill them, and the slot matching the money line is left empty so that line
	/// gets nothing extra appended.
	/// </summary>
	private string[] finalValuesList = new string[6];
	/// <summary>
	/// Padding placed between a caption and its value, one per index: 8, 6, 5, 4, 3 and 0 spaces.
	/// Only six exist, so win entries that carry a TextMesh must sit at indices 0 to 5.
	/// </summary>
	private string[] spacing = new string[] { "        ", "      ", "     ", "    ", "   ", string.Empty };
	//interni------interni------interni------interni------interni------
	private string languageDetected;
	// q---q---q---q---q---q---q---q---q---q---q---q---q---q---q---q---q	
	private GameObject menuInventory;
	private PartsNeddedSaveState partsNeddedSaveState;
	private ChipLevelSaveState chipLevelSaveState;
	//
	private EndLevelController endLevelController;
	//---ad----ad----ad----ad----ad----ad----ad----ad
	private UAdvertisingManager uAdvertisingManager;
	/// <summary>
	/// Button for the rewarded ad; hidden as soon as an ad starts, so it can't be pressed again
	/// during that run.
	/// </summary>
	public GameObject watchADForDoubleEarningsButton_GO;
	public TextMesh watchADForDoubleEarningsTextMesh;
	/// <summary>
	/// Text put on the ad button when no ad is available; the button stays visible so the player
	/// can try again.
	/// </summary>
	private string noAvailableAdForDoubleEarnings = "NOT\nAVAILABLE";
	/// <summary>
	/// Caption of the money line before any amount was appended, taken in StartWinScreen;
	/// AdWatchedForDoubleEarningCompleted rebuilds the line from it, so the new amount replaces the
	/// old one instead of stacking under it.
	/// </summary>
	private string chachedWinMoneyStringForMoneyUpdates;
	//---ad----ad----ad----ad----ad----ad----ad----ad
	//---sk---sk---sk---sk---sk---sk---sk---sk- SKULLS
	private bool rewardObjectiveReached;
	/// <summary>
	/// Gold-skull state of the three mission objectives. Only CheckRewardState writes them, and
	/// only ever to true, so once set they stay true for the life of this component.
	/// </summary>
	private bool rewardLevelEnd, rewardNoDiscovers, rewardAllKilled;
	private Texture goldSkullTexture, greySkullTexture;
	/// <summary>
	/// One entry per objective earned in this run and not yet announced; ShowRewardsScreen clears
	/// each entry as it shows that objective's panel.
	/// </summary>
	private bool[] showSkullRewardTakenNow = new bool[3];
	/// <summary>
	/// Set when any objective panel has been shown; the final item reward needs it along with all
	/// three objectives being gold.
	/// </summary>
	private bool atLeastOneObjectiveTakenInThisMission;
	private string doneMissionsTitleString;
	public string doneMissionsTitleString_ITA;
	public string doneMissionTitleString_ENG;
	private string doneMissionsLevelEndString;
	public string doneMissionsLevelEndString_ITA;
	public string doneMissionLevelEndString_ENG;
	private string doneMissionsNoDiscoverString;
	public string doneMissionsNoDiscoverString_ITA;
	public string doneMissionNoDiscoverString_ENG;
	private string doneMissionsAllKilledString;
	public string doneMissionsAllKilledString_ITA;
	public string doneMissionAllKilledString_ENG;
	private string doneMissionSecretFoundedString;
	public string doneMissionSecretFoundedString_ITA;
	public string doneMissionSecretFoundedString_ENG;
	//---spsp---spsp---spsp---spsp---spsp---spsp---spsp--- SNIPER - SP LV
	private string sniperMissionsTitleString = string.Empty;
	public string sniperMissionsTitleString_ITA;
	public string sniperMissionsTitleString_ENG;
	private string sniperHorde1Completed;
	public string sniperHorde1Completed_ITA;
	public string sniperHorde1Completed_ENG;
	private string sniperHorde2Completed;
	public string sniperHorde2Completed_ITA;
	public string sniperHorde2Completed_ENG;
	private string sniperHorde3Completed;
	public string sniperHorde3Completed_ITA;
	public string sniperHorde3Completed_ENG;
	private string sniperHorde4Completed;
	public string sniperHorde4Completed_ITA;
	public string sniperHorde4Completed_ENG;
	/// <summary>
	/// Result of the fourth horde check in ShowRewardState. It is only written when the skull list
	/// reaches index 9, so with fewer entries it stays false and no sniper item is given.
	/// </summary>
	private bool sniperAllHordesCompletedForReward;
	//---mmmmmm---mmmmmm---mmmmmm---mmmmmm---mmmmmm---mmmmmm
	private string doneMissionMoneyRewardString = string.Empty;
	public string doneMissionMoneyRewardString_ITA;
	public string doneMissionMoneyRewardString_ENG;
	//---rrrr---rrrr---rrrr---rrrr---rrrr---rrrr---rrrr---rrr	
	private string rewardScreenTitleString;
	public string rewardScreenTitleString_ITA;
	public string rewardScreenTitleString_ENG;
	private string rewardScreenTitleMissionCompleteString;
	public string rewardScreenTitleMissionCompleteString_ITA;
	public string rewardScreenTitleMissionCompleteString_ENG;
	private string rewardScreenTitleAllMissionCompletedString;
	public string rewardScreenTitleAllMissionCompletedString_ITA;
	public string rewardScreenTitleAllMissionCompletedString_ENG;
	//---rrrr---rrrr---rrrr---rrrr---rrrr---rrrr---rrrr---rrr
	private string levelEndedText;
	public string levelEndedText_ITA;
	public string levelEndedText_ENG;
	private string noDiscoversText;
	public string noDiscoversText_ITA;
	public string noDiscoversText_ENG;
	private string allKilledText;
	public string allKilledText_ITA;
	public string allKilledText_ENG;
	//---ssss---ssss---ssss---ssss---ssss---ssss---ssss---ssss---sssss	
	private bool itemRewardShowed;
	/// <summary>
	/// Guards the secret reward step so it runs at most once, whether or not a secret was found.
	/// </summary>
	private bool secretFoundedShowed;
	/// <summary>
	/// Set from outside through SecretFoundedDuringthisLevelForReward; it turns the fourth skull
	/// gold and grants the secret reward.
	/// </summary>
	private bool secretFoundedDuringThisLevel;
	/// <summary>
	/// Copy of the mission's saved secret flag, taken at the start of CheckRewardState; it only
	/// colours the fourth skull and grants nothing.
	/// </summary>
	private bool secretYetFoundedInAnotherSession;
	/// <summary>
	/// Keeps the sniper item reward from being granted twice when ShowRewardsScreen runs again
	/// after the panel is closed.
	/// </summary>
	private bool sniperItemRewardShowed;
	//---fffffff-fffffff-fffffff-fffffff-fffffff-fffffff-fffffff-fffff

	private void Start()
	{
		// The system language name sets the text below: exactly "Italian" picks the _ITA strings,
		// and any other language picks the _ENG ones.
		languageDetected = Application.systemLanguage.ToString();
		// Each lookup takes an object with that tag; a missing tagged object throws here, and a
		// missing component fails at its first use.
		levelLogicManager = GameObject.FindWithTag("GameController").GetComponent<LevelLogicManager>();
		endLevelController = GameObject.FindWithTag("GameController").GetComponent<EndLevelController>();
		actualMissionData = GameObject.FindWithTag("Player").GetComponent<ActualMissionData>();
		donePlayerHealth = GameObject.FindWithTag("Player").GetComponent<DonePlayerHealth>();
		playerInformation = GameObject.FindWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		doneLastPlayerSighting = GameObject.FindWithTag("GameController").GetComponent<DoneLastPlayerSighting>();
		menuInventory = GameObject.FindWithTag("MenuInventory");
		partsNeddedSaveState = GameObject.FindWithTag("PlayerInformation").GetComponent<PartsNeddedSaveState>();
        chipLevelSaveState = GameObject.FindWithTag("PlayerInformation").GetComponent<ChipLevelSaveState>();
        uAdvertisingManager = GameObject.FindGameObjectWithTag ("UsefullScripts").GetComponent<UAdvertisingManager>();
		//
		winTextMesh = new TextMesh[winObjectToShowList.Length];
		loseTextMesh = new TextMesh[loseObjectToShowList.Length];
        sniperWinTextMesh = new TextMesh[sniperWinObjectToShowList.Length];
		openWorldWinTextMesh = new TextMesh[openWorldWinObjectToShowList.Length];
		//
		newBestTime_GO.SetActive (false);
		newOWBestTime_GO.SetActive (false);
        newSniperBestTime_GO.SetActive(false);
		//
		for (int i = 0; i < winObjectToShowList.Length; i++) {
			winTextMesh[i] = winObjectToShowList[i].GetComponent<TextMesh>();
			winObjectToShowList[i].SetActive(false);
		}
        for (int i = 0; i < sniperWinObjectToShowList.Length; i++)
        {
            sniperWinTextMesh[i] = sniperWinObjectToShowList[i].GetComponent<TextMesh>();
            sniperWinObjectToShowList[i].SetActive(false);
        }
		for (int i = 0; i < rewardObjectToShowList.Length; i++) {
			rewardObjectToShowList[i].SetActive(false);
		}
		for (int i = 0; i < loseObjectToShowList.Length; i++) {
			loseTextMesh[i] = loseObjectToShowList[i].GetComponent<TextMesh>();
			loseObjectToShowList[i].SetActive(false);
		}
		for (int i = 0; i < tutorialWinObjectToShowList.Length; i++) {
			tutorialWinObjectToShowList[i].SetActive(false);
		}
		for (int i = 0; i < tutorialLoseObjectToShowList.Length; i++) {
			tutorialLoseObjectToShowList[i].SetActive(false);
		}
		for (int i = 0; i < openWorldWinObjectToShowList.Length; i++) {
			openWorldWinTextMesh[i] = openWorldWinObjectToShowList[i].GetComponent<TextMesh>();
			openWorldWinObjectToShowList[i].SetActive(false);
		}
		rewardScreen.SetActive(false);
		//---sk---sk---sk---sk---sk---sk---sk---sk---sk---sk---sk---sk---sk---sk--- SKULLS
		goldSkullTexture = Resources.Load ("MissionSelectionTextures/MissionIndicators/GoldSkull") as Texture;
		greySkullTexture = Resources.Load ("MissionSelectionTextures/MissionIndicators/GreySkull") as Texture;
		//---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn	
		if (languageDetected == "Italian") {
			doneMissionsTitleString = doneMissionsTitleString_ITA;
			doneMissionsLevelEndString = doneMissionsLevelEndString_ITA;
			doneMissionsNoDiscoverString = doneMissionsNoDiscoverString_ITA;
			doneMissionsAllKilledString = doneMissionsAllKilledString_ITA;
			//
			rewardScreenTitleString = rewardScreenTitleString_ITA;
			rewardScreenTitleMissionCompleteString = rewardScreenTitleMissionCompleteString_ITA;
			rewardScreenTitleAllMissionCompletedString = rewardScreenTitleAllMissionCompletedString_ITA;
			levelEndedText = levelEndedText_ITA;
			noDiscoversText = noDiscoversText_ITA;
			allKilledText = allKilledText_ITA;
			doneMissionSecretFoundedString = doneMissionSecretFoundedString_ITA;
			//
			doneMissionMoneyRewardString = doneMissionMoneyRewardString_ITA;
			//
			sniperMissionsTitleString = sniperMissionsTitleString_ITA;
			sniperHorde1Completed = sniperHorde1Completed_ITA;
			sniperHorde2Completed = sniperHorde2Completed_ITA;
			sniperHorde3Completed = sniperHorde3Completed_ITA;
			sniperHorde4Completed = sniperHorde4Completed_ITA;

		} else {
			doneMissionsTitleString = doneMissionTitleString_ENG;
			doneMissionsLevelEndString = doneMissionLevelEndString_ENG;
			doneMissionsNoDiscoverString = doneMissionNoDiscoverString_ENG;
			doneMissionsAllKilledString = doneMissionAllKilledString_ENG;
			//
			rewardScreenTitleString = rewardScreenTitleString_ENG;
			rewardScreenTitleMissionCompleteString = rewardScreenTitleMissionCompleteString_ENG;
			rewardScreenTitleAllMissionCompletedString = rewardScreenTitleAllMissionCompletedString_ENG;
			levelEndedText = levelEndedText_ENG;
			noDiscoversText = noDiscoversText_ENG;
			allKilledText = allKilledText_ENG;
			doneMissionSecretFoundedString = doneMissionSecretFoundedString_ENG;
			//
			doneMissionMoneyRewardString = doneMissionMoneyRewardString_ENG;
			//
			sniperMissionsTitleString = sniperMissionsTitleString_ENG;
			sniperHorde1Completed = sniperHorde1Completed_ENG;
			sniperHorde2Completed = sniperHorde2Completed_ENG;
			sniperHorde3Completed = sniperHorde3Completed_ENG;
			sniperHorde4Completed = sniperHorde4Completed_ENG;
		}
		//---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn---nnnn		

	}

	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct --  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct --  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	public void StartWinScreen()
	{
		// Reset first, so the reveal starts at the first entry and ShowNextGameObject treats this
		// run as a win.
		index = 0;
		winLoseSelector = true;	
        // Money is computed and added to the player's total here, before any line is revealed; the
        // reveal only shows what was already credited.
        if (!levelLogicManager.openWorldLevel) {
            if(levelLogicManager.isSniperLevel){
                // Sniper stats: kills go in slot 0 and time in slot 1; slot 2 is empty, so the
                // money line at index 2 gets only its padding.
                finalValuesList[0] = levelLogicManager.totalKilledEnemies.ToString();
                // The cast applies before the division, so a timer of 125.7 gives 125 / 60 = 2 and
                // 125 % 60 = 5, shown as "2:05".
                finalValuesList[1] = (int)actualMissionData.missionTimer / 60 + ":" + ((int)actualMissionData.missionTimer % 60).ToString("00");
                finalValuesList[2] = string.Empty;
                //
                totalEarnedString = sniperWinTextMesh[2].text;
                chachedWinMoneyStringForMoneyUpdates = sniperWinTextMesh[2].text;
                //
                if(donePlayerHealth.moneyBoosterIsActive){
                    // Only a positive sum is added and shown; a sum of zero or less adds nothing
                    // and the line reads 0, so discoveries never take money away.
                    if((actualMissionData.missionMoney + 
                        levelLogicManager.pickedMoney + 
                        (levelLogicManager.headShottedEnemies * 20) + 
                        (levelLogicManager.totalKilledEnemies * 70) +
                        (levelLogicManager.totalStunnedEnemies * 30) - 
                        (doneLastPlayerSighting.discoveredTimes * 40) 
                        ) * 2 > 0){
                        playerInformation.totalMoney += ((actualMissionData.missionMoney + 
                            levelLogicManager.pickedMoney + 
                            (levelLogicManager.headShottedEnemies * 20) + 
                            (levelLogicManager.totalKilledEnemies * 70) +
                            (levelLogicManager.totalStunnedEnemies * 30) - 
                            (doneLastPlayerSighting.discoveredTimes * 40)
                            ) * 2);
                        sniperWinTextMesh[2].text = totalEarnedString + "\n" + 
                            ((actualMissionData.missionMoney + 
                            levelLogicManager.pickedMoney + 
                            (levelLogicManager.headShottedEnemies * 20) + 
                            (levelLogicManager.totalKilledEnemies * 70) +
                            (levelLogicManager.totalStunnedEnemies * 30) - 
                            (doneLastPlayerSighting.discoveredTimes * 40)
                            ) * 2).ToString();
                    }else{
                        sniperWinTextMesh[2].text = totalEarnedString + "\n" +0;
                    }
                }else{
                    if((actualMissionData.missionMoney + 
                        levelLogicManager.pickedMoney + 
                        (levelLogicManager.headShottedEnemies * 20) + 
                        (levelLogicManager.totalKilledEnemies * 70) +
                        (levelLogicManager.totalStunnedEnemies * 30) - 
                        (doneLastPlayerSighting.discoveredTimes * 40)) > 0){
                        playerInformation.totalMoney += (actualMissionData.missionMoney + 
                            levelLogicManager.pickedMoney + 
                            (levelLogicManager.headShottedEnemies * 20) + 
                            (levelLogicManager.totalKilledEnemies * 70) +
                            (levelLogicManager.totalStunnedEnemies * 30) - 
                            (doneLastPlayerSighting.discoveredTimes * 40));
                        sniperWinTextMesh[2].text = totalEarnedString + "\n" + (actualMissionData.missionMoney + 
                            levelLogicManager.pickedMoney + 
                            (levelLogicManager.headShottedEnemies * 20) + 
                            (levelLogicManager.totalKilledEnemies * 70) +
                            (levelLogicManager.totalStunnedEnemies * 30) - 
                            (doneLastPlayerSighting.discoveredTimes * 40)).ToString();
                    }else{
                        sniperWinTextMesh[2].text = totalEarnedString + "\n" + 0;
                    }
                }
            }else{
                finalValuesList[0] = levelLogicManager.headShottedEnemies.ToString();
                finalValuesList[1] = levelLogicManager.totalKilledEnemies.ToString() + " / " + levelLogicManager.totalNumberOfEnemiesInLevel.ToString();
                finalValuesList[2] = levelLogicManager.totalStunnedEnemies.ToString();
                finalValuesList[3] = doneLastPlayerSighting.discoveredTimes.ToString();
                finalValuesList[4] = (int)actualMissionData.missionTimer / 60 + ":" + ((int)actualMissionData.missionTimer % 60).ToString("00");
                finalValuesList[5] = string.Empty;
                //
                chachedWinMoneyStringForMoneyUpdates = winTextMesh[5].text;
                //
                if(Application.loadedLevel == 3){
                    levelLogicManager.pickedMoney = 0;
                    levelLogicManager.headShottedEnemies = 0;
                    levelLogicManager.totalKilledEnemies = 0;
                    levelLogicManager.totalStunnedEnemies = 0;
                    doneLastPlayerSighting.discoveredTimes = 0;
                }

                // Half the mission-complete reward, by integer division: 300 gives 150, and 301
                // also gives 150.
                int _missionCompleteMoneyReward = levelLogicManager.missionCompleteReward / 2;

                // The sum tested and shown here is half the mission-complete reward plus mission
                // money and picked money, plus 10 per headshot and 20 per stun, minus 30 per
                // discovery; kills add nothing. Example: 150 + 100 + 50 + 2×10 + 1×20 − 3×30 =
                // 250, shown as 500 with the booster.
                if(donePlayerHealth.moneyBoosterIsActive){
                    // As on sniper levels, a sum of zero or less credits nothing and the line
                    // shows 0.
                    if((_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                        levelLogicManager.pickedMoney + 
                        (levelLogicManager.headShottedEnemies * 10) + 
                        (levelLogicManager.totalStunnedEnemies * 20) - 
                        (doneLastPlayerSighting.discoveredTimes * 30)) * 2 > 0){
                        playerInformation.totalMoney += ((_missionCompleteMoneyReward + levelLogicManager.pickedMoney + 
                            (levelLogicManager.headShottedEnemies * 10) + 
                            (levelLogicManager.totalStunnedEnemies * 20) - 
                            (doneLastPlayerSighting.discoveredTimes * 30)) * 2);
                        winTextMesh[5].text = winTextMesh[5].text + "\n" + 
                            ((_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                            levelLogicManager.pickedMoney + 
                            (levelLogicManager.headShottedEnemies * 10) + 
                            (levelLogicManager.totalStunnedEnemies * 20) - 
                            (doneLastPlayerSighting.discoveredTimes * 30)) * 2).ToString();
                    }else{
                        winTextMesh[5].text = winTextMesh[5].text + "\n" + 0;
                    }
                }else{
                    if((_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                        levelLogicManager.pickedMoney + 
                        (levelLogicManager.headShottedEnemies * 10) + 
                        (levelLogicManager.totalStunnedEnemies * 20) - 
                        (doneLastPlayerSighting.discoveredTimes * 30)) > 0){
                        playerInformation.totalMoney += (_missionCompleteMoneyReward + levelLogicManager.pickedMoney + 
                            (levelLogicManager.headShottedEnemies * 10) + 
                            (levelLogicManager.totalStunnedEnemies * 20) - 
                            (doneLastPlayerSighting.discoveredTimes * 30));
                        winTextMesh[5].text = winTextMesh[5].text + "\n" + (_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                            levelLogicManager.pickedMoney + 
                            (levelLogicManager.headShottedEnemies * 10) + 
                            (levelLogicManager.totalStunnedEnemies * 20) - 
                            (doneLastPlayerSighting.discoveredTimes * 30)).ToString();
                    }else{
                        winTextMesh[5].text = winTextMesh[5].text + "\n" + 0;
                    }
                }
            }//fine isSniperLevel
		} else {
			// Open-world win: picked money is credited at once, and a picked object is granted by
			// kind: 0 adds an item, 1 a part, 2 diamonds and 3 money.
			playerInformation.totalMoney += levelLogicManager.pickedMoney;
			if (levelLogicManager.openWorldObjectIsPicked == true) {
				if (actualMissionData.openWorldObjectKind == 0)
				{
					// SendMessage calls AddOneItem by name on the PlayerInformation object. IDs
					// above 5 also count as a chip at index ID − 6, so ID 8 adds chip 2.
					playerInformation.SendMessage("AddOneItem", actualMissionData.openWorldObjectID);
					if (actualMissionData.openWorldObjectID > 5)
                    {
                        chipLevelSaveState.AddOneChip(actualMissionData.openWorldObjectID - 6);
					}
					iconOfPickedObject = actualMissionData.openWorldObjectTexture;
					textOfPickedObject = actualMissionData.openWorldObjectName;
				} else if (actualMissionData.openWorldObjectKind == 1) {
					partsNeddedSaveState.AddOnePart(actualMissionData.openWorldObjectID);
					iconOfPickedObject = actualMissionData.openWorldObjectTexture;
					textOfPickedObject = actualMissionData.openWorldObjectName;
				} else if (actualMissionData.openWorldObjectKind == 2) {
					playerInformation.totalDiamonds += actualMissionData.openWorldObjectDiamonds;
					iconOfPickedObject = actualMissionData.openWorldObjectTexture;
					textOfPickedObject = actualMissionData.openWorldObjectDiamonds.ToString() + "\n" + actualMissionData.openWorldObjectName;
				} else if (actualMissionData.openWorldObjectKind == 3){
					playerInformation.totalMoney += actualMissionData.openWorldObjectMoney;
					iconOfPickedObject = actualMissionData.openWorldObjectTexture;
					textOfPickedObject = actualMissionData.openWorldObjectMoney.ToString() + "\n" + actualMissionData.openWorldObjectName;
				}
			}else{
				// With nothing picked, diamonds and bag money are zeroed so the reveal shows no
				// haul, and the panel gets the nothing-picked icon and name from
				// LevelLogicManager.
				levelLogicManager.pickedDiamonds = 0;
				levelLogicManager.ow_PickedBagMoney = 0;
				actualMissionData.openWorldObjectDiamonds = 0;
				actualMissionData.openWorldObjectMoney = 0;
				iconOfPickedObject = levelLogicManager.nothigPickedObjectTexture;
				textOfPickedObject = levelLogicManager.nothingPickedObjectName;
			}
		}
		// Starts the reveal; the first entry appears after this wait plus the 0.1 seconds at the
		// top of ShowNextGameObject.
		StartCoroutine(CalcolateNextTimer(nextWinEventWaitTime));
	}
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	public void StartDeadScreen()
	{
		// A death uses the same index and value slots; here stuns are also shown out of the
		// level's enemy count.
		index = 0;
		winLoseSelector = false;
		//
		finalValuesList[0] = levelLogicManager.headShottedEnemies.ToString();
		finalValuesList[1] = levelLogicManager.totalKilledEnemies.ToString() + " / " + levelLogicManager.totalNumberOfEnemiesInLevel.ToString();
		finalValuesList[2] = levelLogicManager.totalStunnedEnemies.ToString() + " / " + levelLogicManager.totalNumberOfEnemiesInLevel.ToString();
		finalValuesList[3] = doneLastPlayerSighting.discoveredTimes.ToString();
		finalValuesList[4] = (int)actualMissionData.missionTimer / 60 + ":" + ((int)actualMissionData.missionTimer % 60).ToString("00");
		finalValuesList[5] = string.Empty;
		//
		StartCoroutine(CalcolateNextTimer(nextLoseEventWaitTime));
		// The share button is hidden as soon as the player dies, while the reveal carries on.
		shareButton_INSP.SetActive(false);
	}
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	private IEnumerator ShowNextGameObject()
	{
		// Each step waits 0.1 seconds before acting, on top of the wait already spent in
		// CalcolateNextTimer.
		yield return new WaitForSeconds(0.1f);

		// One reveal step picks the list by level kind and outcome, writes text into the entry at
		// index if it needs any, shows it with a sound, moves index on, and schedules the next
		// step while entries remain.
		if (levelLogicManager.openWorldLevel) {
			if(winLoseSelector){
				// Open-world win entries get their content here: 1 is picked money, 3 is diamonds
				// (0 when no object was picked), 4 is the picked object's icon, 5 its caption, and
				// 6 the time appended after four spaces. Other indices are only shown.
				switch(index){
					case 1:
						openWorldWinTextMesh[index].text = levelLogicManager.pickedMoney.ToString();
					break;
					case 3:
						if(levelLogicManager.openWorldObjectIsPicked){
							openWorldWinTextMesh[index].text = levelLogicManager.pickedDiamonds.ToString();
						}else{
							openWorldWinTextMesh[index].text = "0";
						}
					break;	
					case 4:
						openWorldWinObjectToShowList[index].GetComponent<Renderer>().material.mainTexture = iconOfPickedObject;
					break;	
					case 5:
						openWorldWinTextMesh[index].text = textOfPickedObject;
					break;	
					case 6:
						openWorldWinTextMesh[index].text = openWorldWinTextMesh[index].text + spacing[3] + (int)actualMissionData.missionTimer / 60 + ":" + ((int)actualMissionData.missionTimer % 60).ToString("00");
					break;	
				}
				openWorldWinObjectToShowList[index].SetActive(true);
				PlayAudioClip(showWritesClip);
				index += 1;
				// When the open-world win list is done, only the best-time badge may appear; on
				// open-world levels the skull panel and reward panels don't follow.
				if(index < openWorldWinObjectToShowList.Length) {
					StartCoroutine(CalcolateNextTimer(nextWinEventWaitTime / 2));
				}else{
					if(actualMissionData.newBestTime == true){
						if(newOWBestTime_GO.activeInHierarchy == false){
							newOWBestTime_GO.SetActive(true);
						}
					}
				}
			}else{
				// Death entries are only activated in order, and the sequence ends when the list
				// runs out.
				loseObjectToShowList[index].SetActive(true);
				PlayAudioClip(showWritesClip);
				index += 1;
				if(index < loseObjectToShowList.Length) {
					StartCoroutine(CalcolateNextTimer(nextLoseEventWaitTime));
				}
			}
		} else {			
			if (levelLogicManager.tutorialLevel == false) {
                if(levelLogicManager.isSniperLevel){
                    if(winLoseSelector){
                        // Entries without a TextMesh get no text; those with one get this index's
                        // padding and value appended, which needs index to be 5 or less.
                        if (sniperWinTextMesh[index] != null) {
                            sniperWinTextMesh [index].text = sniperWinTextMesh [index].text + spacing [index] + finalValuesList [index];
                        }
                        sniperWinObjectToShowList[index].SetActive(true);
                        PlayAudioClip(showWritesClip);
                        index +=1;
                        if(index < sniperWinObjectToShowList.Length) {
                            StartCoroutine(CalcolateNextTimer(nextWinEventWaitTime));
                        }else{
                            // The badge is switched on only if it isn't already active, and then
                            // the skull panel and reward panels start.
                            if(actualMissionData.newBestTime == true){
                                if(newSniperBestTime_GO.activeInHierarchy == false){
                                    newSniperBestTime_GO.SetActive(true);
                                }
                            }
                            ShowRewardState();
                        }
                    }else{
                        loseObjectToShowList[index].SetActive(true);
                        PlayAudioClip(showWritesClip);
                        index += 1;
                        if(index < loseObjectToShowList.Length) {
                            StartCoroutine(CalcolateNextTimer(nextLoseEventWaitTime));
                        }
                    }//fine if winLoseSelector
                }else{
    				if(winLoseSelector){
    					// Same rule as the sniper list: the value comes from finalValuesList at
    					// the same index, so line i of the inspector list shows stat i.
    					if (winTextMesh [index] != null) {
    						winTextMesh [index].text = winTextMesh [index].text + spacing [index] + finalValuesList [index];
    					}
    					winObjectToShowList[index].SetActive(true);
    					PlayAudioClip(showWritesClip);
    					index +=1;
    					if(index < winObjectToShowList.Length) {
    						StartCoroutine(CalcolateNextTimer(nextWinEventWaitTime));
    					}else{
    						if(actualMissionData.newBestTime == true){
    							if(newBestTime_GO.activeInHierarchy == false){
    								newBestTime_GO.SetActive(true);
    							}
    						}
    						ShowRewardState();
    					}
    				}else{
    					loseObjectToShowList[index].SetActive(true);
    					PlayAudioClip(showWritesClip);
    					index += 1;
    					if(index < loseObjectToShowList.Length) {
    						StartCoroutine(CalcolateNextTimer(nextLoseEventWaitTime));
    					}
    				}//fine if winLoseSelector
                }//fine if-else isSniperLevel
			}else {
				// Tutorial win hides the restart and double-money buttons at each step; reaching
				// the end of the list does nothing more.
				if(winLoseSelector){
					restartButtonForTutorial.SetActive(false);
					doubleMoneyButtonForTutorial.SetActive(false);
					//---goCoon -- goCoon -- goCoon -- goCoon -- goCoon --
					tutorialWinObjectToShowList[index].SetActive(true);
					PlayAudioClip(showWritesClip);
					index +=1;
					if(index < tutorialWinObjectToShowList.Length) {
						StartCoroutine(CalcolateNextTimer(nextLoseEventWaitTime));
					}
				}else{
					// Tutorial death hides the double-money and menu buttons instead, and the
					// restart button stays.
					doubleMoneyButtonForTutorial.SetActive(false);
					menuButtonForTutorial.SetActive(false);
					//---goCoon -- goCoon -- goCoon -- goCoon -- goCoon --
					tutorialLoseObjectToShowList[index].SetActive(true);
					PlayAudioClip(showWritesClip);
					index +=1;
					if(index < tutorialLoseObjectToShowList.Length) {
						StartCoroutine(CalcolateNextTimer(nextLoseEventWaitTime));
					}
				}//fine if winLoseSelector
			}//fine if-else livello tutorial
		}//fine if_else openWorldLevel / non
	}//end er.
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	private IEnumerator CalcolateNextTimer(float WaitTime)
	{
		// The other half of the reveal loop: after the wait it starts a fresh ShowNextGameObject,
		// which starts this coroutine again only while entries remain, so the loop stops by itself
		// at the end of a list.
		yield return new WaitForSeconds(WaitTime);
		StartCoroutine(ShowNextGameObject());
	}//end er.
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	private void PlayAudioClip(AudioClip clip)
	{
		// PlayOneShot lets clips overlap, so a reveal sound and a reward sound can play together.
		GetComponent<AudioSource> ().PlayOneShot (clip);
	}
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	////v
	// INIT SKULL REWARD INIT SKULL REWARD INIT SKULL REWARD INIT SKULL REWARD INIT SKULL REWARD
	////v
    //EEEEEEEEEEEEEEEENNNNNNNNNNNNNNNNNNNTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTEEEEEEEEEEEEEEEERRRRRRRRRRRR CHECK CHECK CHECK CHECK MISSION STATE
    public bool[] CheckRewardState()
	{
		// Compares the objectives already saved for this mission with this run's results. The
		// returned array is true only for objectives earned now for the first time; ones already
		// taken return false but still show gold. Example: saved [true, false, false], no
		// discoveries, 10 of 12 enemies killed: it returns [false, true, false] and sets level-end
		// and no-discovery gold, leaving the all-killed flag as it was.
		secretYetFoundedInAnotherSession = actualMissionData.secretFounded;
		//--
		bool[] actualTakenRewardsArray = actualMissionData.GetActualMissionRewardsTaken();
		// New bool arrays start false; the loop also clears showSkullRewardTakenNow, so a second
		// call doesn't announce the first call's objectives again.
		bool[] returnedTakenRewardsArray = new bool[3];
		for (int i = 0; i < returnedTakenRewardsArray.Length; i++) {
			returnedTakenRewardsArray[i] = false;
			showSkullRewardTakenNow[i] = false;
		}
		// Objective 0, finishing the level, has no further condition, so after its block
		// rewardLevelEnd is always true.
		rewardObjectiveReached = false;
		//--
		if (actualTakenRewardsArray [0] == false) {
			returnedTakenRewardsArray [0] = true;
			rewardObjectiveReached = true;
			rewardLevelEnd = true;
			showSkullRewardTakenNow [0] = true;
		} else {
			rewardLevelEnd = true;
		}
		//--
		if (actualTakenRewardsArray [1] == false) {
			// Zero or fewer discoveries earns the no-discovery objective.
			if (doneLastPlayerSighting.discoveredTimes <= 0) {
				returnedTakenRewardsArray [1] = true;
				rewardObjectiveReached = true;
				rewardNoDiscovers = true;
				showSkullRewardTakenNow [1] = true;
			}
		} else {
			rewardNoDiscovers = true;
		}
		//--
		if (actualTakenRewardsArray [2] == false) {
			// Kills equal to or above the level's enemy count earn the all-killed objective.
			if (levelLogicManager.totalKilledEnemies >= levelLogicManager.totalNumberOfEnemiesInLevel) {
				returnedTakenRewardsArray [2] = true;
				rewardObjectiveReached = true;
				rewardAllKilled = true;
				showSkullRewardTakenNow [2] = true;
			}
		} else {
			rewardAllKilled = true;
		}
		//--
		if(rewardObjectiveReached == false){
            levelLogicManager.pickedDiamonds = 0;
            levelLogicManager.ow_PickedBagMoney = 0;
            actualMissionData.openWorldObjectDiamonds = 0;
            actualMissionData.openWorldObjectMoney = 0;
            iconOfPickedObject = levelLogicManager.nothigPickedObjectTexture;
            textOfPickedObject = levelLogicManager.nothingPickedObjectName;
		}
		//--
		return returnedTakenRewardsArray;
	}
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	private void ShowRewardState()
	{
		// Builds the skull panel once the win list is fully revealed, then hands over to the
		// reward panels.
		PlayAudioClip (showWritesClip);
        // Sniper levels colour the four skulls from the hordes saved as completed, which needs an
        // array of at least four entries; the fourth skull also sets
        // sniperAllHordesCompletedForReward.
        if(levelLogicManager.isSniperLevel){
            bool[] _sniperHordesCompletedBool = actualMissionData.GetSniperHordeCompleted();
            for (int i = 0; i < rewardObjectToShowList.Length; i++) {
                switch(i){
                case 0:

                break;
                case 1:
                    //tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt TITLE 
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = sniperMissionsTitleString;
                    break;
                case 2:
                    //t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1 TEXT 1
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = sniperHorde1Completed;
                    break;
                case 3:
                    //s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1 SKU 1
                    if(_sniperHordesCompletedBool[0] == true){
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = goldSkullTexture;
                    }else{
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = greySkullTexture;
                    }
                    break;
                case 4:
                    //t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2 TEXT 2
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = sniperHorde2Completed;
                    break;
                case 5:
                    //s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2 SKU 2
                    if(_sniperHordesCompletedBool[1] == true){
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = goldSkullTexture;
                    }else{
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = greySkullTexture;
                    }
                    break;
                case 6:
                    //t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3 TEXT 3
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = sniperHorde3Completed;
                    break;
                case 7:
                    //s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3 SKU 3
                    if(_sniperHordesCompletedBool[2] == true){
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = goldSkullTexture;
                    }else{
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = greySkullTexture;
                    }
                    break;
                case 8:
                    //t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4 TEXT 4
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = sniperHorde4Completed;
                    break;
                case 9:
                    //s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4 SKU 4
                    if(_sniperHordesCompletedBool[3] == true){
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = goldSkullTexture;
                        sniperAllHordesCompletedForReward = true;
                    }else{
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = greySkullTexture;
                        sniperAllHordesCompletedForReward = false;
                    }
                    break;
                }//fine switch
                rewardObjectToShowList[i].SetActive(true);
            }//fine ciclo    
        }else{
            // Normal levels colour three skulls from the objective flags set by CheckRewardState,
            // and the fourth from a secret found in this level or saved earlier.
            for (int i = 0; i < rewardObjectToShowList.Length; i++) {
                switch(i){
                case 0:

                break;
                case 1:
                    //tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt-tt TITLE 
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = doneMissionsTitleString;
                    break;
                case 2:
                    //t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1-t1 TEXT 1
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = doneMissionsLevelEndString;
                    break;
                case 3:
                    //s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1-s1 SKU 1
                    if(rewardLevelEnd){
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = goldSkullTexture;
                    }else{
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = greySkullTexture;
                    }
                    break;
                case 4:
                    //t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2-t2 TEXT 2
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = doneMissionsNoDiscoverString;
                    break;
                case 5:
                    //s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2-s2 SKU 2
                    if(rewardNoDiscovers){
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = goldSkullTexture;
                    }else{
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = greySkullTexture;
                    }
                    break;
                case 6:
                    //t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3-t3 TEXT 3
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = doneMissionsAllKilledString;
                    break;
                case 7:
                    //s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3-s3 SKU 3
                    if(rewardAllKilled){
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = goldSkullTexture;
                    }else{
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = greySkullTexture;
                    }
                    break;
                case 8:
                    //t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4-t4 TEXT 4
                    rewardObjectToShowList[i].GetComponent<TextMesh>().text = doneMissionSecretFoundedString;
                    break;
                case 9:
                    //s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4-s4 SKU 4
                    if((secretFoundedDuringThisLevel == true) || (secretYetFoundedInAnotherSession == true)){
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = goldSkullTexture;
                    }else{
                        rewardObjectToShowList[i].GetComponent<Renderer>().material.mainTexture = greySkullTexture;
                    }
                    break;
                }//fine switch
                rewardObjectToShowList[i].SetActive(true);
            }//fine ciclo
            
        }//fine if-else isSniperLevel
		// Goes straight on to the first reward panel, or to the bottom buttons when there is none.
		ShowRewardsScreen ();
		////v
		//FFFFFFFFFFFFFFFFFFFFFFFFFFF FINE INIT SKULL REWARD FINE INIT SKULL REWARD FINE INIT SKULL REWARD FINE INIT SKULL REWARD FINE INIT SKULL REWARD FINE INIT SKULL REWARD
		////v
    }
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	public void ShowRewardsScreen()
	{
		// Each call shows at most one reward panel and grants what it announces; closing the panel
		// calls this method again, so pending rewards come one after another. When a call shows
		// nothing, the win screen's bottom buttons are requested instead.
		bool rewardShowed = false;
        if(levelLogicManager.isSniperLevel){
            // Sniper flow: the sniper stats are hidden, then a single item reward is granted if
            // all hordes were done and it hasn't been shown yet.
            for (int i = 0; i < sniperWinObjectToHideFromReward.Length; i++) {
                sniperWinObjectToHideFromReward[i].SetActive(false);
            }
            if(sniperItemRewardShowed == false && sniperAllHordesCompletedForReward == true){
                //
                rewardShowed = true;
                PlayAudioClip (showRewardClip);
                sniperItemRewardShowed = true;
                // CreateNewObjectForSniper fills the openWorldObject fields of actualMissionData,
                // which the branches below read to grant and display the reward by kind.
                actualMissionData.CreateNewObjectForSniper(levelLogicManager);
                //
                if (actualMissionData.openWorldObjectKind == 0)
                {
                    playerInformation.SendMessage("AddOneItem", actualMissionData.openWorldObjectID);
                    if (actualMissionData.openWorldObjectID > 5)
                    {
                        chipLevelSaveState.AddOneChip(actualMissionData.openWorldObjectID - 6);
                    }
                    iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                    textOfPickedObject = actualMissionData.openWorldObjectName;
                } else if (actualMissionData.openWorldObjectKind == 2) {
                    playerInformation.totalDiamonds += actualMissionData.openWorldObjectDiamonds;
                    iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                    textOfPickedObject = actualMissionData.openWorldObjectDiamonds.ToString() + "\n" + actualMissionData.openWorldObjectName;
                } else if (actualMissionData.openWorldObjectKind == 3){
                    playerInformation.totalMoney += actualMissionData.openWorldObjectMoney;
                    iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                    textOfPickedObject = actualMissionData.openWorldObjectMoney.ToString() + "\n" + actualMissionData.openWorldObjectName;
                }
                rewardItemTileText.text = rewardScreenTitleString;
                rewardItemMaterial.material.mainTexture = iconOfPickedObject;
                rewardItemText.text = textOfPickedObject;
                rewardScreen.SetActive (true);
            }
            if (rewardShowed == false) {
                endLevelController.ShowBottomButtonForWinScreen();
            }
        }else{
            // Normal flow, in priority order: the three newly earned objectives, one per call;
            // then the secret step, once; then the final item, when all three objectives are gold
            // and at least one was earned in this run.
            if (showSkullRewardTakenNow [0] == true) {
                atLeastOneObjectiveTakenInThisMission = true;
                rewardShowed = true;
                PlayAudioClip (showRewardClip);
                // The flag is cleared first, so the next call, after the panel is closed, moves on
                // to the next objective.
                showSkullRewardTakenNow[ 0] = false;
                rewardItemTileText.text = rewardScreenTitleMissionCompleteString;
                rewardItemMaterial.material.mainTexture = goldSkullTexture;
                rewardItemText.text = levelEndedText;
                moneyRewardItemText.text = doneMissionMoneyRewardString;

                // Each objective panel pays the full mission-complete reward, doubled by the
                // booster: 300 gives 300, or 600.
                int rr = levelLogicManager.missionCompleteReward;
                if(donePlayerHealth.moneyBoosterIsActive){
                    rr = (levelLogicManager.missionCompleteReward * 2);
                    playerInformation.totalMoney += rr;
                }else{
                    rr = levelLogicManager.missionCompleteReward;
                    playerInformation.totalMoney += rr;
                }
                moneyRewardItemNumericText.text = rr.ToString();
                rewardScreen.SetActive (true);
            } else if (showSkullRewardTakenNow [1] == true) {
                atLeastOneObjectiveTakenInThisMission = true;
                rewardShowed = true;
                PlayAudioClip (showRewardClip);
                showSkullRewardTakenNow[ 1] = false;
                rewardItemTileText.text = rewardScreenTitleMissionCompleteString;
                rewardItemMaterial.material.mainTexture = goldSkullTexture;
                rewardItemText.text = noDiscoversText;
                moneyRewardItemText.text = doneMissionMoneyRewardString;

                int rr = levelLogicManager.missionCompleteReward;
                if(donePlayerHealth.moneyBoosterIsActive){
                    rr = (levelLogicManager.missionCompleteReward * 2);
                    playerInformation.totalMoney += rr;
                }else{
                    rr = levelLogicManager.missionCompleteReward;
                    playerInformation.totalMoney += rr;
                }
                moneyRewardItemNumericText.text = rr.ToString();
                rewardScreen.SetActive (true);
            } else if (showSkullRewardTakenNow [2] == true) {
                atLeastOneObjectiveTakenInThisMission = true;
                rewardShowed = true;
                PlayAudioClip (showRewardClip);
                showSkullRewardTakenNow[ 2] = false;
                rewardItemTileText.text = rewardScreenTitleMissionCompleteString;
                rewardItemMaterial.material.mainTexture = goldSkullTexture;
                rewardItemText.text = allKilledText;
                moneyRewardItemText.text = doneMissionMoneyRewardString;

                int rr = levelLogicManager.missionCompleteReward;
                if(donePlayerHealth.moneyBoosterIsActive){
                    rr = (levelLogicManager.missionCompleteReward * 2);
                    playerInformation.totalMoney += rr;
                }else{
                    rr = levelLogicManager.missionCompleteReward;
                    playerInformation.totalMoney += rr;
                }

                moneyRewardItemNumericText.text = rr.ToString();
                rewardScreen.SetActive (true);
            } else if (secretFoundedShowed == false) {
                secretFoundedShowed = true;
                if (secretFoundedDuringThisLevel == true) {
                    rewardShowed = true;
                    PlayAudioClip (showRewardClip);
                    secretFoundedShowed = true;
                    // CreateNewWeaponPartOrItemReward fills the openWorldObject fields, granted by
                    // kind as in the other branches; the same panel also pays the mission-complete
                    // reward, doubled with the booster.
                    actualMissionData.CreateNewWeaponPartOrItemReward (levelLogicManager);
                    if (actualMissionData.openWorldObjectKind == 0) {
                        playerInformation.SendMessage ("AddOneItem", actualMissionData.openWorldObjectID);
                        if (actualMissionData.openWorldObjectID > 5) {
                            chipLevelSaveState.AddOneChip (actualMissionData.openWorldObjectID - 6);
                        }
                        iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                        textOfPickedObject = actualMissionData.openWorldObjectName;
                    } else if (actualMissionData.openWorldObjectKind == 1) {
                        partsNeddedSaveState.AddOnePart (actualMissionData.openWorldObjectID);
                        iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                        textOfPickedObject = actualMissionData.openWorldObjectName;
                    } else if (actualMissionData.openWorldObjectKind == 2) {
                        playerInformation.totalDiamonds += actualMissionData.openWorldObjectDiamonds;
                        iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                        textOfPickedObject = actualMissionData.openWorldObjectDiamonds.ToString () + "\n" + actualMissionData.openWorldObjectName;
                    } else if (actualMissionData.openWorldObjectKind == 3) {
                        playerInformation.totalMoney += actualMissionData.openWorldObjectMoney;
                        iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                        textOfPickedObject = actualMissionData.openWorldObjectMoney.ToString () + "\n" + actualMissionData.openWorldObjectName;
                    }
                    rewardItemTileText.text = rewardScreenTitleString;
                    rewardItemMaterial.material.mainTexture = iconOfPickedObject;
                    rewardItemText.text = textOfPickedObject;
                    moneyRewardItemText.text = doneMissionMoneyRewardString;

                    int rr = levelLogicManager.missionCompleteReward;
                    if(donePlayerHealth.moneyBoosterIsActive){
                        rr = (levelLogicManager.missionCompleteReward * 2);
                        playerInformation.totalMoney += rr;
                    }else{
                        rr = levelLogicManager.missionCompleteReward;
                        playerInformation.totalMoney += rr;
                    }
                    moneyRewardItemNumericText.text = rr.ToString();
                    rewardScreen.SetActive (true);
                } else {
                    RewardScreenBackButtonPressed();
                }
            } else if ((itemRewardShowed == false) & (rewardLevelEnd == true) & (rewardNoDiscovers == true) & (rewardAllKilled == true) & (atLeastOneObjectiveTakenInThisMission == true)) {
                rewardShowed = true;
                PlayAudioClip (showRewardClip);
                itemRewardShowed = true;
                actualMissionData.CreateNewObjectForReward (levelLogicManager);
                // The item panel hides the money caption, amount and icon, since no money comes
                // with it.
                moneyRewardItemText.gameObject.SetActive(false);
                moneyRewardItemNumericText.gameObject.SetActive(false);
                moneyRewardItemIcon.SetActive(false);
                if (actualMissionData.openWorldObjectKind == 0) {
                    playerInformation.SendMessage ("AddOneItem", actualMissionData.openWorldObjectID);
                    if (actualMissionData.openWorldObjectID > 5) {
                        chipLevelSaveState.AddOneChip (actualMissionData.openWorldObjectID - 6);
                    }
                    iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                    textOfPickedObject = actualMissionData.openWorldObjectName;
                } else if (actualMissionData.openWorldObjectKind == 1) {
                    partsNeddedSaveState.AddOnePart (actualMissionData.openWorldObjectID);
                    iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                    textOfPickedObject = actualMissionData.openWorldObjectName;
                } else if (actualMissionData.openWorldObjectKind == 2) {
                    playerInformation.totalDiamonds += actualMissionData.openWorldObjectDiamonds;
                    iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                    textOfPickedObject = actualMissionData.openWorldObjectDiamonds.ToString () + "\n" + actualMissionData.openWorldObjectName;
                } else if (actualMissionData.openWorldObjectKind == 3) {
                    playerInformation.totalMoney += actualMissionData.openWorldObjectMoney;
                    iconOfPickedObject = actualMissionData.openWorldObjectTexture;
                    textOfPickedObject = actualMissionData.openWorldObjectMoney.ToString () + "\n" + actualMissionData.openWorldObjectName;
                }
                rewardItemTileText.text = rewardScreenTitleString;
                rewardItemMaterial.material.mainTexture = iconOfPickedObject;
                rewardItemText.text = textOfPickedObject;
                rewardScreen.SetActive (true);
            }//fine IF
            // Nothing was announced on this call, so EndLevelController shows the win screen's
            // bottom buttons.
            if (rewardShowed == false) {
                endLevelController.ShowBottomButtonForWinScreen();
            }//fine ELSE
        }//fine if-else isSniperLevel
	}
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	public void RewardScreenBackButtonPressed()
	{
		// Hiding first and then running ShowRewardsScreen again moves to the next pending reward,
		// or to the bottom buttons when none is left.
		rewardScreen.SetActive (false);
		ShowRewardsScreen ();
	}
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	////v
	//LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI 
	//setter -- setter -- setter -- setter -- setter -- setter -- setter -- setter -- setter -- setter -- setter -- setter -- setter -- setter -- setter -- --
	public void SecretFoundedDuringthisLevelForReward(bool _founded)
	{
		// Setter for the secret flag; it only counts if called before the skull panel and reward
		// panels are built.
		secretFoundedDuringThisLevel = _founded;
	}//fine
	//-- -- -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- getter -- 
	public bool GetSecretFoundedDuringthisLevelState()
	{
		// Read access to the same flag.
		return secretFoundedDuringThisLevel;
	}//fine
	////v
	//LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI LEGGI
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	////v
	// AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD AD 
	public void ButtonPressed_WatchAdForDoubleEarnings()
	{
		// With an ad available, the button is hidden and the ad is started through
		// UAdvertisingManager; otherwise the button shows the not-available text and stays usable.
		if (uAdvertisingManager.CheckAdvertisingAvailability () == true) {
			watchADForDoubleEarningsButton_GO.SetActive(false);
			uAdvertisingManager.WatchUADForDoubleEarnings();
		}else{
			watchADForDoubleEarningsTextMesh.text = noAvailableAdForDoubleEarnings;
		}
	}//fine
	//--  ---  --- end funct --  ---  --- end funct -- start funct -- start funct
	public void AdWatchedForDoubleEarningCompleted()
	{
        // Credits an extra share of the end payout and rewrites the money line from the caption
        // cached in StartWinScreen, so the new figure replaces the old one. It works from the
        // current counters, so they must still hold their end-of-level values.
        if(levelLogicManager.isSniperLevel){
            // Sniper levels add the same sum as StartWinScreen once more (twice with the booster),
            // and the line shows the sum times 2 (times 4 with the booster). Example: a sum of 450
            // adds 450 and shows 900; with the booster it adds 900 and shows 1800.
            if ((actualMissionData.missionMoney + 
                levelLogicManager.pickedMoney + 
                (levelLogicManager.headShottedEnemies * 20) + 
                (levelLogicManager.totalKilledEnemies * 70) +
                (levelLogicManager.totalStunnedEnemies * 30) - 
                (doneLastPlayerSighting.discoveredTimes * 40)) > 0) {
                playerInformation.totalMoney += (actualMissionData.missionMoney + 
                    levelLogicManager.pickedMoney + 
                    (levelLogicManager.headShottedEnemies * 20) + 
                    (levelLogicManager.totalKilledEnemies * 70) +
                    (levelLogicManager.totalStunnedEnemies * 30) - 
                    (doneLastPlayerSighting.discoveredTimes * 40)) * (donePlayerHealth.moneyBoosterIsActive ? 2 : 1);
                sniperWinTextMesh[2].text = chachedWinMoneyStringForMoneyUpdates + "\n" + 
                    ((actualMissionData.missionMoney + 
                    levelLogicManager.pickedMoney + 
                    (levelLogicManager.headShottedEnemies * 20) + 
                    (levelLogicManager.totalKilledEnemies * 70) +
                    (levelLogicManager.totalStunnedEnemies * 30) - 
                    (doneLastPlayerSighting.discoveredTimes * 40)) * (donePlayerHealth.moneyBoosterIsActive ? 4 : 2)).ToString();
            }else{
                // With a sum of zero or less, nothing is added and the line reads 0.
                sniperWinTextMesh[2].text = totalEarnedString + "\n" +0;
            }
        }else{
            // Normal levels use the same half reward and weights as StartWinScreen. With the
            // booster the sum is added times 2 and shown times 4; without it, it is added once and
            // shown times 2.
            int _missionCompleteMoneyReward = levelLogicManager.missionCompleteReward / 2;

            if ((_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                levelLogicManager.pickedMoney + 
                (levelLogicManager.headShottedEnemies * 10) + 
                (levelLogicManager.totalStunnedEnemies * 20) - 
                (doneLastPlayerSighting.discoveredTimes * 30)) > 0) {
                if(donePlayerHealth.moneyBoosterIsActive){
                    playerInformation.totalMoney += (((_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                        levelLogicManager.pickedMoney + 
                        (levelLogicManager.headShottedEnemies * 10) + 
                        (levelLogicManager.totalStunnedEnemies * 20) - 
                        (doneLastPlayerSighting.discoveredTimes * 30))) * 2);
                    winTextMesh[5].text = chachedWinMoneyStringForMoneyUpdates + "\n" + 
                        ((((_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                        levelLogicManager.pickedMoney + 
                        (levelLogicManager.headShottedEnemies * 10) + 
                        (levelLogicManager.totalStunnedEnemies * 20) - 
                        (doneLastPlayerSighting.discoveredTimes * 30))) * 4)).ToString();
                }else{
                    playerInformation.totalMoney += ((_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                        levelLogicManager.pickedMoney + 
                        (levelLogicManager.headShottedEnemies * 10) + 
                        (levelLogicManager.totalStunnedEnemies * 20) - 
                        (doneLastPlayerSighting.discoveredTimes * 30)));
                    winTextMesh[5].text = chachedWinMoneyStringForMoneyUpdates + "\n" + 
                        (((_missionCompleteMoneyReward + actualMissionData.missionMoney + 
                        levelLogicManager.pickedMoney + 
                        (levelLogicManager.headShottedEnemies * 10) + 
                        (levelLogicManager.totalStunnedEnemies * 20) - 
                        (doneLastPlayerSighting.discoveredTimes * 30))) * 2).ToString();
                }
            }else{
                winTextMesh[5].text = chachedWinMoneyStringForMoneyUpdates + "\n" + 0;
            }
        }
        // The reward clip plays whichever branch ran, including the zero case.
        PlayAudioClip (showRewardClip);
	}//fine-----fine-----fine-----fine-----fine-----fine-----fine-----fine-----fine-----fine---
}//fine class
