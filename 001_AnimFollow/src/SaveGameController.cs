using System;
using UnityEngine;

/// <summary>
/// Save front end on the object tagged "UsefullScripts": keeps one local save slot (through
/// LevelSerializer) and hands cloud saves to the CloudSavedGamesManager beside it.
/// </summary>
public class SaveGameController : MonoBehaviour
{
	public string saveGameName = "Your Game";

	private CloudSavedGamesManager cloudSavedGamesManager;
	private PlayerInformation playerInformation;
	private bool savingActionWorking;
	private int usedTimeSinceStartup;
	private int timeToAddAtPlayTime;

	void Awake()
	{
		cloudSavedGamesManager = GetComponent<CloudSavedGamesManager>();
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
	}

	/// <summary>
	/// Adds the time played since the last save to the profile, then replaces the local save.
	/// </summary>
	public void DeleteOldAndSaveGameNow()
	{
		playerInformation.totalTimePlayed = playerInformation.totalTimePlayed.Add(new TimeSpan(0, 0, GetPassedTimeSinceLastSave()));
		LOCAL_SaveGameFromCloud();
	}

	/// <summary>
	/// Saves locally, then to the cloud slot when the player is signed in. The cloud commit adds
	/// the time played since the last save to the slot's total and saves locally again, so the
	/// local save before it must not take that time. The cloud manager calls
	/// SetSavingActionWorking(false) when its commit is done.
	/// </summary>
	public void SaveGameNowLocalAndCloud()
	{
		if (savingActionWorking)
			return;

		if (cloudSavedGamesManager.isGooglePlayServicesUserAuthenticated)
		{
			LOCAL_SaveGameFromCloud();
			SetSavingActionWorking(true);
			cloudSavedGamesManager.SaveActualGameToCloud();
		}
		else
			DeleteOldAndSaveGameNow();
	}

	/// <summary>
	/// Replaces the local save with the profile as it is; the play time has already been set from
	/// the cloud slot.
	/// </summary>
	public void LOCAL_SaveGameFromCloud()
	{
		LOCAL_DeleteAllLocalSavedGames();
		LevelSerializer.SaveGame(saveGameName);
	}

	public void LOCAL_DeleteAllLocalSavedGames()
	{
		for (int i = LevelSerializer.SavedGames[LevelSerializer.PlayerName].Count - 1; i >= 0; i--)
		{
			LevelSerializer.SavedGames[LevelSerializer.PlayerName][i].Delete();
		}
	}

	public void SetSavingActionWorking(bool _working)
	{
		savingActionWorking = _working;
	}

	/// <summary>
	/// Whole seconds since the previous call (since the start for the first one).
	/// </summary>
	public int GetPassedTimeSinceLastSave()
	{
		int newTimeSinceStartup = (int)Time.realtimeSinceStartup;
		timeToAddAtPlayTime = newTimeSinceStartup - usedTimeSinceStartup;
		usedTimeSinceStartup = newTimeSinceStartup;
		return timeToAddAtPlayTime;
	}
}
