/*
 * Restarts the engine for each simulated program start, keeping the save folder, and loads the
 * title scene that TitleScene.Build makes. The tests check where the start button leads and that a
 * save made in the main screen is read back. They also check that a new release stamps an old save
 * once, and follow the local and cloud sign-in paths. SaveInMainScreen and the CloudTests helpers
 * write the saves that later starts read, and message boxes are answered through
 * MessageBoxManager.
 */
using System;
using GooglePlayGames;
using Reign;
using UnityEngine;
using Xunit;

// The start: the title scene as the Host builds it, its start button, the local save and the cloud sign-in.
public class StartTests : EngineTest
{
	/// <summary>
	/// Both are reset per test so that pending message boxes and platform state from another test
	/// are not seen here.
	/// </summary>
	public StartTests()
	{
		MessageBoxManager.Reset();
		PlayGamesPlatform.Reset();
	}

	// A program start: a fresh engine (the save folder stays) that loads the title scene.
	static void StartProgram(Action before = null)
	{
		// The before action runs after the reset and before the title loads, so whatever it
		// registers is in place for this start.
		PlayerLoop.Reset();
		if (before != null)
			before();
		Application.RegisterScene("TitleScreen", TitleScene.Build);
		Application.LoadLevel("TitleScreen");
		PlayerLoop.RunFrame();
	}

	static void PressStart()
	{
		HostInput.Tap(480, 500);
		PlayerLoop.RunSeconds(1);
	}

	/// <summary>
	/// Looked up on every read, so after a restart they return the objects of the scene now loaded.
	/// </summary>
	static GameObject InfoObject { get { return GameObject.FindGameObjectWithTag("PlayerInformation"); } }
	static PlayerInformation Info { get { return InfoObject.GetComponent<PlayerInformation>(); } }
	static TitleScreen Title { get { return GameObject.Find("StartButton").GetComponent<TitleScreen>(); } }

	// Plays from the title screen into the main screen, where the game is saved.
	static void SaveInMainScreen(int skulls, Action change = null)
	{
		StartProgram();
		// Skulls are set before start. With one or more, the start goes to the main screen, which
		// writes exactly one save under the player's name.
		Info.totalSkulls = skulls;
		if (change != null)
			change();
		PressStart();
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.Single(LevelSerializer.SavedGames[LevelSerializer.PlayerName]);
	}

	[Theory]
	[InlineData(0, "FirstLevel_Tutorial_Final")]
	[InlineData(1, "MainScreen")]
	public void TheStartButtonOpensTheTutorialOnTheFirstGameElseTheMainScreen(int skulls, string scene)
	{
		StartProgram();
		Info.totalSkulls = skulls;
		// The swipe option reaches the player's SwipeRotation in whichever scene loads.
		Info.optionSwipeSensibility = 2.5f;
		PressStart();

		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(2.5f, GameObject.FindGameObjectWithTag("Player").GetComponent<SwipeRotation>().rotateSpeed);
		NoExceptions();
	}

	[Fact]
	public void ASaveWrittenInTheMainScreenIsReadBackAtTheNextStart()
	{
		// Skulls and money come back at the title; equipment is checked after start. Of contents
		// {3, 2} with 2 equipped, the shotgun (ID 2) goes to armor slot 0 and only the brick (ID
		// 3) stays in the page's inventory.
		SaveInMainScreen(2, () =>
		{
			Info.totalMoney = 150;
			InfoObject.GetComponent<ItemInventoryContentSaveState>().ItemNumbers[4] = 3;
			EquipmentInventoryContentSaveState weapons = GameObject.FindGameObjectWithTag("EquipInventoryContentForSave").GetComponent<EquipmentInventoryContentSaveState>();
			weapons.InventoryContentID = new[] { 3, 2 };
			weapons.equippedFireWeaponID = 2;
		});

		StartProgram();
		Assert.Equal(2, Info.totalSkulls);
		Assert.Equal(150, Info.totalMoney);
		PressStart();

		Assert.Equal("MainScreen", Application.loadedLevelName);
		GameObject page = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
		Assert.Equal(new[] { "PFB_Weapon_Brick" }, Array.ConvertAll(page.GetComponent<Inventory>().Contents, t => t.name));
		Assert.Equal("PFB_Weapon_ShotGun", page.GetComponent<Character>().ArmorSlot[0].name);
		Assert.Equal(3, GameObject.FindGameObjectWithTag("MenuInventory").GetComponent<UO_Inventory>().UO_items[4].numberOfItem);
		NoExceptions();
	}

	[Fact]
	public void ANewReleaseStampsAnOldSaveOnce()
	{
		SaveInMainScreen(1);
		Assert.Equal(0, Info.gameReleaseVersion);

		// The main screen of the new release holds the updater
		Action updater = () => Application.RegisterScene("MainScreen", () => new GameObject("ReleaseUpdater").AddComponent<ReleaseUpdaterController>());
		// The first start with the updater stamps the release version and sets the ad limit to 3.
		StartProgram(updater);
		PressStart();
		Assert.Equal(105.0401F * 10000, Info.gameReleaseVersion);
		Assert.Equal(3, Info.showAdDuringLoadingLimit);

		// The limit is lowered and saved. A second start with the updater keeps it at 1, so the
		// stamp is not applied again.
		Info.showAdDuringLoadingLimit = 1;
		GameObject.Find("Save Game Manager").GetComponent<SaveLoadManager>().noSaveGame = true;
		PlayerLoop.RunFrame();
		StartProgram(updater);
		PressStart();
		Assert.Equal(1, Info.showAdDuringLoadingLimit);
		NoExceptions();
	}

	[Fact]
	public void NotSignedInTheTitleLoadsTheLocalSaveAndCompletesTheLoginCycle()
	{
		SaveInMainScreen(1, () => Info.totalTimePlayed = TimeSpan.FromMinutes(90));
		StartProgram();

		Assert.Equal(TimeSpan.FromMinutes(90), Info.totalTimePlayed);
		Assert.Equal(TimeSpan.FromMinutes(90), GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<CloudSavedGamesManager>().GetStoredLocalTotalPlayTime());
		Assert.True(Title.logInCycleCompelted);
		Assert.False(Title.googlePlayServicesWaitScreen.activeSelf);
		Assert.Empty(MessageBoxManager.Pending);
		NoExceptions();
	}

	[Fact]
	public void SignedInTheSplashPicksTheLongestCloudSaveAndTheTitleLoadsIt()
	{
		// Cloud slots written on other devices: the saved profile tree with the play time
		StartProgram();
		// Slot i holds i + 1 skulls and hours[i] of play. Slot1 has the most, 3 hours, and its 2
		// skulls are what the accepted load gives.
		int[] hours = { 1, 3, 2 };
		for (int i = 0; i < 3; i++)
		{
			Info.totalSkulls = i + 1;
			CloudTests.PutCloudSlot("Slot" + i, TimeSpan.FromHours(hours[i]));
		}

		// The splash scene signs in (the test's own sign-in), then opens the title screen
		CloudTests.StartProgram(true);
		Assert.Equal("Slot1", GameObject.Find("SplashScreenRetrievedInformation").GetComponent<CloudServicesLogInFromMainScreen>().splashScreen_saveBundleMetadata.Filename);
		Assert.False(Title.logInCycleCompelted);

		// Yes to the pending box loads the chosen slot on the next frame and ends the title's
		// login cycle.
		Assert.True(MessageBoxManager.Answer(MessageBoxResult.Yes));
		PlayerLoop.RunFrame();
		Assert.Equal(2, Info.totalSkulls);
		Assert.Equal(TimeSpan.FromHours(3), Info.totalTimePlayed);
		Assert.True(Title.logInCycleCompelted);
		Assert.Single(LevelSerializer.SavedGames[LevelSerializer.PlayerName]);
		NoExceptions();
	}

	[Fact]
	public void AnAcceptedCloudSaveThatHoldsNoDataStillEndsTheTitlesSignIn()
	{
		StartProgram();
		// The slot's data is an empty byte array.
		CloudTests.PutCloudSlot("Slot0", TimeSpan.FromHours(3), new byte[0]);
		CloudTests.StartProgram(true);
		Assert.True(MessageBoxManager.Answer(MessageBoxResult.Yes));
		PlayerLoop.RunFrame();
		Assert.True(Title.logInCycleCompelted);
		NoExceptions();
	}

	[Fact]
	public void SignedInWithAnEmptyCloudTheSplashOpensTheTitleOnceANewSlotIsPicked()
	{
		((StandInLocalUser)Social.localUser).authenticated = true;
		// The player is signed in before the splash loads and there is no cloud slot; choosing a
		// new save lets the splash go on to the title.
		Application.RegisterScene("SplashScreen", SplashScene.Build);
		Application.RegisterScene("TitleScreen", TitleScene.Build);
		Application.LoadLevel("SplashScreen");
		PlayerLoop.RunFrames(2);
		((GooglePlayGames.BasicApi.SavedGame.MemorySavedGameClient)PlayGamesPlatform.Instance.SavedGame).ChooseNewSavedGame();
		PlayerLoop.RunFrame();
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		NoExceptions();
	}
}
