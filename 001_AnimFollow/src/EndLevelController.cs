/*
 * Drives the end of a gameplay level. It watches for the player finishing or dying, then blacks
 * out the player view, turns off enemy sight, the GameController audio and the mission timer,
 * records rewards and saves, and after a two-second coroutine switches to the level-ended camera
 * and starts the win or dead screen. Awake gathers references, some only outside the TitleScreen
 * and MainScreen scenes. LateUpdate is the only place that fires the screens, reacting to the
 * playerFinishedLevel and playerIsDead flags set elsewhere. It also keeps the guard lists
 * enemiesInLevel and enemiesAI, which must always be changed together because each guard's
 * position is passed to it through InitializeGuard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndLevelController : MonoBehaviour
{
    /// <summary>
    /// Set from outside. While it is true and the dead screen has not yet been shown, LateUpdate
    /// shows it once. ResetEndLevel clears it together with playerDeadScreenShowed.
    /// </summary>
    public bool                 playerIsDead = false;
    DonePlayerHealth            playerHealth;
    Camera                      levelEndedCamera;
    Camera                      playerCamera;
    Camera                      cinematicCamera;
    Material                    levelEndedBackground;
    EndLevelScreenManager       endLevelScreenManager;
    /// <summary>
    /// Kept index-aligned with enemiesAI: entry i here and entry i there belong to the same guard,
    /// and i is the value that guard received through InitializeGuard.
    /// </summary>
    public List<GameObject>     enemiesInLevel = new List<GameObject>();
    public List<GameObject>     shootingEnemiesInLevel = new List<GameObject>();
    /// <summary>
    /// Receives guards moved out of enemiesInLevel by RemoveKilledGuardEnemyForLevelEnd.
    /// RemoveDeadGuardFromList takes them out again by guardID.
    /// </summary>
    public List<GameObject>     deadGuardInLevel = new List<GameObject>();
    GameObject[]                enemiesInLevelArray;
    public List<DoneEnemyAI>    enemiesAI = new List<DoneEnemyAI>();
    GameObject[]                alarmCameraList;
    /// <summary>
    /// Four flags read by GetSniperHordeCompleted, which returns true only if all of them are true.
    /// </summary>
    public bool[]               sniperHordeCompleted = new bool[4];
    GameObject                  playerSphereColldier;
    ShaderManager               shaderManager;
    PlayerEnemySight_Optim      playerEnemySight_Optim;
    GameObject                  gameController;
    Animation                   levelEndedButtonAnimation;
    float                       timer = 0.0f;
    /// <summary>
    /// Seconds that LateUpdate counts after playerFinishedLevel turns true before the win sequence
    /// starts. The coroutine started by ShowPlayerFinishedLevelScreen then waits two more seconds
    /// before the screen swap.
    /// </summary>
    public float                showEndingScreenWaitTime;
    public bool                 playerFinishedLevel = false;
    /// <summary>
    /// showEndingScreen is a one-frame handoff from the timer to the screen call.
    /// endingScreenShowed keeps the win screen from running twice and is not cleared by
    /// ResetEndLevel, unlike playerDeadScreenShowed.
    /// </summary>
    bool                        showEndingScreen = false;
    bool                        endingScreenShowed = false;
    bool                        playerDeadScreenShowed = false;
    ApplicationStateManager     applicationStateManager;
    TouchLogic                  touchLogic;
    ActualMissionData           actualMissionData;
    LevelLogicManager           levelLogicManager;
    DoneLastPlayerSighting      doneLastPlayerSighting;
    PlayerInformation           playerInformation;
    QualityManager              qualityManager;
    /// <summary>
    /// When sendTestEmail_Data is set, both the dead path and the win path send a summary through
    /// SendTesterEmail before saving.
    /// </summary>
    [Header("TEST EMAIL SENDER")]
    public bool                 sendTestEmail_Data = false;
    SendEmail_Gmail             sendEmail_Gmail;
    SaveGameController          saveGameController;
    public bool                 secretFoundedDuringThisLevel = false;
    DialogueSystem              dialogueSystem;
    ActiveEnemyManager          activeEnemyManager;

    /// <summary>
    /// Lookups guarded by the scene-name test are skipped in TitleScreen and MainScreen, so
    /// levelEndedCamera and the end-screen references stay null there. The lookups that run in
    /// every scene call GetComponent on the result of Find or FindGameObjectWithTag, so a missing
    /// tagged or named object throws here.
    /// </summary>
    void Awake()
    {
        if (Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName!="MainScreen")
        {
            playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
            qualityManager = GetComponent<QualityManager>();
        }

        applicationStateManager = GetComponent<ApplicationStateManager>();
        saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
        activeEnemyManager = GetComponent<ActiveEnemyManager>();


        // these serve only in the screens of gameplay
        if (Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen")
        {
            endLevelScreenManager = GameObject.Find("LevelEndedScene").GetComponent<EndLevelScreenManager>();
            levelEndedCamera = GameObject.Find("LevelEndedCamera").GetComponent<Camera>();
            levelEndedBackground = GameObject.Find("BackGround").GetComponent<MeshRenderer>().material;
            playerSphereColldier = GameObject.Find("PlayerSphereCollider");
            shaderManager = playerSphereColldier.GetComponent<ShaderManager>();
            playerEnemySight_Optim = playerSphereColldier.GetComponent<PlayerEnemySight_Optim>();
            qualityManager = GetComponent<QualityManager>();
            dialogueSystem = GetComponent<DialogueSystem>();
            levelEndedButtonAnimation = GameObject.Find("LevelEndedButton").GetComponent<Animation>();
            levelLogicManager = GetComponent<LevelLogicManager>();
            doneLastPlayerSighting = GetComponent<DoneLastPlayerSighting>();
            playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
            alarmCameraList = GameObject.FindGameObjectsWithTag("AllarmCam");
        }


        // these serve in every scene
        gameController = GameObject.FindGameObjectWithTag("GameController");
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
        playerCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        cinematicCamera = GameObject.Find("CinematicCamera").GetComponent<Camera>();
        // Gives DonePlayerHealth a back reference to this controller.
        playerHealth.endLevelController_ABS = this;

        touchLogic = GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>();
        actualMissionData = GameObject.FindGameObjectWithTag("Player").GetComponent<ActualMissionData>();
        // In menu scenes this hands over a null camera. Both end-screen coroutines assign the
        // camera again after enabling it.
        touchLogic.endLevelCamera_ABS = levelEndedCamera;
        sendEmail_Gmail = GetComponent<SendEmail_Gmail>();

        
    }

    /// <summary>
    /// Returns the cached EndLevelScreenManager, or null when it was never found, as in TitleScreen
    /// and MainScreen unless SecretFoundedDuringthisLevel looked it up later. Unity's bool test
    /// also treats a destroyed component as missing.
    /// </summary>
    public EndLevelScreenManager GetEndLevelScreenManagerReference()
    {
        if (endLevelScreenManager)
            return endLevelScreenManager;
        else
            return null;
    }

    void LateUpdate()
    {
        // The timer only grows while playerFinishedLevel is set, and clearing that flag stops it.
        // For example, with showEndingScreenWaitTime 3 at a steady 60 fps, the win screen starts
        // after about 180 frames.
        if (playerFinishedLevel)
        {
            timer += Time.deltaTime;

            if (timer > showEndingScreenWaitTime)
            {
                showEndingScreen = true;
                playerFinishedLevel = false;
            }
        }

        if (showEndingScreen && endingScreenShowed==false)
        {
            endingScreenShowed = true;
            ShowPlayerFinishedLevelScreen();
            showEndingScreen = false;
        }

        

        // Checked every frame. ShowPlayerDeadScreen sets playerDeadScreenShowed, so the screen
        // appears once per death until ResetEndLevel clears both flags.
        if (playerIsDead && playerDeadScreenShowed==false)
        {
            ShowPlayerDeadScreen();
        }
    }


    /// <summary>
    /// The immediate effects happen here: the player and cinematic cameras black out, the failure
    /// background loads, enemy sight stops, the sphere collider radius is zeroed, the last sighting
    /// is reset, the GameController audio is muted and the mission timer stops. The swap to the
    /// end-screen camera waits two seconds in WaitAndShowDeadScreen. StartCoroutine returns at the
    /// first yield, so the save at the end runs before that wait is over.
    /// </summary>
    void ShowPlayerDeadScreen()
    {
        // As we remove cameras for FPV, I have to manually re-active main camera
        if (levelLogicManager.openWorldLevel)
        {
            levelLogicManager.FPS_UICameraActivationManager(false);
        }

        StartCoroutine(WaitAndShowDeadScreen(2));
        playerCamera.SendMessage("EnableBlackScreenAndRemainBlack");
        cinematicCamera.SendMessage("EnableBlackScreenAndRemainBlack");
        levelEndedBackground.mainTexture = Resources.Load("EndingBackgroundTextures/MisionFailedBackgroundTexture") as Texture;
        playerEnemySight_Optim.enableEnemySight = false;
        shaderManager.defaultSphereColliderRadius = 0.0f;
        gameController.GetComponent<DoneLastPlayerSighting>().position = gameController.GetComponent<DoneLastPlayerSighting>().resetPosition;
        gameController.GetComponent<AudioSource>().enabled=false;
        actualMissionData.StopTimer();
        playerDeadScreenShowed = true;
        if(sendTestEmail_Data)
            SendTesterEmail("DEAD");
        saveGameController.DeleteOldAndSaveGameNow();
    }

    /// <summary>
    /// Unlike the dead path, only the player camera gets the black-screen message here. The
    /// cinematic camera is disabled two seconds later in WaitAndShowGoodEndScreen.
    /// </summary>
    public void ShowPlayerFinishedLevelScreen()
    {
        
        // As we remove cameras for FPV, I have to manually re-active main camera
        if (levelLogicManager.openWorldLevel)
        {
            levelLogicManager.FPS_UICameraActivationManager(false);
        }

        playerCamera.SendMessage("EnableBlackScreenAndRemainBlack");
        levelEndedBackground.mainTexture = Resources.Load("EndingBackgroundTextures/MissionCompleteBackgroundTexture") as Texture;
        playerEnemySight_Optim.enableEnemySight = false;
        shaderManager.defaultSphereColliderRadius = 0.0f;
        gameController.GetComponent<DoneLastPlayerSighting>().position = gameController.GetComponent<DoneLastPlayerSighting>().resetPosition;
        gameController.GetComponent<AudioSource>().enabled=false;
        actualMissionData.StopTimer();

        // Exactly one reward branch runs, tested in this order: tutorial, sniper, open world, then
        // standard missions. A level flagged both tutorial and sniper therefore only gets the gold
        // skull and never calls SaveMissionParameters.
        if (levelLogicManager.tutorialLevel == true)
        {
            // Se sono in modalità tutotial aggiungo il teschio d'oro appena si finisce
            playerInformation.AddOneGoldSkull();
        }
        else if (levelLogicManager.isSniperLevel)
        {
            // Sniper and open-world levels save with no reward array and no secret flag.
            actualMissionData.SaveMissionParameters(null,false);
        }
        else if (levelLogicManager.openWorldLevel)
        {
            actualMissionData.SaveMissionParameters(null, false);
        }
        else
        {

            // Money restarts at zero. It gains missionCompleteReward once per true entry from
            // CheckRewardState, plus once more if the end screen reports a found secret. For
            // example, rewards {true, false, true} with a reward of 500 and a found secret give
            // 1500.
            actualMissionData.missionMoney = 0;
            bool[] _logic_rewardsObtained = endLevelScreenManager.CheckRewardState();
            for (int i = 0; i < _logic_rewardsObtained.Length; i++)
            {
                if (_logic_rewardsObtained[i] == true)
                {
                    actualMissionData.missionMoney += levelLogicManager.missionCompleteReward;
                }
            }

            if (endLevelScreenManager.GetSecretFoundedDuringthisLevelState()==true)
            {
                actualMissionData.missionMoney += levelLogicManager.missionCompleteReward;
            }

            actualMissionData.UnlockNextMission();
           
            
            // The secret flag saved here is this class's own field, while the bonus above asks
            // endLevelScreenManager. SecretFoundedDuringthisLevel sets both of them.
            actualMissionData.SaveMissionParameters(_logic_rewardsObtained, secretFoundedDuringThisLevel);
        }

        // StartCoroutine returns at the coroutine's first yield, so the save below runs before the
        // two-second wait ends.
        StartCoroutine(WaitAndShowGoodEndScreen(2));
        if (sendTestEmail_Data)
            SendTesterEmail("WIN");
        saveGameController.DeleteOldAndSaveGameNow();
    }

    /// <summary>
    /// Stores the flag for the save in ShowPlayerFinishedLevelScreen and forwards it to the end
    /// screen, which uses it for the money bonus.
    /// </summary>
    public void SecretFoundedDuringthisLevel(bool _founded)
    {
        secretFoundedDuringThisLevel = _founded;

        // I added this because TitleScreeen didn't made parts of this class start (AWAKE) because it's set off at the end
        // so endLevelScreenManager hadn't reference keeped.
        if(!endLevelScreenManager)
        {
            endLevelScreenManager = GameObject.Find("LevelEndedScene").GetComponent<EndLevelScreenManager>();
        }
        endLevelScreenManager.SecretFoundedDuringthisLevelForReward(_founded);
    }

    /// <summary>
    /// Only forwards the horde number to ActualMissionData. It does not write sniperHordeCompleted.
    /// </summary>
    public void SetSniperHordeCompleted(int _hordeNumber)
    {
        actualMissionData.SaveSniperHordeCompleted(_hordeNumber);
    }

    /// <summary>
    /// Stops at the first false entry. With the four default entries and index 2 false, it returns
    /// false after checking three entries.
    /// </summary>
    public bool GetSniperHordeCompleted()
    {
        bool _completed = true;

        for(int i=0; i<sniperHordeCompleted.Length; i++)
        {
            if(!sniperHordeCompleted[i])
            {
                _completed = false;
                break;
            }
        }

        return _completed;
    }

    /// <summary>
    /// Clears only the dead state, so a later death can show the dead screen again. The win flags
    /// keep their values.
    /// </summary>
    public void ResetEndLevel()
    {
        playerIsDead = false;
        playerDeadScreenShowed = false;
    }

    /// <summary>
    /// Hides every guard, shooting enemy and alarm camera still present. The bool tests skip
    /// entries that Unity has destroyed.
    /// </summary>
    public void DeactivateAllEnemies()
    {
        for (int i = 0; i < enemiesInLevel.Count; i++)
        {
            if (enemiesInLevel[i])
            {
                enemiesInLevel[i].SetActive(false);
            }

        }

        for (int i = 0; i < shootingEnemiesInLevel.Count; i++)
        {
            if (shootingEnemiesInLevel[i])
            {
                shootingEnemiesInLevel[i].SetActive(false);
            }

        }

        for (int i = 0; i < alarmCameraList.Length; i++)
        {
            if (alarmCameraList[i])
                alarmCameraList[i].SetActive(false);
        }
    }
    
    

    /// <summary>
    /// After the delay, this swaps to the level-ended camera, shows the upper bar and the dead
    /// screen, and plays the button animation at four times speed. In sniper levels
    /// FindActiveEnemiesOutOfObjectives leaves enemiesInLevel unfilled, so the scene is searched by
    /// the Enemy tag instead.
    /// </summary>
    IEnumerator WaitAndShowDeadScreen(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        playerCamera.enabled = false;
        cinematicCamera.enabled = false;
        levelEndedCamera.enabled = true;
        levelLogicManager.DeactivateAllEnemiesInLevel();
        touchLogic.endLevelCamera_ABS = levelEndedCamera;
        applicationStateManager.inGameUpperBarManager.ShowUpperBar(true,1);
        endLevelScreenManager.StartDeadScreen();
        // Iterating an Animation yields each of its AnimationStates, so every clip is sped up
        // before Play.
        foreach (AnimationState _state in levelEndedButtonAnimation.GetComponent<Animation>())
        {
            _state.speed = 4;
        }
        
        levelEndedButtonAnimation.GetComponent<Animation>().Play();

        if(!levelLogicManager.isSniperLevel )
        {
        for (int i = 0; i < enemiesInLevel.Count; i++)
        {
            if (enemiesInLevel[i])
            {
                enemiesInLevel[i].SetActive(false);
            }
        }
        }
        else
        {
            // FindGameObjectsWithTag returns only active objects, so this hides the enemies that
            // are active at this moment.
            GameObject[] enemiesInSniperLevel = GameObject.FindGameObjectsWithTag("Enemy");
            for(int i=0; i<enemiesInSniperLevel.Length; i++)
            {
                if(enemiesInSniperLevel[i])
                {
                    enemiesInSniperLevel[i].SetActive(false);
                }
            }
        }
    }

    

    /// <summary>
    /// The win counterpart of WaitAndShowDeadScreen. It also forces any open dialogue closed, and
    /// it plays the bottom button animation only in tutorial and open-world levels.
    /// </summary>
    IEnumerator WaitAndShowGoodEndScreen(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        dialogueSystem.DisableDialogForced();

        playerCamera.enabled = false;
        cinematicCamera.enabled = false;
        levelEndedCamera.enabled = true;
        levelLogicManager.DeactivateAllEnemiesInLevel();
        touchLogic.endLevelCamera_ABS = levelEndedCamera;
        applicationStateManager.inGameUpperBarManager.ShowUpperBar(true, 1);
        endLevelScreenManager.StartWinScreen();

        if (levelLogicManager.tutorialLevel || levelLogicManager.openWorldLevel)
        {
            ShowBottomButtonForWinScreen();
        }
        
    }

    /// <summary>
    /// Plays every state of the button animation at six times speed, faster than the four used on
    /// the dead screen.
    /// </summary>
    public void ShowBottomButtonForWinScreen()
    {
        foreach (AnimationState _state in levelEndedButtonAnimation.GetComponent<Animation>())
        {
            _state.speed = 6;
        }

        levelEndedButtonAnimation.GetComponent<Animation>().Play();
    }

    #region TESTER EMAILS SECTION

    /// <summary>
    /// The total is mission money plus picked money, plus 100 per kill and 50 per stun, minus 50
    /// per discovery, doubled while the money booster is active. For example, 500 + 200 + 3*100 +
    /// 2*50 - 1*50 = 1050, or 2100 with the booster.
    /// </summary>
    public void SendTesterEmail(string winLoseString)
    {
        string subject = winLoseString + " - ID " + actualMissionData.id + " LEVEL NAME " + actualMissionData.missionToLoad + " TIME TO COMPLETE " + actualMissionData.missionTimer;
        string total = string.Empty;
        if (playerHealth.moneyBoosterIsActive)
        {
            total = "\nTOTAL: " + ((actualMissionData.missionMoney + levelLogicManager.pickedMoney + levelLogicManager.totalKilledEnemies * 100 + levelLogicManager.totalStunnedEnemies * 50 - doneLastPlayerSighting.discoveredTimes * 50)*2).ToString();
        }
        else
        {
            total = "\nTOTAL: " + (actualMissionData.missionMoney + levelLogicManager.pickedMoney + levelLogicManager.totalKilledEnemies * 100 + levelLogicManager.totalStunnedEnemies * 50 - doneLastPlayerSighting.discoveredTimes * 50).ToString();
        }
        string intro = "Picked Money: " + levelLogicManager.pickedMoney.ToString() + "\n Killed enemies: " + levelLogicManager.totalKilledEnemies.ToString() + " / "
        + levelLogicManager.totalNumberOfEnemiesInLevel.ToString() + "\n Stunned enemies: " + levelLogicManager.totalStunnedEnemies.ToString() + " / "
        + levelLogicManager.totalNumberOfEnemiesInLevel.ToString() + "\n Discovered Times: " + doneLastPlayerSighting.discoveredTimes.ToString() + total;
        // The cast binds before the division, so a timer of 125.7 becomes 125 and is printed as
        // 2:05.
        string body = subject + " \n Timer in Minutes: " + string.Format("{0}:{1:00}", (int)actualMissionData.missionTimer / 60, (int)actualMissionData.missionTimer % 60) + " \n " + intro;


        sendEmail_Gmail.SendEmail(subject, body);

    }

    #endregion TESTER EMAILS SECTION

    #region Enemies MANAGEMENT

    /// <summary>
    /// A guard already in the list is ignored. Otherwise it is appended to both lists, receives its
    /// new index through InitializeGuard, and LevelLogicManager recounts the enemies.
    /// levelLogicManager is looked up here when missing, because Awake only sets it in gameplay
    /// scenes.
    /// </summary>
    public void AddEnemyForEndLevelDeactivation(GameObject _enemy)
    {
        for (int i = 0; i < enemiesInLevel.Count; i++)
        {
            if (_enemy == enemiesInLevel[i])
            {
                return;
            }
        }

        // The object must carry DoneEnemyAI, since InitializeGuard is called on the result.
        DoneEnemyAI _doneEnemyAI = _enemy.GetComponent<DoneEnemyAI>();

        enemiesAI.Add(_doneEnemyAI);
        enemiesInLevel.Add(_enemy);

        _doneEnemyAI.InitializeGuard(enemiesInLevel.Count - 1);

        if (!levelLogicManager)
        {
            levelLogicManager = GetComponent<LevelLogicManager>();
        }
        levelLogicManager.UpdateTotalNumberOfEnemiesInLevel();

    }

    /// <summary>
    /// Finds the guard by guardID rather than by position, moves it to deadGuardInLevel and removes
    /// it from both lists at the same index. _removedIndex keeps the first position that changed,
    /// and every guard from there on is re-initialised with its new index. For example, removing
    /// index 1 of five guards re-initialises the three that shift down to indices 1, 2 and 3.
    /// </summary>
    public void RemoveKilledGuardEnemyForLevelEnd(int _guardID)
    {
        int _removedIndex = -1;

        for (int i = 0; i < enemiesInLevel.Count; i++)
        {
            if (enemiesAI [i].guardID == _guardID)
            {
                if (_removedIndex == -1)
                    _removedIndex = i;
                deadGuardInLevel.Add(enemiesInLevel[i]);
                enemiesInLevel.RemoveAt(i);
                enemiesAI.RemoveAt(i);
                break;
            }

            // Drops destroyed entries while searching; the next entry then shifts into index i and
            // is checked on the next pass.
            if (enemiesInLevel[i] == null)
            {
                if (_removedIndex == -1)
                    _removedIndex = i;
                enemiesInLevel.RemoveAt(i);
                enemiesAI.RemoveAt(i);
                i--;
            }

        }

        if (_removedIndex != -1)
        {
            for (int i = _removedIndex; i < enemiesInLevel.Count; i++)
            {
                enemiesAI[i].InitializeGuard(i);
            }
        }
    }


    /// <summary>
    /// Removes the first dead guard with that guardID. Nothing changes if no guard matches.
    /// </summary>
    public void RemoveDeadGuardFromList(int _guardID)
    {
        for (int i = 0; i < deadGuardInLevel.Count; i++)
        {
            if (deadGuardInLevel[i].GetComponent<DoneEnemyAI>().guardID == _guardID)
            {
                deadGuardInLevel.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Appends without a duplicate check, unlike AddEnemyForEndLevelDeactivation.
    /// </summary>
    public void AddShootingEnemyForLevelEnd(GameObject _shootingEnemy)
    {
        shootingEnemiesInLevel.Add(_shootingEnemy);
    }

    public void RemoveShootingEnemyForLevelEnd(GameObject _shootingEnemy)
    {
        for (int i = 0; i < shootingEnemiesInLevel.Count; i++)
        {
            if (shootingEnemiesInLevel[i] == _shootingEnemy)
            {
                shootingEnemiesInLevel.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// The search result is kept in enemiesInLevelArray even in sniper levels, which return before
    /// touching the guard lists. In other levels each found enemy is appended to both lists and
    /// initialised with its index.
    /// </summary>
    public void FindActiveEnemiesOutOfObjectives()
    {
        enemiesInLevelArray = GameObject.FindGameObjectsWithTag("Enemy");

        if (levelLogicManager.isSniperLevel)
            return;

        for (int i = 0; i < enemiesInLevelArray.Length; i++)
        {
            DoneEnemyAI _enemyAI = enemiesInLevelArray[i].GetComponent<DoneEnemyAI>();
            enemiesInLevel.Add(enemiesInLevelArray[i]);
            enemiesAI.Add(_enemyAI);
            _enemyAI.InitializeGuard(enemiesInLevel.Count - 1);
        }
    }

    #endregion Enemies MANAGEMENT

    /// <summary>
    /// Notifies each listed guard's DoneEnemyHealth and the last-sighting component. Every entry
    /// must still exist and carry DoneEnemyHealth.
    /// </summary>
    public void PlayerIsReanimated()
    {
        for (int i=0; i<enemiesInLevel.Count; i++)
        {
            enemiesInLevel[i].GetComponent<DoneEnemyHealth>().EffetctsForPlayerCameBackToLife();
        }
        doneLastPlayerSighting.EffetctsForPlayerCameBackToLife();
    }
    
}
