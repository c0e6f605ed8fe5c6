/*
 * Builds a full stealth level scene in code and drives it through the engine's player loop to
 * check a level's flow: touch controls, objectives opening the exit, winning with its money and
 * reward screens and the win e-mail, cinematics, tutorial screens, and death with or without a
 * diamond revive. BuildLevel registers BuildScene as the "Level01" scene, loads it and keeps
 * references to the pieces that the tests poke or check in the fields. The tests then move the
 * player, tap the screen or send GameController messages, and they advance time only through
 * PlayerLoop. Nothing moves between frames on its own.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// A plain stealth level: the persistent player, profile and GUI objects, and the level's GameController.
public class LevelFlowTests : EngineTest
{
	/// <summary>
	/// References caught while BuildScene runs, so the tests can reach the scene's objects without
	/// looking them up again.
	/// </summary>
	GameObject gameController, player, playerInfo;
	LevelLogicManager logic;
	EndLevelController endLevel;
	EndLevelScreenManager endScreen;
	/// <summary>
	/// Parallel to logic.levelObjectiveList: objectives[i] is the GameObject of list entry i.
	/// </summary>
	GameObject[] objectives;
	GameObject exit;
	TextMesh moneyLine;
	/// <summary>
	/// The five lose lines handed to the end screen, kept so the lost-level test can check that all
	/// of them get shown.
	/// </summary>
	GameObject[] loseLines;

	/// <summary>
	/// Registers the scene builder under "Level01" and loads it, then lets two frames pass before
	/// any test code looks at the scene. The default of 3 objectives is what the win tests count
	/// on: two PartialObjectiveReached messages open the exit.
	/// </summary>
	void BuildLevel(int objectiveCount = 3)
	{
		// The lambda captures objectiveCount, so the objective list is built when the scene loads
		// and not when it is registered.
		Application.RegisterScene("Level01", () => BuildScene(objectiveCount));
		Application.LoadLevel("Level01");
		PlayerLoop.RunFrames(2);
	}

	void BuildScene(int objectiveCount)
	{
		// The persistent profile is built first because LevelScene.Equipment at the end of this
		// block adds components to it and looks up UsefullScripts by tag.
		playerInfo = Make("PlayerInformation", "PlayerInformation");
		playerInfo.AddComponent<PlayerInformation>();
		playerInfo.AddComponent<PartsNeddedSaveState>();
		playerInfo.AddComponent<ChipLevelSaveState>().chipInformation = new[] { new ChipInformation(), new ChipInformation(), new ChipInformation() };
		playerInfo.AddComponent<ListOfMissionsForSave>().missionList = new[] { new MissionClass() };
		BoosterSaveState boosters = playerInfo.AddComponent<BoosterSaveState>();

		GameObject usefull = Make("UsefullScripts", "UsefullScripts");
		usefull.AddComponent<SaveGameController>();
		usefull.AddComponent<UAdvertisingManager>();
		usefull.AddComponent<AdColonyMain>();
		usefull.AddComponent<AdColonyManager>();
		usefull.AddComponent<DoActionsToEarnMoneyManager>();
		// Needs both the PlayerInformation object and the tagged UsefullScripts object to exist
		// already. It also creates GO_GunM9 and GO_Shotgun, which LevelScene.Hud further down
		// looks up by name.
		LevelScene.Equipment(playerInfo);

		GameObject cam = Make("PlayerCamera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<FxPro>();
		// Each camera gets its own child FadePlane renderer. Both are named "FadePlane", so a
		// lookup by name cannot tell them apart.
		cam.AddComponent<CameraFadeCoverPlaneManager>().meshRenderer = Add("FadePlane", null, cam).AddComponent<MeshRenderer>();
		GameObject cinematic = Make("CinematicCamera");
		cinematic.AddComponent<Camera>();
		cinematic.AddComponent<FxPro>();
		cinematic.AddComponent<CameraFadeCoverPlaneManager>().meshRenderer = Add("FadePlane", null, cinematic).AddComponent<MeshRenderer>();
		cinematic.AddComponent<PostProcessingOtherCameraManager>();
		Add("PlayerCameraOffset").AddComponent<HealthBloodOnSceen>();
		foreach (string bar in new[] { "BarEnergy", "BarMentalHealth", "BarStrength" })
			Add(bar).AddComponent<EnergyBar>();
		Add("Player_Controller");
		Add("Cappello").AddComponent<MeshRenderer>();
		SkinnedMeshRenderer skin = Add("PlayerMesh", "PlayerMesh_Hidden").AddComponent<SkinnedMeshRenderer>();
		// Fills the hidden player mesh with ten separate Diffuse materials.
		skin.materials = Enumerable.Range(0, 10).Select(i => new Material(Shader.Find("Diffuse"))).ToArray();
		Add("CoverFinder", "HELPER_CoverFinder").AddComponent<FindBestCoverAroundTarget>().guardDefendantDestinationPoint = Add("GuardDefendantDestination");

		// The player carries the components that the level scripts look for on the Player tag:
		// body, animation, mission data, hiding, dress, touch and swipe controls, movement and
		// health.
		player = Make("Player", "Player");
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<Animator>();
		ActualMissionData mission = player.AddComponent<ActualMissionData>();
		// Gives ActualMissionData one entry in each of its three parallel lists (id, texture,
		// name), so index 0 is valid in all three.
		mission.openWorldPossibleItemsList.Add(0);
		mission.openWorldPossibleItemsTextureList.Add(new Texture2D(1, 1));
		mission.openWorldPossibleItemsNameList.Add("Item");
		player.AddComponent<TakeControlOfGuardManager>();
		player.AddComponent<HideEscapeController>();
		player.AddComponent<PlayerDressChangementManager>().normalDressTextureList = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		TouchLogic touch = LevelScene.SwipeControls(player, cam).touchLogic;
		// 1 << 8 = 256 sets only bit 8, so taps reach only objects on
		// LevelScene.TouchControlLayer, the layer TouchControl puts its colliders on.
		touch.TouchControlLayerMask = 1 << LevelScene.TouchControlLayer;
		touch.isEndLevelCameraWorking = true;
		player.AddComponent<AnimationControllerAndSync>();
		player.AddComponent<FreeMovementMotor>();
		player.AddComponent<ActionTimerManager>();
		DonePlayerHealth health = player.AddComponent<DonePlayerHealth>();
		health.strengthController = player.AddComponent<StrengthController>();
		health.boosterSaveState = boosters;
		health.deathClip = new AudioClip();
		// The player starts at x 100, away from the trigger boxes the tests place along the z
		// axis, so no trigger fires until a test walks the player in.
		player.transform.position = new Vector3(100, 0, 0);
		// Must follow SwipeControls: Hud reads the StrengthController already on the player and
		// adds ZoomCamera to cam.
		LevelScene.Hud(player, cam);

		GameObject sphere = Add("PlayerSphereCollider", null, player);
		// Radius 15 around the player, as in LevelScene.PlayerSphere, but without the trigger flag
		// or rigidbody that PlayerSphere adds.
		sphere.AddComponent<SphereCollider>().radius = 15;
		sphere.AddComponent<ShaderManager>();
		sphere.AddComponent<PlayerEnemySight_Optim>();
		Add("Radar").AddComponent<dfRadarMain>();

		Add("LevelEndedCamera").AddComponent<Camera>();
		Add("BackGround").AddComponent<MeshRenderer>();
		Add("LevelEndedButton").AddComponent<Animation>();
		GameObject ended = Add("LevelEndedScene");
		ended.AddComponent<AudioSource>();
		endScreen = ended.AddComponent<EndLevelScreenManager>();
		endScreen.newBestTime_GO = Add("NewBestTime", null, ended);
		endScreen.newOWBestTime_GO = Add("NewOWBestTime", null, ended);
		endScreen.newSniperBestTime_GO = Add("NewSniperBestTime", null, ended);
		endScreen.rewardScreen = Add("RewardScreen", null, ended);
		endScreen.shareButton_INSP = Add("ShareButton", null, ended);
		endScreen.rewardItemTileText = Add("RewardTitle", null, ended).AddComponent<TextMesh>();
		endScreen.rewardItemText = Add("RewardText", null, ended).AddComponent<TextMesh>();
		endScreen.moneyRewardItemText = Add("RewardMoneyText", null, ended).AddComponent<TextMesh>();
		endScreen.moneyRewardItemNumericText = Add("RewardMoney", null, ended).AddComponent<TextMesh>();
		endScreen.rewardItemMaterial = Add("RewardIcon", null, ended).AddComponent<MeshRenderer>();
		endScreen.moneyRewardItemIcon = Add("RewardMoneyIcon", null, ended);
		endScreen.winObjectToShowList = Enumerable.Range(0, 6).Select(i => Add("WinLine" + i, null, ended)).ToArray();
		foreach (GameObject line in endScreen.winObjectToShowList)
			line.AddComponent<TextMesh>().text = line.name;
		moneyLine = endScreen.winObjectToShowList[5].GetComponent<TextMesh>();
		// The win test expects "Money\n" followed by the level total, so the screen keeps this
		// label and appends the amount on a new line.
		moneyLine.text = "Money";
		loseLines = Enumerable.Range(0, 5).Select(i => Add("LoseLine" + i, null, ended)).ToArray();
		endScreen.loseObjectToShowList = loseLines;
		// Short waits between the lines being revealed, so all win or lose lines are out within
		// the seconds the tests let run.
		endScreen.nextWinEventWaitTime = 0.2f;
		endScreen.nextLoseEventWaitTime = 0.2f;

		objectives = new GameObject[objectiveCount];
		LevelObjective[] list = new LevelObjective[objectiveCount];
		// Objective i gets the English text "Objective i". Index 0 is the one active at the start,
		// as the win test checks.
		for (int i = 0; i < objectiveCount; i++)
		{
			objectives[i] = Make("Objective" + i);
			list[i] = new LevelObjective { levelObjective = objectives[i], ENG_levelObjectiveText = "Objective " + i };
		}
		exit = Make("EndLevelPoint");
		// The exit is a trigger box, so walking the player into it fires the trigger instead of
		// blocking him. The win tests find it inactive until the objectives are done.
		exit.AddComponent<BoxCollider>().isTrigger = true;
		exit.AddComponent<EndLevelPointManager>();

		// Every manager the level scripts fetch from the GameController-tagged object, so each
		// lookup finds its component.
		gameController = Make("GameController", "GameController");
		gameController.AddComponent<AudioSource>();
		gameController.AddComponent<DoneHashIDs>();
		DoneLastPlayerSighting sighting = gameController.AddComponent<DoneLastPlayerSighting>();
		// The sighting's two music sources are extra AudioSources on the same object, separate
		// from the first one added above.
		sighting.panicAudio = gameController.AddComponent<AudioSource>();
		sighting.shootingModeAudio = gameController.AddComponent<AudioSource>();
		gameController.AddComponent<ActiveEnemyManager>();
		gameController.AddComponent<GuardMainManager>();
		gameController.AddComponent<ClimaticManager>();
		gameController.AddComponent<DialogueSystem>();
		gameController.AddComponent<InGameTutorialManager>();
		gameController.AddComponent<InGameUpperBarManager>();
		gameController.AddComponent<ApplicationStateManager>();
		gameController.AddComponent<SpokenAudioController>().spokeAudioSource = Add("SpokenAudio").AddComponent<AudioSource>();
		gameController.AddComponent<OnScreenArrowPositionHelper>();
		gameController.AddComponent<PlayerVisibilityManager>();
		BackToLifeScreenManager revive = gameController.AddComponent<BackToLifeScreenManager>();
		revive.diamondsButtonTextTitle_ENG = "Diamonds";
		revive.diamondsButtonNoAvailableTextTitle_ENG = "Not enough diamonds";
		// Placement values for the revive screen's diamond title and button and the ad button, in
		// the revive screen's own GUI units.
		revive.diamondsTitleRectangleY = 30;
		revive.diamondsButtonRectangleY = 60;
		revive.watchAdButtonRectangleX = 20;
		revive.watchAdButtonRectangleY = 60;
		gameController.AddComponent<CinematicCameraManager>();
		gameController.AddComponent<LevelLogicManager_JS>();
		gameController.AddComponent<SendEmail_Gmail>();
		endLevel = gameController.AddComponent<EndLevelController>();
		// LevelLogicManager is added last, and its objective list is filled only after that, from
		// the list built above.
		logic = gameController.AddComponent<LevelLogicManager>();
		logic.levelObjectiveList = list;
	}

	/// <summary>
	/// A trigger box at a given point. The player fires it by being moved inside with Walk.
	/// </summary>
	GameObject Trigger(string name, Vector3 at)
	{
		GameObject go = Make(name);
		go.transform.position = at;
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	/// <summary>
	/// Moves the player in one jump, with no path, then runs the player loop for the given seconds
	/// so the trigger and timer code get frames to react.
	/// </summary>
	void Walk(Vector3 to, float seconds = 0.2f)
	{
		player.transform.position = to;
		PlayerLoop.RunSeconds(seconds);
	}

	/// <summary>
	/// True if any line the GUI drew in the current frames contains the text, so a partial title
	/// also matches.
	/// </summary>
	static bool Shown(string text)
	{
		return GUI.Drawn.Any(l => l.Contains(text));
	}

	/// <summary>
	/// Finds the first drawn "Button" line with the text and taps the middle of its bracketed
	/// rectangle. Throws if none matches.
	/// </summary>
	static void TapButton(string text)
	{
		string line = GUI.Drawn.First(l => l.StartsWith("Button") && l.Contains(text));
		// Parses "[x,y,w,h]". For "[100,180,64,64]" the tap lands at (100 + 32, 180 + 32) = (132,
		// 212).
		float[] r = line.Substring(line.IndexOf('[') + 1, line.IndexOf(']') - line.IndexOf('[') - 1).Split(',').Select(float.Parse).ToArray();
		HostInput.Tap(r[0] + r[2] / 2, r[1] + r[3] / 2);
		// Two frames so the tap is read and its handler has run before the caller asserts.
		PlayerLoop.RunFrames(2);
	}

	// A touch control 3 m in front of the player's camera, which stands at the origin looking along z.
	static GameObject TouchControl(string name, GameObject parent = null)
	{
		GameObject control = Add(name, null, parent);
		control.layer = LevelScene.TouchControlLayer;
		// Three metres ahead of the origin on z, where the screen-centre ray of TapAhead passes.
		control.transform.position = new Vector3(0, 0, 3);
		control.AddComponent<BoxCollider>();
		return control;
	}

	// A tap in the middle of the screen, on what stands straight ahead of the camera.
	static void TapAhead()
	{
		HostInput.Tap(Screen.width / 2, Screen.height / 2);
		PlayerLoop.RunFrames(2);
	}

	/// <summary>
	/// A tap on the change-dress control should put the disguise on: the dress flag is set, the hat
	/// renderer is turned on and the control is destroyed.
	/// </summary>
	[Fact]
	public void ChangeDressControlPutsTheDisguiseOn()
	{
		BuildLevel();
		GameObject control = TouchControl("TouchControl_ChangeDress");
		control.AddComponent<TouchControl_ChangeDress>().audioClip = new AudioClip();
		TapAhead();
		Assert.True(player.GetComponent<PlayerDressChangementManager>().playerHasChangedDress);
		Assert.True(GameObject.Find("Cappello").GetComponent<MeshRenderer>().enabled);
		// A destroyed Unity object compares as false, so this checks that the control was removed
		// after use.
		Assert.False(control);
		NoExceptions();
	}

	/// <summary>
	/// The unlock control sits as a child of the door trigger. Tapping it should unlock that
	/// trigger's DoorOpenerManager and remove the control.
	/// </summary>
	[Fact]
	public void UnlockControlUnlocksItsDoor()
	{
		BuildLevel();
		GameObject trigger = Trigger("DoorTrigger", new Vector3(0, 0, 30));
		DoorOpenerManager opener = trigger.AddComponent<DoorOpenerManager>();
		opener.door = Add("Door", null, trigger).transform;
		GameObject control = TouchControl("TouchControl_UnlockDoor", trigger);
		control.AddComponent<TouchControl_UnlockDoor>();
		TapAhead();
		Assert.False(opener.doorLocked);
		Assert.False(control);
		NoExceptions();
	}

	[Fact]
	public void HackZoneControlComesOnWithItsObjectiveAndATapReachesIt()
	{
		BuildLevel();
		// Renamed so the objective carries the "Hack_zone_1" name. Its hidden touch control is
		// handed to the HackZone on it.
		objectives[1].name = "Hack_zone_1";
		GameObject control = TouchControl("TouchControl_HackZone", objectives[1]);
		control.AddComponent<MeshRenderer>();
		control.AddComponent<PlaceObjectiveTouchControl>();
		control.SetActive(false);
		objectives[1].AddComponent<HackZone>().touchControl = control;
		// The first partial objective makes objective 1 current, which switches its hack control
		// on.
		gameController.SendMessage("PartialObjectiveReached");
		Assert.True(control.activeSelf);
		TapAhead();
		// The tap completes objective 1, the second completion, so the exit opens as in the win
		// test.
		Assert.False(objectives[1].activeSelf);
		Assert.True(exit.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void ObjectivesOpenTheExitAndWalkingInWinsTheLevel()
	{
		BuildLevel();
		// A back button on the reward popup, placed 5 m ahead on z so TapAhead's ray hits its
		// collider.
		GameObject back = Add("6e4 - RewardBackButtonBKG", null, endScreen.rewardScreen);
		back.transform.position = new Vector3(0, 0, 5);
		back.AddComponent<BoxCollider>();
		back.AddComponent<RewardBackButton>();
		Assert.True(objectives[0].activeSelf);
		Assert.False(exit.activeSelf);

		gameController.SendMessage("PartialObjectiveReached");
		Assert.False(objectives[0].activeSelf);
		Assert.True(objectives[1].activeSelf);
		Assert.False(exit.activeSelf);
		gameController.SendMessage("PartialObjectiveReached");
		Assert.True(exit.activeSelf);

		// 300 picked up during the level, added on top of the objectives' money in the totals
		// below.
		logic.pickedMoney = 300;
		Walk(exit.transform.position, 1);
		// Reaching the exit locks the joystick at once, before the end screen comes up.
		Assert.True(player.GetComponent<SwipeRotation>().disableJoystickMovement);
		PlayerLoop.RunSeconds(5);
		Assert.True(GameObject.Find("LevelEndedCamera").GetComponent<Camera>().enabled);
		Assert.All(endScreen.winObjectToShowList, l => Assert.True(l.activeSelf));
		// The money line shows the whole level total: 1000 + 3 * 2000 + 300 = 7300.
		Assert.Equal("Money\n" + (1000 + 3 * 2000 + 300), moneyLine.text);
		Assert.True(endScreen.rewardScreen.activeSelf);
		// The reward popup pays 2000, and that is already in totalMoney: 1000 + 300 + 2000 = 3300.
		Assert.Equal("2000", endScreen.moneyRewardItemNumericText.text);
		Assert.Equal(1000 + 300 + 2000, playerInfo.GetComponent<PlayerInformation>().totalMoney);

		// The popup's back button, in front of the end camera, goes on to the next skull's reward.
		TapAhead();
		// The tap pays one more 2000: 3300 + 2000 = 5300.
		Assert.Equal(1000 + 300 + 2 * 2000, playerInfo.GetComponent<PlayerInformation>().totalMoney);

		// An ad for double earnings pays the level's money again once it has been watched
		endScreen.watchADForDoubleEarningsButton_GO = Add("Button_WatchAdForDoubleEarnings");
		// Gives AdColony a video for the zone id that AdColonyMain holds, so the double-earnings
		// ad can play.
		AdColony.AddVideo(GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<AdColonyMain>().adColonyZoneID_Android, 1);
		gameController.GetComponent<ApplicationStateManager>().WatchAdForDoubleEarnings();
		// Nothing is paid at the moment the ad starts. The money arrives only after frames have
		// run.
		Assert.Equal(1000 + 300 + 2 * 2000, playerInfo.GetComponent<PlayerInformation>().totalMoney);
		PlayerLoop.RunSeconds(1);
		// After a second of frames the ad pays the level total again: 5300 + 7300 = 12600.
		Assert.Equal(1000 + 300 + 2 * 2000 + 7300, playerInfo.GetComponent<PlayerInformation>().totalMoney);
		NoExceptions();
	}

	[Fact]
	public void AWonLevelSendsTheTesterEMailWithKillsTimeAndScore()
	{
		// Needs the GAME_DATA environment variable. The local mail server writes each message it
		// receives as a file in this folder, and it is closed when the test ends.
		string folder = Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA"), "mail");
		using Servers.MailServer server = new Servers.MailServer(folder);
		BuildLevel();
		SendEmail_Gmail mail = gameController.GetComponent<SendEmail_Gmail>();
		mail.recipientAddress = "tester@example.com";
		// Points the mailer at the local server on the loopback address and the port it listens
		// on.
		mail.mailHost = "127.0.0.1";
		mail.mailPort = server.Port;
		endLevel.sendTestEmail_Data = true;
		// Two kills set directly. The mail reports them as "2 / 0".
		logic.totalKilledEnemies = 2;

		// 75 s of play counted from the level's start; the timer stops at the exit.
		PlayerLoop.RunSeconds(75);
		gameController.SendMessage("PartialObjectiveReached");
		gameController.SendMessage("PartialObjectiveReached");
		// Six seconds after reaching the exit is enough time for the win mail to have been sent
		// and stored.
		Walk(exit.transform.position, 6);
		// The body comes quoted-printable: "=" ends a line that goes on, "=0A" is a line break.
		string body = File.ReadAllText(Directory.GetFiles(folder).Single()).Replace("=\r\n", "").Replace("=0A", "\n");
		Assert.Contains("Subject: WIN - ID 0 LEVEL NAME  TIME TO COMPLETE 75.", body);
		Assert.Contains("Timer in Minutes: 1:15", body);
		Assert.EndsWith(" 1:15", endScreen.winObjectToShowList[4].GetComponent<TextMesh>().text);
		Assert.Contains("Killed enemies: 2 / 0", body);
		Assert.Contains("TOTAL: 6200", body);
		NoExceptions();
	}

	[Fact]
	public void CinematicTriggerMovesTheCameraAlongItsPathAndGivesControlBack()
	{
		BuildLevel();
		// The fire button made by LevelScene.Hud becomes the normal GUI that the cinematic hides
		// and shows again.
		GameObject fireButton = GameObject.Find("ButtonFire");
		gameController.GetComponent<LevelLogicManager_JS>().normalGameGUI = new[] { fireButton };
		CinematicShow show = Trigger("CinematicTrigger", new Vector3(0, 0, 50)).AddComponent<CinematicShow>();
		show.startPoint = Make("CinematicStart").transform;
		show.targetLookAt = Make("CinematicLookAt").transform;
		show.targetLookAt.position = new Vector3(0, 0, 80);
		// Two waypoints, each made into a named transform at its point, in order. The camera
		// should pass the first and stop at the second.
		show.waypointsList = new[] { new Vector3(10, 5, 50), new Vector3(20, 5, 60) }.Select((p, i) => { Transform w = Make("Waypoint" + i).transform; w.position = p; return w; }).ToArray();
		// Two frames so the new trigger and CinematicShow are running before the player walks in.
		PlayerLoop.RunFrames(2);
		Camera cinematic = GameObject.Find("CinematicCamera").GetComponent<Camera>();
		Camera playerCam = GameObject.Find("PlayerCamera").GetComponent<Camera>();
		SwipeRotation swipe = player.GetComponent<SwipeRotation>();

		// Entering the trigger swaps the player camera for the cinematic camera, locks the
		// joystick and hides the normal GUI.
		Walk(new Vector3(0, 0, 50), 0.1f);
		Assert.True(cinematic.enabled);
		Assert.False(playerCam.enabled);
		Assert.True(swipe.disableJoystickMovement);
		Assert.False(fireButton.activeSelf);
		bool passedFirst = false;
		// 75 frames, one at a time, recording whether the camera ever came within 1 cm of the
		// first waypoint on its way to the second.
		for (int i = 0; i < 75; i++)
		{
			PlayerLoop.RunFrame();
			passedFirst |= Vector3.Distance(cinematic.transform.position, new Vector3(10, 5, 50)) < 0.01f;
		}
		Assert.True(passedFirst);
		Assert.True(Vector3.Distance(cinematic.transform.position, new Vector3(20, 5, 60)) < 0.01f);
		Assert.True(cinematic.enabled);

		// After the shot is over the player camera, joystick, fire button and the motor's private
		// movementMotorEnabled flag all come back.
		PlayerLoop.RunSeconds(3.2f);
		Assert.False(cinematic.enabled);
		Assert.True(playerCam.enabled);
		Assert.False(swipe.disableJoystickMovement);
		Assert.True(fireButton.activeSelf);
		// Get reads the private field by name, since FreeMovementMotor does not expose it.
		Assert.True(Get<bool>(player.GetComponent<FreeMovementMotor>(), "movementMotorEnabled"));

		// A later trigger with no waypoints holds a fixed shot at its start point.
		CinematicShow still = Trigger("StillTrigger", new Vector3(0, 0, 90)).AddComponent<CinematicShow>();
		still.startPoint = Make("StillStart").transform;
		still.startPoint.position = new Vector3(0, 5, 70);
		still.targetLookAt = show.targetLookAt;
		PlayerLoop.RunFrames(2);
		Walk(new Vector3(0, 0, 90), 1);
		Assert.True(cinematic.enabled);
		// With no waypoints the camera stays exactly at the start point instead of moving along a
		// path.
		Assert.Equal(new Vector3(0, 5, 70), cinematic.transform.position);
		NoExceptions();
	}

	[Fact]
	public void TutorialTriggerShowsItsScreenOncePerEntry()
	{
		BuildLevel();
		InGameTutorialManager tutorials = gameController.GetComponent<InGameTutorialManager>();
		// Two screens in order. The trigger's kind, (TutorialLevelScreenKind)1, should show the
		// second, HowToHide.
		tutorials.tutorialScreens = new Texture[] { new Texture2D(1, 1) { name = "HowToMove" }, new Texture2D(1, 1) { name = "HowToHide" } };
		TutorialTrigger trigger = Trigger("TutorialTrigger", new Vector3(0, 0, 30)).AddComponent<TutorialTrigger>();
		trigger.tutorialKind = (TutorialLevelScreenKind)1;
		PlayerLoop.RunFrames(2);

		Walk(new Vector3(0, 0, 30));
		Assert.True(Shown("HowToHide"));
		// OK closes the screen, and it stays closed while the player remains inside the trigger.
		TapButton("OK");
		PlayerLoop.RunSeconds(1);
		Assert.False(Shown("HowToHide"));

		// Leaving and coming back is a new entry, so the screen shows again. Leaving also takes it
		// down without a tap.
		Walk(new Vector3(100, 0, 0));
		Walk(new Vector3(0, 0, 30));
		Assert.True(Shown("HowToHide"));
		Walk(new Vector3(100, 0, 0));
		Assert.False(Shown("HowToHide"));
		NoExceptions();
	}

	/// <summary>
	/// Kills the player in two hits and waits until the revive screen is up. Callers choose how
	/// many diamonds the profile holds.
	/// </summary>
	void SetUpDeath(int diamonds)
	{
		BuildLevel();
		playerInfo.GetComponent<PlayerInformation>().totalDiamonds = diamonds;
		DonePlayerHealth health = player.GetComponent<DonePlayerHealth>();
		// The death and revive cinematic prefabs come from Resources, and each gets a
		// CinematicShow before the player dies.
		health.cinematicCameraEndSource = Resources.Load("Cinematics/PlayerDeadCamera") as GameObject;
		health.cinematicCameraEndSource.AddComponent<CinematicShow>();
		health.cinematicCameraBackToLifeSource = Resources.Load("Cinematics/BackToLifeCamera") as GameObject;
		health.cinematicCameraBackToLifeSource.AddComponent<CinematicShow>();
		health.backToLifeEffectsSource = Resources.Load("Effects/BackToLife") as GameObject;
		PlayerLoop.RunFrames(2);
		health.TakeDamage(60);
		PlayerLoop.RunFrames(2);
		// The first 60-point hit takes health from 100 to 40, which shows the player is still
		// alive.
		Assert.Equal(40f, health.health);
		// The second 60-point hit takes health below zero. The 2.2 s that follow let the revive
		// screen come up.
		health.TakeDamage(60);
		PlayerLoop.RunSeconds(2.2f);
	}

	[Fact]
	public void DeathShowsTheReviveScreenWhichRevivesForDiamonds()
	{
		SetUpDeath(3);
		DonePlayerHealth health = player.GetComponent<DonePlayerHealth>();
		Assert.True(health.playerDead);
		Assert.True(Shown("Diamonds"));
		// Tapping "x1" spends one diamond (3 to 2) and brings the player back to full health with
		// the screen closed.
		TapButton("x1");
		Assert.Equal(2, playerInfo.GetComponent<PlayerInformation>().totalDiamonds);
		Assert.False(health.playerDead);
		Assert.Equal(100f, health.health);
		Assert.False(Shown("Diamonds"));
		// Twelve seconds later the level still has not been lost, so the revive cancelled the
		// death path.
		PlayerLoop.RunSeconds(12);
		Assert.False(endLevel.playerIsDead);
		NoExceptions();
	}

	[Fact]
	public void WithoutDiamondsTheReviveIsRefusedAndTheLevelIsLost()
	{
		SetUpDeath(0);
		Assert.True(Shown("Not enough diamonds"));
		// With no diamonds the button does nothing: the player stays dead and the diamond count
		// stays at 0.
		TapButton("Not enough diamonds");
		Assert.True(player.GetComponent<DonePlayerHealth>().playerDead);
		Assert.Equal(0, playerInfo.GetComponent<PlayerInformation>().totalDiamonds);

		// After 13 s the revive screen has gone and the level is lost. Four seconds more bring up
		// the end camera with the lose lines and no win lines.
		PlayerLoop.RunSeconds(13);
		Assert.False(Shown("Not enough diamonds"));
		Assert.True(endLevel.playerIsDead);
		PlayerLoop.RunSeconds(4);
		Assert.True(GameObject.Find("LevelEndedCamera").GetComponent<Camera>().enabled);
		Assert.False(GameObject.Find("PlayerCamera").GetComponent<Camera>().enabled);
		Assert.All(loseLines, l => Assert.True(l.activeSelf));
		Assert.False(endScreen.winObjectToShowList[0].activeSelf);
		NoExceptions();
	}
}
