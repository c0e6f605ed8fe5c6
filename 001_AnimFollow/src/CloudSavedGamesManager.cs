/*
 * Runs cloud saving through Google Play Games saved games. It takes the login state from a
 * splash-screen object or authenticates again, then chooses a save slot by picker, by the splash
 * screen's pick or by the longest played time. It opens the slot with longest-playtime conflict
 * resolution, then either reads the slot's bytes into the scene through LevelSerializer or commits
 * a new snapshot of the player-information object tree. The current slot is kept in
 * m_saveBundleMetadata, and played time is cached in a local and a cloud TimeSpan. Many flows end
 * by telling titleScreen that the login cycle is complete.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

using System.Collections.Generic;
using System;

using Reign;


public class CloudSavedGamesManager : MonoBehaviour {

	/// <summary>
	/// Invoked when the picker returns a selected slot, or when the user accepts a newer cloud save
	/// in either automatic load flow.
	/// </summary>
	public Action OnSaveGameSelected;

	/// <summary>
	/// The current cloud slot. Null means no slot is chosen yet, which sends LoadSavedGame to the
	/// picker and makes CommitSaveToCloud give up. Each successful open or commit replaces it with
	/// the metadata that the callback returns.
	/// </summary>
	ISavedGameMetadata m_saveBundleMetadata = null;
	/// <summary>
	/// Encoded to PNG on every commit and sent as the slot's cover image.
	/// </summary>
	public Texture2D gameIcon;

	/// <summary>
	/// Root of the object tree that LevelSerializer turns into cloud bytes. Its PlayerInformation
	/// component holds the totalTimePlayed that every sync writes.
	/// </summary>
	public GameObject playerinformationGO;
	PlayerInformation playerInformation;

	public TitleScreen titleScreen;
	public SaveGameController saveGameController;


	/// <summary>
	/// Holds bytes read from the cloud until they are deserialized. The deserialize path skips an
	/// empty array, so an empty read loads nothing.
	/// </summary>
	public byte[] saveGameSerializedByteArray = new byte[]{};

	/// <summary>
	/// Compared against a cloud slot's TotalTimePlayed to decide whether to offer a cloud load.
	/// Both cached times are overwritten with the same value before each commit and after each
	/// load.
	/// </summary>
	TimeSpan totalPlayTime_LocalSaved = TimeSpan.Zero;

	TimeSpan totalPlayTime_CloudSaved = TimeSpan.Zero;

	/// <summary>
	/// Seeded from the splash-screen object in Start and updated by every Authenticate callback. It
	/// is also set false when the user declines a newer cloud save. CheckAndManageCloudSaveGame
	/// branches on it.
	/// </summary>
	public bool isGooglePlayServicesUserAuthenticated;

	CloudServicesLogInFromMainScreen cloudServicesStartFromSplashScreen;

	int usedTimeSinceStartup;
	int timeToAddAtPlayTime;


	/// <summary>
	/// Each empty display field is filled by Awake with its Italian or English variant.
	/// </summary>
	string cloudMessage_SaveGameFounded_Title = string.Empty;
	string cloudMessage_SaveGameFounded_Title_ITA = "SALVATAGGIO SUL CLOUD TROVATO";
	string cloudMessage_SaveGameFounded_Title_ENG = "CLOUD SAVED GAMES FOUNDED";

	string cloudMessage_SaveGameFounded_Body = string.Empty;
	string cloudMessage_SaveGameFounded_Body_ITA = "Sul cloud è stato trovato un salvataggio recente.\nVuoi caricare la partita dal cloud?";
	string cloudMessage_SaveGameFounded_Body_ENG = "It is founded a newer saving on the cloud.\nDo you want to load the cloud saved game?";

	string cloudMessage_CloudLoadCompleted_Title = string.Empty;
	string cloudMessage_CloudLoadCompleted_Title_ITA = "CARICAMENTO COMPLETATO";
	string cloudMessage_CloudLoadCompleted_Title_ENG = "LOAD COMPLETED";

	string cloudMessage_CloudLoadCompleted_Body = string.Empty;
	string cloudMessage_CloudLoadCompleted_Body_ITA = "Il caricamento dal cloud è terminato correttamente.\nBuon divertimento!";
	string cloudMessage_CloudLoadCompleted_Body_ENG = "Cloud saving is loaded correctly.\nHave fun!";

	string cloudMessage_CloudSaveNotLoaded_Title = string.Empty;
	string cloudMessage_CloudSaveNotLoaded_Title_ITA = "CLOUD DISATTIVATO";
	string cloudMessage_CloudSaveNotLoaded_Title_ENG = "CLOUD DISABLED";

	string cloudMessage_CloudSaveNotLoaded_Body = string.Empty;
	string cloudMessage_CloudSaveNotLoaded_Body_ITA = "I tuoi progressi verranno salvati solo localmente. I dati salvati verranno salvati nel cloud la prossima volta che effettuerai l'accesso";
	string cloudMessage_CloudSaveNotLoaded_Body_ENG = "Yor progress will be locally saved. The data will be saved on cloud the next time you will connect to the cloud";

	string cloudMessage_SaveGameNotSelected_Title = string.Empty;
	string cloudMessage_SaveGameNotSelected_Title_ITA = "SALVATAGGIO SUL CLOUD";
	string cloudMessage_SaveGameNotSelected_Title_ENG = "CLOUD SAVED GAMES";

	string cloudMessage_SaveGameNotSelected_Body = string.Empty;
	string cloudMessage_SaveGameNotSelected_Body_ITA = "Sul cloud non è stato selezionato nessun salvataggio.\nVuoi scegliere un salvataggio adesso?";
	string cloudMessage_SaveGameNotSelected_Body_ENG = "No cloud save slot selected. \n Do you want to select a cloud save now?";

	/// <summary>
	/// Chooses the language once, by comparing the system language's name with "Italian". Every
	/// other language gets the English texts.
	/// </summary>
	void Awake()
	{
		if(Application.systemLanguage.ToString() == "Italian")
		{
			cloudMessage_SaveGameFounded_Title = cloudMessage_SaveGameFounded_Title_ITA;
			cloudMessage_SaveGameFounded_Body = cloudMessage_SaveGameFounded_Body_ITA;

			cloudMessage_CloudLoadCompleted_Title = cloudMessage_CloudLoadCompleted_Title_ITA;
			cloudMessage_CloudLoadCompleted_Body = cloudMessage_CloudLoadCompleted_Body_ITA;

			cloudMessage_CloudSaveNotLoaded_Title = cloudMessage_CloudSaveNotLoaded_Title_ITA;
			cloudMessage_CloudSaveNotLoaded_Body = cloudMessage_CloudSaveNotLoaded_Body_ITA;

			cloudMessage_SaveGameNotSelected_Title = cloudMessage_SaveGameNotSelected_Title_ITA;
			cloudMessage_SaveGameNotSelected_Body = cloudMessage_SaveGameNotSelected_Body_ITA;
		}
		else
		{
			cloudMessage_SaveGameFounded_Title = cloudMessage_SaveGameFounded_Title_ENG;
			cloudMessage_SaveGameFounded_Body = cloudMessage_SaveGameFounded_Body_ENG;

			cloudMessage_CloudLoadCompleted_Title = cloudMessage_CloudLoadCompleted_Title_ENG;
			cloudMessage_CloudLoadCompleted_Body = cloudMessage_CloudLoadCompleted_Body_ENG;

			cloudMessage_CloudSaveNotLoaded_Title = cloudMessage_CloudSaveNotLoaded_Title_ENG;
			cloudMessage_CloudSaveNotLoaded_Body = cloudMessage_CloudSaveNotLoaded_Body_ENG;

			cloudMessage_SaveGameNotSelected_Title = cloudMessage_SaveGameNotSelected_Title_ENG;
			cloudMessage_SaveGameNotSelected_Body = cloudMessage_SaveGameNotSelected_Body_ENG;
		}
	}

	/// <summary>
	/// Needs a scene object named "SplashScreenRetrievedInformation" that carries
	/// CloudServicesLogInFromMainScreen. If GameObject.Find returns null, GetComponent throws.
	/// Start runs after Awake, so the message texts are set before any dialog that
	/// CheckForSplashScreenInformation can lead to.
	/// </summary>
	void Start()
	{
		playerInformation = playerinformationGO.GetComponent<PlayerInformation>();
		cloudServicesStartFromSplashScreen = GameObject.Find("SplashScreenRetrievedInformation").GetComponent<CloudServicesLogInFromMainScreen>();

		CheckForSplashScreenInformation();
	}

	/// <summary>
	/// Copies the authentication result the splash screen obtained and passes it to titleScreen,
	/// which starts the saved-game check.
	/// </summary>
	void CheckForSplashScreenInformation()
	{
		isGooglePlayServicesUserAuthenticated = cloudServicesStartFromSplashScreen.splashScreen_isGooglePlayServicesUserAuthenticated;
		titleScreen.LogInCompleteCheckForSavedGames(cloudServicesStartFromSplashScreen.splashScreen_isGooglePlayServicesUserAuthenticated);
	}

	/// <summary>
	/// Opens the Play Games slot picker titled with the user's name, showing up to 3 slots, with
	/// creating and deleting allowed. If the saved-game client is null, nothing happens and
	/// callback is never invoked.
	/// </summary>
	public void ShowSaveSystemUI (ILocalUser user, Action<SelectUIStatus, ISavedGameMetadata> callback)
	{
		uint maximumNumberOfSavedGamesToShow = 3;
		bool showCreateSaveUI = true;
		bool showDeleteSaveUI = true;
		
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		
		if (savedGameClient != null) 
		{
			savedGameClient.ShowSelectSavedGameUI(user.userName + "'s saves",maximumNumberOfSavedGamesToShow,showCreateSaveUI,showDeleteSaveUI, (status, saveGame) =>
			                                      {
				// The confirm box is asynchronous, so the lines below run at once with the
				// non-selected status, before the user answers. Yes reopens the picker with the
				// same callback. No clears the saving flag.
				if (status != SelectUIStatus.SavedGameSelected) 
				{
					MessageBoxManager.Show(cloudMessage_SaveGameNotSelected_Title, cloudMessage_SaveGameNotSelected_Body, MessageBoxTypes.Confirm, (MessageBoxResult _result) =>
					                       {
						if(_result == MessageBoxResult.Yes)
						{					
							ShowSaveSystemUI(user, callback);
						}
						else
						{
							saveGameController.SetSavingActionWorking(false);
						}
					});
					
				} 

				// callback receives every status, not only a selection. LoadGame, the usual
				// callback here, ignores anything but SavedGameSelected.
				if(callback != null)
				{
					callback(status, saveGame);
				}
				if(OnSaveGameSelected != null && status == SelectUIStatus.SavedGameSelected)
				{
					OnSaveGameSelected();
				}
			});
		}
	}

	/// <summary>
	/// Writes first data into an opened slot that has no description. The played time is the slot's
	/// time plus the seconds saveGameController reports since the last save; a slot at zero with 90
	/// seconds passed gets 00:01:30. The description is stamped with the current local time. On
	/// success the returned metadata becomes the current slot and saveCreatedCallback runs.
	/// </summary>
	void CreateNewSave(ISavedGameMetadata save, Action<ISavedGameMetadata> saveCreatedCallback)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		
		SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder ();
		builder = builder.WithUpdatedPlayedTime(save.TotalTimePlayed.Add(new TimeSpan(0,0, saveGameController.GetPassedTimeSinceLastSave()))).WithUpdatedDescription ("Saved at " + DateTime.Now);
		
		byte[] pngData = gameIcon.EncodeToPNG ();
		builder = builder.WithUpdatedPngCoverImage (pngData);
		
		SavedGameMetadataUpdate updatedMetadata = builder.Build ();
		// GetSerializedGameDataForSaveToCloud also sets both cached times and the player's
		// totalTimePlayed to the new played time before it serializes.
		savedGameClient.CommitUpdate (save, updatedMetadata, GetSerializedGameDataForSaveToCloud(updatedMetadata.UpdatedPlayedTime.Value), (status, game) =>
		                              {
			if (status == SavedGameRequestStatus.Success) {
				m_saveBundleMetadata = game;
				
				if(saveCreatedCallback != null)
				{
					saveCreatedCallback (game);
				}
			}
		});

		// Called right after CommitUpdate is requested, outside its callback, so the local save
		// does not wait on or depend on the commit status.
		SyncLocalSaveGameToCLoud();

	}
	
	
	/// <summary>
	/// A null slot returns without invoking callback. A closed slot is opened from the network
	/// only, keeping the copy with the longest playtime on conflict. An empty filename is replaced
	/// by "Save" plus a random number from 1000000 to 9999998, because Random.Range's integer
	/// maximum is exclusive. callback runs only on Success; a failed open ends the chain silently.
	/// </summary>
	void OpenSavedGame (ISavedGameMetadata savedGame, Action<ISavedGameMetadata> callback)
	{
		if(savedGame == null)
		{

			return;
		}

		if (savedGame.IsOpen == false) 
		{
			
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			savedGameClient.OpenWithAutomaticConflictResolution(savedGame.Filename == string.Empty ? "Save" + UnityEngine.Random.Range(1000000,9999999).ToString() : savedGame.Filename, DataSource.ReadNetworkOnly, 
			                                                ConflictResolutionStrategy.UseLongestPlaytime, (reqStatus, openedGame) =>
			                                                {
				if (reqStatus == SavedGameRequestStatus.Success) 
				{
					m_saveBundleMetadata = openedGame;
					
					if(callback != null)
					{
						callback(m_saveBundleMetadata);
					}
				}
			});           
		} 
		else 
		{
			// The game can be already open
			if(callback != null)
			{
				callback(savedGame);
			}
		}
	}


	/// <summary>
	/// With no remembered slot this goes through the picker. Otherwise it reloads the remembered
	/// slot as though it had just been selected.
	/// </summary>
	public void LoadSavedGame(ILocalUser user)
	{
		if (m_saveBundleMetadata == null) 
		{
			ShowSaveSystemUI(user, LoadGame);
		} 
		else
		{
			LoadGame(SelectUIStatus.SavedGameSelected, m_saveBundleMetadata);
		}
	}

	/// <summary>
	/// Any status other than a selection is ignored. The description check reads the metadata
	/// passed in, not the opened one.
	/// </summary>
	void LoadGame (SelectUIStatus status, ISavedGameMetadata game)
	{
		if (status == SelectUIStatus.SavedGameSelected) 
		{
			OpenSavedGame (game, (openedGame) =>
			               {
				if(game.Description == null || game.Description == string.Empty)
				{ //CREAZIONE ALLA PRIMA APERTURA
					// An empty description marks a slot that was never written. The current state
					// is committed first, then LoadGame runs again with the new metadata, whose
					// description is now set, so it reaches the reading branch.
					CreateNewSave(openedGame, (newlySavedGame) =>
					              {
						LoadGame(SelectUIStatus.SavedGameSelected, newlySavedGame);
					});
				}
				else
				{

					Debug.Log("Loading save from: " + openedGame.Filename + "\n" + openedGame.Description + "\nOpened = " + openedGame.IsOpen);
					
					
					m_saveBundleMetadata = openedGame;
					
					ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
					
					// Only a successful read is deserialized, using the opened slot's played time.
					// A failed read is just logged.
					savedGameClient.ReadBinaryData(openedGame,(readingReqStatus,loadedData) =>
					                               {
						Debug.Log("Reading save finished with status: " + readingReqStatus);
						
						if(readingReqStatus == SavedGameRequestStatus.Success)
						{
							saveGameSerializedByteArray =  loadedData;
							DeserializeGameObjectTreeFromByteArray(openedGame.TotalTimePlayed);
							
						}
						
					});
				}
			});
		}
	}
	
	
	/// <summary>
	/// "LastLieSaveGame" is used only when the remembered slot's Filename is empty.
	/// </summary>
	public void SaveGame (Action<bool> callback)
	{
		CommitSaveToCloud ("LastLieSaveGame", callback);
	}


	void CommitSaveToCloud(string fileName, Action<bool> callback)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;


		
		// With no slot, the picker opens with LoadGame as its callback and nothing is committed, so
		// callback reports a failed save.
		if (m_saveBundleMetadata == null) 
		{
			ShowSaveSystemComplete();
			if(callback != null)
			{
				callback(false);
			}
			return;
		}
		// Reopens the remembered slot from the network to get its current metadata before
		// committing. If the open fails, nothing further runs and callback is never invoked.
		savedGameClient.OpenWithAutomaticConflictResolution(m_saveBundleMetadata.Filename == string.Empty ? fileName : m_saveBundleMetadata.Filename, DataSource.ReadNetworkOnly, 
		                                                ConflictResolutionStrategy.UseLongestPlaytime, (reqStatus, openedGame) =>
		                                                {
			if (reqStatus == SavedGameRequestStatus.Success) 
			{
				m_saveBundleMetadata = openedGame;

				SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder ();
				// New played time is the reopened slot's TotalTimePlayed plus the seconds since
				// the last save. For example, 01:00:00 plus 120 seconds gives 01:02:00, which is
				// also written into both caches and the player through
				// GetSerializedGameDataForSaveToCloud.
				builder = builder.WithUpdatedPlayedTime(m_saveBundleMetadata.TotalTimePlayed.Add(new TimeSpan(0,0, saveGameController.GetPassedTimeSinceLastSave()))).WithUpdatedDescription ("Saved game at " + DateTime.Now);
				
				byte[] pngData = gameIcon.EncodeToPNG ();
				builder = builder.WithUpdatedPngCoverImage (pngData);
				
				SavedGameMetadataUpdate updatedMetadata = builder.Build ();



				// The metadata is replaced only on Success, and callback receives true only then.
				savedGameClient.CommitUpdate (m_saveBundleMetadata, updatedMetadata, GetSerializedGameDataForSaveToCloud(updatedMetadata.UpdatedPlayedTime.Value), (status, game) =>
				                              {

					if (status == SavedGameRequestStatus.Success) 
					{
						m_saveBundleMetadata = game;
					}
					
					
					if(callback != null)
					{
						callback(status == SavedGameRequestStatus.Success);
					}
				});

				// The local save is requested as soon as the commit is issued, independent of its
				// result.
				SyncLocalSaveGameToCLoud();
			}
		});
		
	}

	/// <summary>
	/// Snapshots the player-information tree into the byte buffer without sending it anywhere.
	/// </summary>
	public void SerializeGameObjectTreeToByteArray()
	{
		saveGameSerializedByteArray = LevelSerializer.SaveObjectTree(playerinformationGO);
	}


	/// <summary>
	/// Delegates to the splash variant, so both load paths share its empty check, message and time
	/// sync.
	/// </summary>
	public void DeserializeGameObjectTreeFromByteArray(TimeSpan _cloudTotalTimePlayed)
	{
		AutomaticLoadFromSplash_DeserializeGameObjectTreeFromByteArray(_cloudTotalTimePlayed);
	}

	/// <summary>
	/// With an empty buffer nothing happens: no message is shown and titleScreen is not told the
	/// cycle ended. Otherwise the tree is loaded and a completion message shown, then the slot's
	/// played time is applied through SyncLocalSaveAndTimeGameToCLoud, after the tree load.
	/// </summary>
	public void AutomaticLoadFromSplash_DeserializeGameObjectTreeFromByteArray(TimeSpan _cloudTotalTimePlayed)
	{
		if(saveGameSerializedByteArray.Length > 0)
		{
			LevelSerializer.LoadObjectTree(saveGameSerializedByteArray,null);

			MessageBoxManager.Show(cloudMessage_CloudLoadCompleted_Title, cloudMessage_CloudLoadCompleted_Body);
			
			SyncLocalSaveAndTimeGameToCLoud(_cloudTotalTimePlayed);
		}
	}
	

	
	/// <summary>
	/// Uses the Social API's local user state, not isGooglePlayServicesUserAuthenticated.
	/// </summary>
	public void LoadSavedGameFromCloud()
	{
		if (Social.localUser.authenticated)
		{
			LoadSavedGame (Social.localUser);
		}
		else 
		{
			MessageBoxManager.Show("NOT LOGGED IN", "Please log in to enable cloud saving");
		}
	}

	public void SaveActualGameToCloud()
	{

		// OnLevelSaved runs only if the slot reopen in CommitSaveToCloud succeeds, or at once with
		// false when no slot is remembered.
		SaveGame(OnLevelSaved);
	}
	
	/// <summary>
	/// Clears the saving flag whether the commit succeeded or not.
	/// </summary>
	void OnLevelSaved (bool _success)
	{

		saveGameController.SetSavingActionWorking(false);
	}

	/// <summary>
	/// The picker's callback is LoadGame, so picking a slot here loads it rather than saving to it.
	/// </summary>
	public void ShowSaveSystemComplete()
	{
		if (Social.localUser.authenticated) 
		{
			ShowSaveSystemUI(Social.localUser, LoadGame);
		} 
		else 
		{
			MessageBoxManager.Show("NOT LOGGED IN", "Please log in to enable cloud saving");
		}
	}

	public void ClearSerializedByteArray()
	{
		saveGameSerializedByteArray = new byte[]{};
	}

	public void CheckSerializedByteLenght()
	{
		if(saveGameSerializedByteArray.Length > 0)
		{
			MessageBoxManager.Show("OK", "SerializedByte is long " + saveGameSerializedByteArray.Length);
		}
		else
		{
			MessageBoxManager.Show("ERROR", "SerializedByte is <= 0");
		}
	}


#region play time

	/// <summary>
	/// Sets both caches and the player's played time to the cloud value. A later local-versus-cloud
	/// comparison therefore finds them equal and offers no load. The local save follows, and the
	/// login cycle is marked complete last.
	/// </summary>
	void SyncLocalSaveAndTimeGameToCLoud(TimeSpan _refreshedCloudTotalPlayTime)
	{

		SAVE_StoreLocalTotalPlayTime(_refreshedCloudTotalPlayTime);
		SAVE_StoreCloudTotalPlayTime(_refreshedCloudTotalPlayTime);
		playerInformation.totalTimePlayed = _refreshedCloudTotalPlayTime;
		saveGameController.LOCAL_SaveGameFromCloud();
		
		titleScreen.SetLoginCycleComplete(true);
	}

	void SyncLocalSaveGameToCLoud()
	{
		saveGameController.LOCAL_SaveGameFromCloud();	
	}


	/// <summary>
	/// The times are set before SaveObjectTree so the tree serialized next already carries the
	/// updated played time.
	/// </summary>
	byte[] GetSerializedGameDataForSaveToCloud(TimeSpan _refreshedCloudTotalPlayTime)
	{

		SAVE_StoreLocalTotalPlayTime(_refreshedCloudTotalPlayTime);
		SAVE_StoreCloudTotalPlayTime(_refreshedCloudTotalPlayTime);
		playerInformation.totalTimePlayed = _refreshedCloudTotalPlayTime;
		
		return LevelSerializer.SaveObjectTree(playerinformationGO);
		
	}

	/// <summary>
	/// Writes the given time into the player and then saves locally through saveGameController.
	/// </summary>
	public void SyncLocalTotalPlayTimeToCLoud(TimeSpan _refreshedCloudTotalPlayTime)
	{

		playerInformation.totalTimePlayed = _refreshedCloudTotalPlayTime;
		saveGameController.DeleteOldAndSaveGameNow();
		MessageBoxManager.Show("TOTAL PLAYED TIME IN Pinf->ttp", playerInformation.totalTimePlayed.TotalSeconds.ToString() + " SECONDS");
		Debug.Log("TOTAL PLAYED TIME " + _refreshedCloudTotalPlayTime.TotalMinutes.ToString() + " MINUTES");

	}

	/// <summary>
	/// Caches the cloud time before titleScreen compares it with the local one, so the comparison
	/// sees the new value.
	/// </summary>
	void CloudSaveGameIsLoaded(TimeSpan _cloudTotalTimePlayed)
	{
		StoreCloudTotalPlayTime(_cloudTotalTimePlayed);

		titleScreen.CompareLocalAndCloudTotalPlayTime();
	}

	public void TEST_SetLocalTotalPlayTimeToZero()
	{
		playerInformation.totalTimePlayed = TimeSpan.Zero;
		SAVE_StoreLocalTotalPlayTime(TimeSpan.Zero);
	}

	/// <summary>
	/// Resets only the cached local time. The player's totalTimePlayed is left unchanged.
	/// </summary>
	public void TEST_RESETLocalTotalPlayTime()
	{
		totalPlayTime_LocalSaved = TimeSpan.Zero;
	}
	
	public void SAVE_StoreLocalTotalPlayTime(TimeSpan _cloudTotalTimePlayed)
	{
		totalPlayTime_LocalSaved = _cloudTotalTimePlayed;
	}

	public void SAVE_StoreCloudTotalPlayTime(TimeSpan _cloudTotalTimePlayed)
	{
		totalPlayTime_CloudSaved = _cloudTotalTimePlayed;
	}

	/// <summary>
	/// Takes the cache value from the player's current totalTimePlayed, where the SAVE_ variant
	/// takes its argument.
	/// </summary>
	public void StoreLocalTotalPlayTime()
	{
		totalPlayTime_LocalSaved = playerInformation.totalTimePlayed;
	}
	
	/// <summary>
	/// Performs the same assignment as SAVE_StoreCloudTotalPlayTime.
	/// </summary>
	public void StoreCloudTotalPlayTime(TimeSpan _cloudTotalTimePlayed)
	{
		totalPlayTime_CloudSaved = _cloudTotalTimePlayed;
	}

	public TimeSpan GetStoredLocalTotalPlayTime()
	{
		return totalPlayTime_LocalSaved;
	}

	public TimeSpan GetStoredCloudTotalPlayTime()
	{
		return totalPlayTime_CloudSaved;
	}


#endregion



	/// <summary>
	/// Takes the slot the splash screen found. No slot, or a slot with no description, just
	/// completes the login cycle. A cloud time strictly greater than the cached local time prompts
	/// the user: 3600 s against 1800 s prompts, while equal times only show both timestamps and
	/// complete the cycle.
	/// </summary>
	public void RetrieveSplashScreenLoadedSavedGamesAndLoad()
	{
		m_saveBundleMetadata = cloudServicesStartFromSplashScreen.splashScreen_saveBundleMetadata;

		if(m_saveBundleMetadata != null)
		{
			if(m_saveBundleMetadata.Description == null || m_saveBundleMetadata.Description == string.Empty)
			{ //CREAZIONE ALLA PRIMA APERTURA
				titleScreen.SetLoginCycleComplete(true);
			}
			else if(m_saveBundleMetadata.TotalTimePlayed.TotalSeconds > GetStoredLocalTotalPlayTime().TotalSeconds)
			{

				// Yes starts the automatic load, and OnSaveGameSelected fires at once, before the
				// asynchronous open and read finish. No marks the user unauthenticated, so a later
				// CheckAndManageCloudSaveGame offers to log in again, then completes the cycle.
				MessageBoxManager.Show(cloudMessage_SaveGameFounded_Title, cloudMessage_SaveGameFounded_Body, MessageBoxTypes.Confirm, (MessageBoxResult _result) =>
				{

					if(_result == MessageBoxResult.Yes)
					{
						AutomaticLoadGameFromSplashScreen(m_saveBundleMetadata);

						if(OnSaveGameSelected != null && m_saveBundleMetadata != null)
						{
							OnSaveGameSelected();
						}
		}	
					else
					{
						
						MessageBoxManager.Show(cloudMessage_CloudSaveNotLoaded_Title, cloudMessage_CloudSaveNotLoaded_Body);
						isGooglePlayServicesUserAuthenticated = false;
						titleScreen.SetLoginCycleComplete(true);
		}
	});
			}
			else
			{

				MessageBoxManager.Show("SAVED GAMES FOUNDED", 
				                       "CLOUD TIME IS LOWER OR EQUAL TO LOCAL TIME \nLOCAL TIMESTAMP " + 
				                       GetStoredLocalTotalPlayTime() + 
				                       "\nFOUNDED CLOUD TIMESTAMP " + 
				                       m_saveBundleMetadata.TotalTimePlayed);
				titleScreen.SetLoginCycleComplete(true);
			}
		}
		else
		{
			titleScreen.SetLoginCycleComplete(true);
		}
	}

	/// <summary>
	/// Works like LoadGame's selected branch. It deserializes only a successful, non-empty read,
	/// and a failed or empty read still completes the login cycle, so the title screen is not left
	/// waiting.
	/// </summary>
	void AutomaticLoadGameFromSplashScreen (ISavedGameMetadata game)
	{
		OpenSavedGame (game, (openedGame) =>
		               {
			if(game.Description == null || game.Description == string.Empty)
			{ //CREAZIONE ALLA PRIMA APERTURA
				// A slot without a description is written first, then handed to LoadGame, which
				// reads it back.
				CreateNewSave(openedGame, (newlySavedGame) =>
				              {
					LoadGame(SelectUIStatus.SavedGameSelected, newlySavedGame);
				});
			}
			else
			{
				m_saveBundleMetadata = openedGame;
				
				ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
				
				savedGameClient.ReadBinaryData(openedGame,(readingReqStatus,loadedData) =>
				                               {
					
					if(readingReqStatus == SavedGameRequestStatus.Success && loadedData.Length > 0)
					{
						saveGameSerializedByteArray =  loadedData;
						AutomaticLoadFromSplash_DeserializeGameObjectTreeFromByteArray(openedGame.TotalTimePlayed);	
					}
					else
					{
						titleScreen.SetLoginCycleComplete(true);
					}
				});
			}
		});
	}


	/// <summary>
	/// Fetches every slot from the network and keeps the one with the longest played time. The test
	/// is strict, so ties keep the earliest slot; with 10, 50 and 50 minutes, index 1 wins, and if
	/// all are zero, index 0 is kept.
	/// </summary>
	public void RetrieveAllSavedGamesAndLoad()
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		
		if (savedGameClient != null) 
		{

			savedGameClient.FetchAllSavedGames (DataSource.ReadNetworkOnly,
			(reqStatus, retrievedSavedGamesList)=>
			{
				if (reqStatus == SavedGameRequestStatus.Success) 
				{
					if(retrievedSavedGamesList.Count > 0)
					{
						int index = 0;


						TimeSpan _playingTime = TimeSpan.Zero;

						for(int i = 0; i < retrievedSavedGamesList.Count; i++)
						{
							if(retrievedSavedGamesList[i].TotalTimePlayed > _playingTime )
							{
								_playingTime = retrievedSavedGamesList[i].TotalTimePlayed;
								index = i;
							}
						}

						m_saveBundleMetadata = retrievedSavedGamesList[index];
						// The same strict comparison as the splash path decides whether to offer
						// the cloud load. Yes fires OnSaveGameSelected before the load completes.
						if(m_saveBundleMetadata.TotalTimePlayed.TotalSeconds > GetStoredLocalTotalPlayTime().TotalSeconds)
						{
							MessageBoxManager.Show("SAVED GAMES FOUNDED", 
							                       "CLOUD TIME IS GREATER TO LOCAL TIME\nLOCAL TIMESTAMP " + 
							                       GetStoredLocalTotalPlayTime() + 
							                       "\nFOUNDED CLOUD TIMESTAMP " + 
							                       m_saveBundleMetadata.TotalTimePlayed, 
							                       MessageBoxTypes.Confirm, (MessageBoxResult _result) =>
							                       {							
								if(_result == MessageBoxResult.Yes)
								{
									AutomaticLoadGame(m_saveBundleMetadata);
									
									if(OnSaveGameSelected != null && m_saveBundleMetadata != null)
									{
										OnSaveGameSelected();
									}
								}
								else
				{
									MessageBoxManager.Show("LOCAL SAVE USED", "Cloud save not selected, if you continue it will be replaced.");
									titleScreen.SetLoginCycleComplete(true);
					}
							});
						}
						else
						{
							MessageBoxManager.Show("SAVED GAMES FOUNDED", 
							                       "CLOUD TIME IS LOWER OR EQUAL TO LOCAL TIME \nLOCAL TIMESTAMP " + 
							                       GetStoredLocalTotalPlayTime() + 
							                       "\nFOUNDED CLOUD TIMESTAMP " + 
							                       m_saveBundleMetadata.TotalTimePlayed);
							titleScreen.SetLoginCycleComplete(true);
						}
					}
					else
					{
						// With no slots in the cloud, the current game is saved instead. If no
						// slot is remembered at that point, CommitSaveToCloud opens the picker and
						// reports a failed save.
						SaveActualGameToCloud();
					}
				}
				else
				{
					// A failed fetch is handled the same way as an empty list.
					SaveActualGameToCloud();
				}
				
			});

		}
		else 
		{
			// With no saved-game client, only an error is logged and titleScreen is not notified.
			Debug.LogError("Save Game client is null...");
		}
	}
	

	/// <summary>
	/// Same load steps as LoadGame for a selected slot. Here an empty or failed read leaves the
	/// login cycle unfinished, unlike the splash variant.
	/// </summary>
	void AutomaticLoadGame (ISavedGameMetadata game)
	{
		OpenSavedGame (game, (openedGame) =>
		               {
			if(game.Description == null || game.Description == string.Empty)
			{ //CREAZIONE ALLA PRIMA APERTURA
				CreateNewSave(openedGame, (newlySavedGame) =>
				              {
					LoadGame(SelectUIStatus.SavedGameSelected, newlySavedGame);
				});
			}
			else
			{

				Debug.Log("Loading save from: " + openedGame.Filename + "\n" + 
				          openedGame.Description + "\nOpened = " + openedGame.IsOpen);


				m_saveBundleMetadata = openedGame;
				
				ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
				
				savedGameClient.ReadBinaryData(openedGame,(readingReqStatus,loadedData) =>
				                               {
					Debug.Log("Reading save finished with status: " + readingReqStatus);
					
					if(readingReqStatus == SavedGameRequestStatus.Success)
					{
						saveGameSerializedByteArray =  loadedData;
						DeserializeGameObjectTreeFromByteArray(openedGame.TotalTimePlayed);
						
					}
					
				});
				
			}
		});
	}

	/// <summary>
	/// Authenticates through the Social API. Both outcomes set the flag and pass it to titleScreen,
	/// which continues the saved-game check.
	/// </summary>
	public void LogInToGoogleCloudServicesAndSetAuthentication()
	{
		Social.localUser.Authenticate((bool success) => 
		                              {
			if(success)
			{
				MessageBoxManager.Show("FIRST\nLOG IN AND SET AUTHENTICATED", "SUCCESSFULLY LOGGED IN: \n" + Social.localUser.userName);

				isGooglePlayServicesUserAuthenticated = true;
				
				titleScreen.LogInCompleteCheckForSavedGames(isGooglePlayServicesUserAuthenticated);

			}
			else
			{
				MessageBoxManager.Show("FIRST\nLOG IN FAILED", "No internet conection or cloud services error");
				
				isGooglePlayServicesUserAuthenticated = false;
				
				titleScreen.LogInCompleteCheckForSavedGames(isGooglePlayServicesUserAuthenticated);
			}
		});
	}

	/// <summary>
	/// Waits 2 seconds before authenticating again, with the same reporting as the first login. As
	/// an iterator it runs only when started with StartCoroutine.
	/// </summary>
	IEnumerator WaitForCloudAuthenticationFinishAndLoad()
	{
		yield return new WaitForSeconds(2.0f);

		Social.localUser.Authenticate((bool success) => 
		                              {
			if(success)
			{
				MessageBoxManager.Show("SECOND\nLOG IN AND SET AUTHENTICATED", "SUCCESSFULLY LOGGED IN: \n" + Social.localUser.userName);
				
				isGooglePlayServicesUserAuthenticated = true;
				
				titleScreen.LogInCompleteCheckForSavedGames(isGooglePlayServicesUserAuthenticated);
				
			}
			else
			{
				MessageBoxManager.Show("SECOND\nLOG IN FAILED", "No internet conection or cloud services error");
				
				isGooglePlayServicesUserAuthenticated = false;
				
				titleScreen.LogInCompleteCheckForSavedGames(isGooglePlayServicesUserAuthenticated);
			}
		});
		

		
	}

	/// <summary>
	/// Only updates the flag; titleScreen is not told about the result.
	/// </summary>
	public void IsUserAuthenticated()
	{

		Social.localUser.Authenticate((bool success) => 
		                              {
			if(success)
			{
				MessageBoxManager.Show("LOG IN AND SET AUTHENTICATED", "SUCCESSFULLY LOGGED IN: \n" + Social.localUser.userName);
				
				isGooglePlayServicesUserAuthenticated = true;
			}
			else
			{
				isGooglePlayServicesUserAuthenticated = false;
			}
		});
	}

	/// <summary>
	/// Shows the stored flag without authenticating again.
	/// </summary>
	public void IsUserAuthenticated2()
	{
		if(isGooglePlayServicesUserAuthenticated)
		{
			MessageBoxManager.Show("CHECK IF AUTHENTICATED", isGooglePlayServicesUserAuthenticated + "\nSUCCESSFULLY LOGGED IN: \n" + Social.localUser.userName);
		}
		else
		{
			MessageBoxManager.Show("CHECK IF AUTHENTICATED", isGooglePlayServicesUserAuthenticated + "\nNOT LOGGED IN: \n" + Social.localUser.userName);
		}
	}

	/// <summary>
	/// A logged-in user goes straight to the splash-screen slot check. Otherwise the user is
	/// offered a login: Yes authenticates and lets titleScreen continue, and No completes the login
	/// cycle with cloud saving left off.
	/// </summary>
	public void CheckAndManageCloudSaveGame()
	{
		if(isGooglePlayServicesUserAuthenticated)
		{
			RetrieveSplashScreenLoadedSavedGamesAndLoad();
		}
		else
		{
			MessageBoxManager.Show("LOG IN", "Please log in to enable cloud saving.\nDo you want to log in?", MessageBoxTypes.Confirm, (MessageBoxResult _result) =>
			                       {					
				if(_result == MessageBoxResult.Yes)
				{
					LogInToGoogleCloudServicesAndSetAuthentication();
				}
				else
				{
					MessageBoxManager.Show("CLOUD SAVE DISABLED", "Cloud saving is disabled.\nYou can access next time.");
					titleScreen.SetLoginCycleComplete(true);
				}
			});
		}
	}

	#region test
	/// <summary>
	/// Test helpers that call saveGameController directly, bypassing the cloud flows above.
	/// </summary>
	public void TEST_LocalSave()
	{
		saveGameController.DeleteOldAndSaveGameNow();
	}

	public void TEST_SaveActualGameToCloudAndLocal()
	{
		saveGameController.SaveGameNowLocalAndCloud();
	}

	public void TEST_DeleteSavedOnLocal()
	{
		saveGameController.LOCAL_DeleteAllLocalSavedGames();
	}

	#endregion
}
