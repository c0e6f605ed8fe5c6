/*
 * Runs a step-by-step shop tutorial on the main screen. Each TutorialShopSteps entry says, for one
 * step, which 3D menu controls may be touched and where the tap hint and six blocking buttons sit,
 * in percent of the scaled screen. Start picks localized texts and, if the player has played but
 * not finished the tutorial, resets money, unequips weapons and shows the first text. Each frame
 * Update turns the current step into pixel rects and copies its touch flags into public fields.
 * StepDone advances stepIndex and shows the next text, ending and saving the tutorial after the
 * last step.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One step as set in the inspector; while it is current its touch3d flags are copied into the
/// manager's public flags of the same names, and its rects are percentages, so an x of 50 lands
/// half way across the scaled width.
/// </summary>
[System.Serializable]
public class TutorialShopSteps
{
    public bool touch3d_ItemShop;
    public bool touch3d_WeaponShop;
    public bool touch3d_BoosterShop;
    public bool touch3d_Home;
    public bool touch3d_Map;
    public bool touch3d_Equip;
    public bool touch3d_SelectMission;
    public bool touch3d_StartMission;
    public bool touch3d_ChapterSelector;
    public bool touch3d_SettingButton;
    public bool touch3d_MissionConfirmationBackButton;
    public Rect tapHereIcon;
    /// <summary>
    /// Six invisible buttons per step; OnGUI draws them with a transparent style and does nothing
    /// on a click, so they sit over controls the step should keep out of reach.
    /// </summary>
    public Rect button0;
    public Rect button1;
    public Rect button2;
    public Rect button3;
    public Rect button4;
    public Rect button5;
        
}

public class ShopTutorialManager : MonoBehaviour
{
    public GUISkin shopTutorialSkin;

    /// <summary>
    /// Scaled GUI area from GlobalAspectRatioGuiManager_C; every percent rect is multiplied by
    /// these.
    /// </summary>
    private float scaledWidth, scaledHeight;
    private Vector3 scale;

    private Rect tapHereIconRect;
    private Rect buttonRect_0, buttonRect_1, buttonRect_2, buttonRect_3, buttonRect_4, buttonRect_5;

    /// <summary>
    /// When true, OnGUI draws one more transparent button covering allScreenButtonRect.
    /// </summary>
    private bool showAllButtonMask = false;
    private Rect allScreenButtonRect;
    /// <summary>
    /// X and Y default to 0 and width and height to 100 percent, so the mask covers the whole
    /// scaled area.
    /// </summary>
    private float allScreenButtonRectX;
    private float allScreenButtonRectY;
    private float allScreenButtonRectWidth = 100.0f;
    private float allScreenButtonRectHeight = 100.0f;

    /// <summary>
    /// Design resolution: OnGUI scales the GUI matrix by screen size over these, so a 1920x1280
    /// screen gives a scale of 2 on both axes.
    /// </summary>
    private float originalWidth = 960.0f; // design with in this resolution  
    private float originalHeight = 640.0F; // design height in this resolution  
    private float percent = 100.0f;

    /// <summary>
    /// Applied to GUI.depth each OnGUI call; a lower value draws above other GUI scripts.
    /// </summary>
    public int guiDepth = 20;

    //texture to alternate
    private Texture actualTapTexture;
    /// <summary>
    /// Two hint textures swapped by TapTextureChanger every tapTextureChangeWaitTime seconds.
    /// </summary>
    public Texture tapTextureUp;
    public Texture tapTextureDown;
    public float tapTextureChangeWaitTime; //tempo in secondi per cambiare lo stato della texture                         

    /// <summary>
    /// Indexed by stepIndex every frame while the tutorial runs, so it must hold at least one entry
    /// then.
    /// </summary>
    public TutorialShopSteps[] tutorialShopSteps = new TutorialShopSteps[0];
    /// <summary>
    /// Localized copy of the step texts, read at the same index as tutorialShopSteps, so it must be
    /// at least as long.
    /// </summary>
    private string[] stepString = new string [0];
    public string[] stepString_ITA = new string[0];
    public string[] stepString_ENG = new string[0];
    private bool actualInterfaceState = true;

    private bool isMainScreen;

    private PlayerInformation playerInformation;
    /// <summary>
    /// Its shopTutorialIsEnded flag gates Update, the hint coroutine, the tutorial buttons and
    /// StepDone.
    /// </summary>
    public InGameTutorialSave inGameTutorialSave;
    private MainScreen mainScreen;
    private GameObject equipmentPage;
    private SaveGameController saveGameController;

    public int stepIndex = 0;

    /// <summary>
    /// Touch permissions for 3D menu controls; while the tutorial runs they are overwritten each
    /// frame from the current step.
    /// </summary>
    public bool touch3d_ItemShop = false;
    public bool touch3d_WeaponShop = false;
    public bool touch3d_BoosterShop = false;
    public bool touch3d_Home = false;
    public bool touch3d_Map = false;
    public bool touch3d_Equip = false;
    public bool touch3d_SelectMission = false;
    public bool touch3d_StartMission = false;
    public bool touch3d_ChapterSelector = false;
    public bool touch3d_SettingButton = false;
    public bool touch3d_MissionConfirmationBackButton = false;

    private DialogueSystem dialogueSystem;

    private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;

    /// <summary>
    /// Makes the second-weapon selection advance the tutorial only once.
    /// </summary>
    public bool gunWeaponSelected = false;

    void Start()
    {
        globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
        Vector2 tempVector2 = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
        scaledWidth = tempVector2.x;
        scaledHeight = tempVector2.y;

        // Outside the MainScreen scene the component disables itself, so Update and OnGUI never
        // run there.
        if (Application.loadedLevelName == "MainScreen")
        {
            isMainScreen = true;
            playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
            inGameTutorialSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<InGameTutorialSave>();
            mainScreen = GameObject.Find("MainMenuManager").GetComponent<MainScreen>();
            equipmentPage = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
            saveGameController = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>();
            dialogueSystem = GetComponent<DialogueSystem>();
            {
                // Italian system language uses the Italian texts; any other language falls back to
                // English, copied element by element.
                if (Application.systemLanguage.ToString() == "Italian")
                {
                    stepString = new string[stepString_ITA.Length]; 
                    for (int i = 0; i < stepString_ITA.Length; i++)
                    {
                        stepString[i] = stepString_ITA[i];
                    }
                }
                else
                {
                    stepString = new string[stepString_ENG.Length];
                    for (int i = 0; i < stepString_ENG.Length; i++)
                    {
                        stepString[i] = stepString_ENG[i];
                    }
                }

                //config player for this demo only if the player has played at least one level
                if(playerInformation.totalSkulls > 0) 
                {
                    // A finished tutorial unlocks every control and turns the tutorial dialogue
                    // mode off.
                    if (inGameTutorialSave.shopTutorialIsEnded)
                    {
                        SetAllTutorialBooleanTo(true);
                        dialogueSystem.DialogueForTutorial(false);
                    }
                    else
                    {
                        // An unfinished tutorial restarts from scratch: starting money and
                        // diamonds, all controls locked and every weapon unequipped.
                        playerInformation.ResetMoneyAndDiamondsAtStartingValues();
                        SetAllTutorialBooleanTo(false);
                        equipmentPage.SendMessage("DeleteAllEquippedWeapons"); //remove all weapons
                        
                        actualTapTexture = tapTextureUp;
                        // Starts the hint blinking with the up texture first.
                        StartCoroutine(TapTextureChanger(tapTextureChangeWaitTime));

                        dialogueSystem.DialogueForTutorial(true);
                        // stepIndex is still 0 here, so the first text is shown before any
                        // StepDone call.
                        dialogueSystem.ShowTemporizedDialogue(stepString[0], stepString[0], false, null, dialogueSystem.pictureID_Player);
                    }                                        
                }
                
            }
        }
        else
        {
            isMainScreen = false;
            enabled = false;
        }

        

        showAllButtonMask = false;
        // Computed once; with the default percentages and a scaled area of 960x640 this gives
        // Rect(0, 0, 960, 640).
        allScreenButtonRect = new Rect(allScreenButtonRectX / percent * scaledWidth, allScreenButtonRectY / percent * scaledHeight, allScreenButtonRectWidth / percent * scaledWidth, allScreenButtonRectHeight / percent * scaledHeight);
    }

    void Update()
    {
        if (actualInterfaceState && isMainScreen && !inGameTutorialSave.shopTutorialIsEnded)
        {
            // Rebuilt every frame from the current step, e.g. an x of 25 with a scaled width of
            // 960 becomes 240.
            tapHereIconRect = new Rect(tutorialShopSteps[stepIndex].tapHereIcon.x / percent * scaledWidth, tutorialShopSteps[stepIndex].tapHereIcon.y / percent * scaledHeight, tutorialShopSteps[stepIndex].tapHereIcon.width / percent * scaledWidth, tutorialShopSteps[stepIndex].tapHereIcon.height / percent * scaledHeight);
            buttonRect_0 = new Rect(tutorialShopSteps[stepIndex].button0.x / percent * scaledWidth, tutorialShopSteps[stepIndex].button0.y / percent * scaledHeight, tutorialShopSteps[stepIndex].button0.width / percent * scaledWidth, tutorialShopSteps[stepIndex].button0.height / percent * scaledHeight);
            buttonRect_1 = new Rect(tutorialShopSteps[stepIndex].button1.x / percent * scaledWidth, tutorialShopSteps[stepIndex].button1.y / percent * scaledHeight, tutorialShopSteps[stepIndex].button1.width / percent * scaledWidth, tutorialShopSteps[stepIndex].button1.height / percent * scaledHeight);
            buttonRect_2 = new Rect(tutorialShopSteps[stepIndex].button2.x / percent * scaledWidth, tutorialShopSteps[stepIndex].button2.y / percent * scaledHeight, tutorialShopSteps[stepIndex].button2.width / percent * scaledWidth, tutorialShopSteps[stepIndex].button2.height / percent * scaledHeight);
            buttonRect_3 = new Rect(tutorialShopSteps[stepIndex].button3.x / percent * scaledWidth, tutorialShopSteps[stepIndex].button3.y / percent * scaledHeight, tutorialShopSteps[stepIndex].button3.width / percent * scaledWidth, tutorialShopSteps[stepIndex].button3.height / percent * scaledHeight);
            buttonRect_4 = new Rect(tutorialShopSteps[stepIndex].button4.x / percent * scaledWidth, tutorialShopSteps[stepIndex].button4.y / percent * scaledHeight, tutorialShopSteps[stepIndex].button4.width / percent * scaledWidth, tutorialShopSteps[stepIndex].button4.height / percent * scaledHeight);
            buttonRect_5 = new Rect(tutorialShopSteps[stepIndex].button5.x / percent * scaledWidth, tutorialShopSteps[stepIndex].button5.y / percent * scaledHeight, tutorialShopSteps[stepIndex].button5.width / percent * scaledWidth, tutorialShopSteps[stepIndex].button5.height / percent * scaledHeight);

            // Copies this step's permissions so only the controls it allows respond.
            SetAllTutorialBooleanToStep(stepIndex);
        }
    }

    //this coroutine change the state of texture
    IEnumerator TapTextureChanger(float _waitTime)
    {
        // The end flag is checked after each wait, so blinking stops at most one wait after the
        // tutorial ends.
        while (!inGameTutorialSave.shopTutorialIsEnded)
        {
            yield return new WaitForSeconds(_waitTime);
            if (actualTapTexture == tapTextureUp)
            {
                actualTapTexture = tapTextureDown;
            }
            else
            {
                actualTapTexture = tapTextureUp;
            }
            
        }
    }

    void OnGUI()
    {
        GUI.skin = shopTutorialSkin;
        GUI.depth = guiDepth;
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        Matrix4x4 svMat = GUI.matrix; // save current matrix  
        // substitute matrix - only scale is altered from standard  
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        if (isMainScreen)
        {
            // Drawn before the tutorial buttons; its click does nothing.
            if (showAllButtonMask && GUIButton.Button(allScreenButtonRect, string.Empty, "Tutorial_Transparent")) { }

            if (!inGameTutorialSave.shopTutorialIsEnded)
            {
                if (GUIButton.Button(buttonRect_0, string.Empty, "Tutorial_Transparent")) { }
                if (GUIButton.Button(buttonRect_1, string.Empty, "Tutorial_Transparent")) { }
                if (GUIButton.Button(buttonRect_2, string.Empty, "Tutorial_Transparent")) { }
                if (GUIButton.Button(buttonRect_3, string.Empty, "Tutorial_Transparent")) { }
                if (GUIButton.Button(buttonRect_4, string.Empty, "Tutorial_Transparent")) { }
                if (GUIButton.Button(buttonRect_5, string.Empty, "Tutorial_Transparent")) { }

                // Drawn after the buttons, so the hint appears above them.
                GUI.DrawTexture(tapHereIconRect, actualTapTexture);
            }
        }
    }
    public void StepDone()
    {
        if (!inGameTutorialSave.shopTutorialIsEnded)
        {
            // With 5 steps, calls at indices 0 to 3 advance to 1 to 4; the call made on index 4
            // ends the tutorial.
            if (stepIndex <= tutorialShopSteps.Length - 2)
            {
                stepIndex++;
                // An empty text means the step advances without a dialogue.
                if (stepString[stepIndex] != string.Empty)
                {
                    dialogueSystem.ShowTemporizedDialogue(stepString[stepIndex], stepString[stepIndex], false, null, dialogueSystem.pictureID_Player);
                }
            }
            else
            {
                TutorialEnded();
            }
        }
    }
    //this fuction is working directly linked to the scrollbar item selector and his function ButtonUseItem();
    public void ScrollBarSelectedItem(int _id)
    {
        if (!inGameTutorialSave.shopTutorialIsEnded)
        {
            // Only the item with id 1 counts, and gunWeaponSelected stops later selections from
            // advancing again.
            if (_id == 1) //if is the second weapon
            {
                if (!gunWeaponSelected)
                {
                    gunWeaponSelected = true;
                    StepDone();
                }
            }
        }
    }

    
    private void TutorialEnded()
    {
        // Setting the end flag stops the per-frame step updates, the tutorial buttons and the
        // hint, and allows the rate-app window before saving.
        inGameTutorialSave.shopTutorialIsEnded = true;
        inGameTutorialSave.canRateAppWindowsBeShown = true;
        saveGameController.DeleteOldAndSaveGameNow();
    }

    //Set all the tutorial boolean controller to stop the wrong button interactions
    private void SetAllTutorialBooleanToStep(int _step)
    {
        // Each flag is taken from the step of the same name; the step index must be within
        // tutorialShopSteps.
        touch3d_ItemShop = tutorialShopSteps[_step].touch3d_ItemShop;
        touch3d_WeaponShop = tutorialShopSteps[_step].touch3d_WeaponShop;
        touch3d_BoosterShop = tutorialShopSteps[_step].touch3d_BoosterShop;
        touch3d_Home = tutorialShopSteps[_step].touch3d_Home;
        touch3d_Map = tutorialShopSteps[_step].touch3d_Map;
        touch3d_Equip = tutorialShopSteps[_step].touch3d_Equip;
        touch3d_SelectMission = tutorialShopSteps[_step].touch3d_SelectMission;
        touch3d_StartMission = tutorialShopSteps[_step].touch3d_StartMission;
        touch3d_ChapterSelector = tutorialShopSteps[_step].touch3d_ChapterSelector;
        touch3d_SettingButton = tutorialShopSteps[_step].touch3d_SettingButton;
        touch3d_MissionConfirmationBackButton = tutorialShopSteps[_step].touch3d_MissionConfirmationBackButton;
    }

    private void SetAllTutorialBooleanTo(bool _state)
    {
        touch3d_ItemShop = _state;
        touch3d_WeaponShop = _state;
        touch3d_BoosterShop = _state;
        touch3d_Home = _state;
        touch3d_Map = _state;
        touch3d_Equip = _state;
        touch3d_SelectMission = _state;
        touch3d_StartMission = _state;
        touch3d_ChapterSelector = _state;
        touch3d_SettingButton = _state;
        touch3d_MissionConfirmationBackButton = _state;
    }

    public void DisableAllGuiButton(bool _disable)
    {
        // The argument is inverted: true hides the full-screen mask and false shows it.
        showAllButtonMask = !_disable;
    }

    public void EnableEveryInterfaceController(bool _enabled)
    {
        // True removes the mask and allows every control; false shows the mask and locks them all.
        // While the tutorial is unfinished, Update replaces these flags from the current step on
        // the next frame.
        if (_enabled)
        {//enable every interface
            DisableAllGuiButton(true);
            SetAllTutorialBooleanTo(true);
        }
        else
        {
            DisableAllGuiButton(false);
            SetAllTutorialBooleanTo(false);
        }
    }
}
