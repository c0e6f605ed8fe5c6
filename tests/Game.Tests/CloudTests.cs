using System;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Reign;
using UnityEngine;
using Xunit;

// The title screen's Google Play button and the cloud save upload / load on demand.
public class CloudTests : EngineTest
{
	public CloudTests()
	{
		MessageBoxManager.Reset();
		PlayGamesPlatform.Reset();
	}

	static StandInLocalUser User { get { return (StandInLocalUser)Social.localUser; } }
	static MemorySavedGameClient Cloud { get { return (MemorySavedGameClient)PlayGamesPlatform.Instance.SavedGame; } }
	static GameObject InfoObject { get { return GameObject.FindGameObjectWithTag("PlayerInformation"); } }
	static PlayerInformation Info { get { return InfoObject.GetComponent<PlayerInformation>(); } }
	static TitleScreen Title { get { return GameObject.Find("StartButton").GetComponent<TitleScreen>(); } }
	static GameObject Usefull { get { return GameObject.FindGameObjectWithTag("UsefullScripts"); } }

	// A program start (the cloud stays): signed in, the splash scene signs in and picks the longest cloud slot; else the title opens directly.
	internal static void StartProgram(bool signedIn)
	{
		PlayerLoop.Reset();
		Application.RegisterScene("TitleScreen", TitleScene.Build);
		// Authentication is set before the first scene loads, because the launch path depends on
		// it.
		User.authenticated = signedIn;
		if (signedIn)
		{
			Application.RegisterScene("SplashScreen", SplashScene.Build);
			Application.LoadLevel("SplashScreen");
		}
		else
			Application.LoadLevel("TitleScreen");
		// Three frames let the splash scene hand over to the title screen; the assert fails if the
		// title was not reached.
		PlayerLoop.RunFrames(3);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}

	// A cloud slot written on another device with the profile tree as it is now.
	internal static void PutCloudSlot(string name, TimeSpan played, byte[] data = null)
	{
		// By default the slot holds the current PlayerInformation tree, so callers set profile
		// values before calling.
		data = data ?? LevelSerializer.SaveObjectTree(InfoObject);
		// The user is signed in only for the write and restored afterwards, so a test that started
		// signed out still goes through the sign-in path.
		bool wasSignedIn = User.authenticated;
		User.authenticated = true;
		Cloud.OpenWithAutomaticConflictResolution(name, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, (status, slot) =>
			Cloud.CommitUpdate(slot, new SavedGameMetadataUpdate.Builder().WithUpdatedPlayedTime(played).WithUpdatedDescription("Saved").Build(), data, (s, m) => { }));
		User.authenticated = wasSignedIn;
	}

	[Fact]
	public void TheGooglePlayButtonSignsInAndLoadsTheCloudSlotDeclinedAtTheStart()
	{
		StartProgram(false);
		Info.totalSkulls = 4;
		PutCloudSlot("Slot0", TimeSpan.FromHours(3));
		StartProgram(true);
		// The launch offers the cloud slot in a message box. Declining keeps the fresh profile, so
		// the 4 skulls written into the slot are not loaded yet.
		Assert.True(MessageBoxManager.Answer(MessageBoxResult.No));
		Assert.Equal(0, Info.totalSkulls);

		GameObject.Find("StartButton").SendMessage("GooglePlayServicesButtonPressed");
		Assert.True(Title.googlePlayServicesWaitScreen.activeSelf);
		// The wait screen stays up until the offer is accepted, and one frame later the slot's 4
		// skulls and 3 hours are in the profile.
		Assert.True(MessageBoxManager.Answer(MessageBoxResult.Yes));
		PlayerLoop.RunFrame();

		Assert.Equal(4, Info.totalSkulls);
		Assert.Equal(TimeSpan.FromHours(3), Info.totalTimePlayed);
		Assert.False(Title.googlePlayServicesWaitScreen.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void AFailedGooglePlaySignInLoadsNothingAndHoldsTheStartButtonOnlyWhileItRuns()
	{
		StartProgram(false);
		PutCloudSlot("Slot0", TimeSpan.FromHours(3));
		Info.totalSkulls = 4;
		// With signInWaits set, sign-in stays pending until CompleteSignIn. Meanwhile a tap on the
		// start button does nothing.
		User.signInWaits = true;
		GameObject.Find("StartButton").SendMessage("GooglePlayServicesButtonPressed");
		HostInput.Tap(480, 500);
		PlayerLoop.RunFrames(3);
		Assert.False(Title.startButtonPressed);
		Assert.True(Title.googlePlayServicesWaitScreen.activeSelf);

		// A failed sign-in hides the wait screen, loads nothing (the 4 skulls stay), and frees the
		// start button.
		User.CompleteSignIn(false);
		Assert.False(Title.googlePlayServicesWaitScreen.activeSelf);
		Assert.Equal(4, Info.totalSkulls);
		HostInput.Tap(480, 500);
		PlayerLoop.RunFrames(3);
		Assert.True(Title.startButtonPressed);
		NoExceptions();
	}

	[Fact]
	public void SavingLocalAndCloudUploadsTheProfileThatAnotherDeviceLoads()
	{
		StartProgram(false);
		PutCloudSlot("Slot0", TimeSpan.FromHours(1));
		StartProgram(true);
		Assert.True(MessageBoxManager.Answer(MessageBoxResult.Yes));
		SaveGameController saver = Usefull.GetComponent<SaveGameController>();

		Info.totalMoney = 500;
		PlayerLoop.RunSeconds(30);
		int played = (int)Time.realtimeSinceStartup;
		saver.SaveGameNowLocalAndCloud();
		ISavedGameMetadata slot = Cloud.Slots.Single();
		// The uploaded playtime is the loaded slot's time plus whole seconds played. For example,
		// 30.4 s since startup gives played 30, so the slot reads 1:00:30.
		Assert.Equal(TimeSpan.FromHours(1) + TimeSpan.FromSeconds(played), slot.TotalTimePlayed);
		Assert.StartsWith("Saved game at", slot.Description);
		// The cover image begins with the PNG file signature.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Cloud.CoverImageOf("Slot0").Take(4));

		// The save has ended: the next one goes up too, with the time played since
		PlayerLoop.RunSeconds(10);
		saver.SaveGameNowLocalAndCloud();
		// Only the seconds since the previous save are added. Ten more seconds take 1:00:30 to
		// 1:00:40, and the profile's own total matches the slot.
		Assert.Equal(slot.TotalTimePlayed + TimeSpan.FromSeconds((int)Time.realtimeSinceStartup - played), Cloud.Slots.Single().TotalTimePlayed);
		Assert.Equal(Cloud.Slots.Single().TotalTimePlayed, Info.totalTimePlayed);
		// Saving again replaces the player's single local save rather than adding a second one.
		Assert.Single(LevelSerializer.SavedGames[LevelSerializer.PlayerName]);

		// Another device (no local save) loads the slot at its start
		saver.LOCAL_DeleteAllLocalSavedGames();
		StartProgram(true);
		Assert.True(MessageBoxManager.Answer(MessageBoxResult.Yes));
		Assert.Equal(500, Info.totalMoney);
		Assert.Equal(Cloud.Slots.Single().TotalTimePlayed, Info.totalTimePlayed);
		NoExceptions();
	}

	[Fact]
	public void ASaveWithNoSlotYetOpensThePickerAndTheNextSaveGoesUp()
	{
		StartProgram(false);
		User.authenticated = Usefull.GetComponent<CloudSavedGamesManager>().isGooglePlayServicesUserAuthenticated = true;
		SaveGameController saver = Usefull.GetComponent<SaveGameController>();
		saver.SaveGameNowLocalAndCloud();
		// No slot is chosen yet, so the save opens the picker. Choosing a new slot gives the
		// "Saved at" description, and the next save goes straight to that slot with "Saved game
		// at".
		Assert.True(Cloud.SelectUIOpen);
		Cloud.ChooseNewSavedGame();
		Assert.StartsWith("Saved at", Cloud.Slots.Single().Description);

		saver.SaveGameNowLocalAndCloud();
		Assert.StartsWith("Saved game at", Cloud.Slots.Single().Description);
		NoExceptions();
	}

	[Fact]
	public void LoadingFromAnEmptyCloudUploadsTheProfileIntoANewSlotChosenInThePicker()
	{
		StartProgram(false);
		User.authenticated = true;
		Info.totalMoney = 700;
		PlayerLoop.RunSeconds(20);
		int played = (int)Time.realtimeSinceStartup;
		Usefull.GetComponent<CloudSavedGamesManager>().RetrieveAllSavedGamesAndLoad();
		Assert.True(Cloud.SelectUIOpen);
		Cloud.ChooseNewSavedGame();

		ISavedGameMetadata slot = Cloud.Slots.Single();
		Assert.StartsWith("Saved at", slot.Description);
		// An empty cloud has no playtime to add, so the slot and the profile both hold only the
		// whole seconds played, for example 0:00:20.
		Assert.Equal(TimeSpan.FromSeconds(played), slot.TotalTimePlayed);
		Assert.Equal(TimeSpan.FromSeconds(played), Info.totalTimePlayed);
		Assert.NotNull(Cloud.CoverImageOf(slot.Filename));

		// The slot holds the profile: another device loads it at its start
		Usefull.GetComponent<SaveGameController>().LOCAL_DeleteAllLocalSavedGames();
		StartProgram(true);
		Assert.True(MessageBoxManager.Answer(MessageBoxResult.Yes));
		Assert.Equal(700, Info.totalMoney);
		NoExceptions();
	}
	[Fact]
	public void LoadingFromTheCloudOnDemandRestoresTheChosenSlot()
	{
		StartProgram(false);
		Info.totalMoney = 900;
		PutCloudSlot("Slot0", TimeSpan.FromHours(2));
		Info.totalMoney = 0;
		User.authenticated = true;
		// Loading on demand opens the picker, and choosing Slot0 brings back the 900 money and 2
		// hours that were reset to 0 locally.
		Usefull.GetComponent<CloudSavedGamesManager>().LoadSavedGameFromCloud();
		Cloud.ChooseSavedGame("Slot0");

		Assert.Equal(900, Info.totalMoney);
		Assert.Equal(TimeSpan.FromHours(2), Info.totalTimePlayed);
		// The loaded profile is also written as the player's only local save.
		Assert.Single(LevelSerializer.SavedGames[LevelSerializer.PlayerName]);
		NoExceptions();
	}
}
