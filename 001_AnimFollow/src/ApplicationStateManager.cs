using UnityEngine;

/// <summary>
/// State hub on the GameController: the option window (opened from the main screen), the audio
/// option, and the end-of-level buttons (menu, restart, ad for double earnings). The game counts as
/// paused while the option window is open.
/// </summary>
public class ApplicationStateManager : MonoBehaviour
{
	public bool showOptionWindow = false;
	public InGameUpperBarManager inGameUpperBarManager;
	
	public GUISkin optionWindowSkin;
	public string qualityText;
	public string shadowsText;
	public string postProcessText;
	public string audioText;
	public string autoFireText;
	public string swipeText;
	public string backText;
	public string onText;
	public string offText;
	public int maxQualityOption = 4;
	public float swipeSensibilityStep = 0.1f;
	
	private MainScreen mainScreen;
	private PlayerInformation playerInformation;
	private float originalWidth = 960f;
	private float originalHeight = 640f;
	
	void Awake ()
	{
		inGameUpperBarManager = GetComponent<InGameUpperBarManager>();
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		
		// In gameplay scenes the player's touch logic reaches the end-of-level buttons through this
		// reference, and the persistent player's health gets this level's GameController (its
		// revive screen).
		if (Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen")
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			player.GetComponent<TouchLogic>().applicationStateManager_ABS = this;
			player.GetComponent<DonePlayerHealth>().SetStartingPlayerVariables(gameObject);
		}
		
		// The main screen shows the lives bar and its countdown, also back from a mission.
		if (Application.loadedLevelName == "MainScreen")
			playerInformation.GetComponent<PlayerLivesManager>().ActivateLivesManager(true);
	}
	
	// A gameplay scene starts with the equipment chosen on the main screen: the item counts, the
	// weapon and item selectors, and the shoot and locomotion buttons back to walking; the mission
	// timer counts from zero until the level's end stops it.
	void Start ()
	{
		if (Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen")
		{
			EquippedWeaponAndItems equipped = GameObject.FindGameObjectWithTag("Player").GetComponent<EquippedWeaponAndItems>();
			// Chip, item 1 and item 2 (-1 for an empty slot), the order the item selector takes.
			int[] itemsID = equipped.GetEquippedItemsID();
			int[] itemNumbers = playerInformation.GetComponent<ItemInventoryContentSaveState>().ItemNumbers;
			playerInformation.SendMessage("SetIdOfEquippedItem1", itemsID[1]);
			playerInformation.SendMessage("SetIdOfEquippedItem2", itemsID[2]);
			string[] countMessages = { "HowManyRemainingChip", "HowManyRemainingItem1", "HowManyRemainingItem2" };
			for (int i = 0; i < itemsID.Length; i++)
				playerInformation.SendMessage(countMessages[i], itemsID[i] != -1 ? itemNumbers[itemsID[i]] : 0);
			
			GameObject.Find("SelectWeaponButtonManager").GetComponent<ButtonSelectionManager>().InitializeWeaponsSelectionButtons(equipped.GetEquippedWeaponsID());
			GameObject.Find("SelectItemButtonManager").GetComponent<ButtonSelectionManager>().InitializeItemsSelectionButtons(itemsID);
			GameObject.Find("ButtonShootModeEnable").GetComponent<ShootModeButton>().ResetAtStartLevel();
			GameObject.Find("ButtonLocomotionMode").GetComponent<LocomotionModeButton>().ResetAtStartLevel();
			ActualMissionData actualMissionData = equipped.GetComponent<ActualMissionData>();
			actualMissionData.ResetLevelTimer();
			actualMissionData.enableTimer = true;
		}
	}
	
	public bool GetPauseState ()
	{
		return showOptionWindow;
	}
	
	// Audio on or off for everything the player hears.
	public void SetAudioValuesFromStartingLoading (bool _audioEnabled)
	{
		AudioListener.volume = _audioEnabled ? 1f : 0f;
	}
	
	public void ShowOptionFromMainScreen (bool _show, MainScreen _mainScreen)
	{
		mainScreen = _mainScreen;
		showOptionWindow = _show;
	}
	
	public void MainMenuButtonPressed ()
	{
		inGameUpperBarManager.ShowUpperBar(false, 0);
		GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>().DeleteOldAndSaveGameNow();
		Application.LoadLevel("MainScreen");
	}
	
	// The tutorial level reloads itself for free; any other mission starts again through the
	// redirection scene and, as from the menu, costs a life.
	public void RestartButtonPressed ()
	{
		if (GetComponent<LevelLogicManager>().tutorialLevel)
		{
			inGameUpperBarManager.ShowUpperBar(false, 0);
			Application.LoadLevel(Application.loadedLevelName);
		}
		else if (playerInformation.actualNumberOfLives > 0)
		{
			inGameUpperBarManager.PlayButtonSound(true);
			inGameUpperBarManager.ShowUpperBar(false, 0);
			playerInformation.GetComponent<PlayerLivesManager>().OneLifeUsed();
			GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>().DeleteOldAndSaveGameNow();
			Application.LoadLevel("RedirectionScreen");
		}
		else
		{
			inGameUpperBarManager.PlayButtonSoundDeny(true);
		}
	}
	
	public void WatchAdForDoubleEarnings ()
	{
		GetComponent<EndLevelController>().GetEndLevelScreenManagerReference().ButtonPressed_WatchAdForDoubleEarnings();
	}
	
	void OnGUI ()
	{
		if (!showOptionWindow)
			return;
		
		GUI.skin = optionWindowSkin;
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / originalWidth, Screen.height / originalHeight, 1));
		
		GUI.Box(new Rect(230, 90, 500, 480), string.Empty);
		
		GUI.Label(new Rect(260, 110, 200, 50), qualityText + ": " + playerInformation.optionQuality);
		if (GUI.Button(new Rect(560, 110, 70, 50), "-") && playerInformation.optionQuality > 0)
			playerInformation.optionQuality--;
		if (GUI.Button(new Rect(640, 110, 70, 50), "+") && playerInformation.optionQuality < maxQualityOption)
			playerInformation.optionQuality++;
		
		if (GUI.Button(new Rect(260, 170, 450, 50), shadowsText + ": " + OnOff(playerInformation.optionShadowEnabled)))
			playerInformation.optionShadowEnabled = !playerInformation.optionShadowEnabled;
		
		if (GUI.Button(new Rect(260, 230, 450, 50), postProcessText + ": " + OnOff(playerInformation.optionPostProcessLevel > 0)))
			playerInformation.optionPostProcessLevel = (playerInformation.optionPostProcessLevel > 0) ? 0 : 1;
		
		if (GUI.Button(new Rect(260, 290, 450, 50), audioText + ": " + OnOff(playerInformation.optionEnableAudio)))
			playerInformation.optionEnableAudio = !playerInformation.optionEnableAudio;
		
		if (GUI.Button(new Rect(260, 350, 450, 50), autoFireText + ": " + OnOff(playerInformation.optionEnableAutoFire)))
			playerInformation.optionEnableAutoFire = !playerInformation.optionEnableAutoFire;
		
		GUI.Label(new Rect(260, 410, 300, 50), swipeText + ": " + playerInformation.optionSwipeSensibility.ToString("0.0"));
		if (GUI.Button(new Rect(560, 410, 70, 50), "-") && playerInformation.optionSwipeSensibility > swipeSensibilityStep)
			playerInformation.optionSwipeSensibility -= swipeSensibilityStep;
		if (GUI.Button(new Rect(640, 410, 70, 50), "+"))
			playerInformation.optionSwipeSensibility += swipeSensibilityStep;
		
		if (GUI.Button(new Rect(380, 490, 200, 60), backText))
			CloseOptionWindow();
		
		GUI.matrix = svMat;
	}
	
	private string OnOff (bool _on)
	{
		return _on ? onText : offText;
	}
	
	// Applies the options the way the title screen and the menu apply them at load, saves, and
	// gives the main screen back.
	private void CloseOptionWindow ()
	{
		showOptionWindow = false;
		
		SetAudioValuesFromStartingLoading(playerInformation.optionEnableAudio);
		GameObject.Find("ButtonFire").SendMessage("AutoFireOption", playerInformation.optionEnableAutoFire);
		GameObject.Find("GO_GunM9").SendMessage("SetAutoFire", playerInformation.optionEnableAutoFire);
		GameObject.Find("GO_Shotgun").SendMessage("SetAutoFire", playerInformation.optionEnableAutoFire);
		GameObject.FindGameObjectWithTag("Player").GetComponent<SwipeRotation>().rotateSpeed = playerInformation.optionSwipeSensibility;
		GetComponent<QualityManager>().SetQuality(playerInformation.optionQuality);
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPostProcessingEffectManager>().SetPostProcessingEffects(playerInformation.optionPostProcessLevel);
		
		GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<SaveGameController>().DeleteOldAndSaveGameNow();
		
		playerInformation.GetComponent<PlayerLivesManager>().ActivateLivesManager(true);
		mainScreen.ReturnFromOptionInMainScreen();
	}
}
