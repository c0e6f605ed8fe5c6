/*
 * Checks that the save manager writes a save when MainScreen loads and that loading the save
 * restores a field changed after it was written. DontDestroyOnLoad keeps PlayerInformation across
 * the load, so its weapon IDs are in the save. Loading any other level must save nothing.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
	[Fact]
	public void MainScreenSavesTheKeptTreeAndALaterLoadRestoresIt()
	{
		GameObject info = Make("PlayerInformation", "PlayerInformation");
		WeaponInventoryContentSaveState weapons = info.AddComponent<WeaponInventoryContentSaveState>();
		weapons.InventoryContentID = new int[] { 3, 7 };
		Object.DontDestroyOnLoad(info);
		Application.RegisterScene("MainScreen", () => Make("Save Game Manager").AddComponent<SaveLoadManager>().noSaveGame = true);
		Application.LoadLevel("MainScreen");
		PlayerLoop.RunFrames(2);

		Assert.Contains("SAVED GAME", PlayerLoop.Log);
		Assert.Single(LevelSerializer.SavedGames[LevelSerializer.PlayerName]);
		Assert.True(File.Exists(LevelSerializer.SaveFile));

		// Changed after saving, so the load has something to undo.
		weapons.InventoryContentID = new int[] { 1 };
		LevelSerializer.LoadNow(LevelSerializer.SavedGames[LevelSerializer.PlayerName][0].Data);
		Assert.Equal(new int[] { 3, 7 }, weapons.InventoryContentID);
		NoExceptions();
	}

	[Fact]
	public void NoSaveOutsideTheMainScreen()
	{
		Make("Save Game Manager").AddComponent<SaveLoadManager>().noSaveGame = true;
		Application.LoadLevel("FirstLevel_Tutorial_Final");
		PlayerLoop.RunFrames(2);
		Assert.Empty(LevelSerializer.SavedGames[LevelSerializer.PlayerName]);
	}
}
