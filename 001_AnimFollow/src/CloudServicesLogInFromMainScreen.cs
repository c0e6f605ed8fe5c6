/*
 * Signs the player in to Google Play Games from the splash screen, picks a cloud save, then tells
 * the splash loader it may continue. After sign-in succeeds, every saved game is fetched from the
 * network and the one with the longest played time becomes current; if there are none, or the
 * fetch fails, the save picker is shown. Failed sign-in is retried after a three-second wait, and
 * a 20-second coroutine releases the loader if no callback has arrived. Selecting a save opens it,
 * gives it fresh metadata if it has no description, and reads its bytes into
 * splashScreen_saveGameSerializedByteArray.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Reign;

public class CloudServicesLogInFromMainScreen : MonoBehaviour {
    /// <summary>
    /// Holds the bytes LoadGame reads from the opened cloud save; it starts empty and changes only
    /// when a read succeeds.
    /// </summary>
    byte[] splashScreen_saveGameSerializedByteArray = new byte[] { };
    TimeSpan totalPlayTime_LocalSaved = TimeSpan.Zero;
    TimeSpan totalPlayTime_CloudSaved = TimeSpan.Zero;

    public Action OnSaveGameSelected;

    public SplashScreenLoading splashScreenLoading;
    public Texture2D gameIcon;

    /// <summary>
    /// Set true by a successful sign-in callback, and false once retries run out or the Social
    /// sign-in fails.
    /// </summary>
    public bool splashScreen_isGooglePlayServicesUserAuthenticated = false;

    /// <summary>
    /// Represents the currently opened saved game
    /// </summary>
    private ISavedGameMetadata m_saveBundleMetadata;
    /// <summary>
    /// Copy of the chosen save for the splash screen; only RetrieveAllSavedGamesOrCreateNewOne sets
    /// it, while m_saveBundleMetadata is also updated by open and create.
    /// </summary>
    public ISavedGameMetadata splashScreen_saveBundleMetadata;
    /// <summary>
    /// Whole seconds of Time.realtimeSinceStartup at the previous GetPassedTimeSinceLastSave call;
    /// starting at 0 makes the first call return the full time since startup.
    /// </summary>
    private int usedTimeSinceStartup = 0;
    private int timeToAddAtPlayTime = 0;

    private string noCloudSlot_Title;
    private string noCloudSlot_Body;
    private string noCloudSlot_Title_ITA = "SALVATAGGIO CLOUD";
    private string noCloudSlot_Title_ENG = "CLOUD SAVE";
    private string noCloudSlot_Body_ITA = "Non sono slezionati slot per il salvataggio su cloud. \nVuoi selezionare uno slot sul cloud adesso?";
    private string noCloudSlot_Body_ENG = "No cloud save slot selected. \nDo you want to select a cloud save now?";

    /// <summary>
    /// Set by the first sign-in callback, whatever its outcome; the 20-second timeout checks it.
    /// </summary>
    private bool enteredInAuthentication = false;
    private int authenticationTries = 0;
    /// <summary>
    /// The counter starts at 0, so up to five retries follow the first attempt: at most six
    /// Authenticate calls before giving up.
    /// </summary>
    private int authenticationTriesLimit = 5;

    void Awake() {
        // Italian dialog text is used when the system language is Italian, and English for every
        // other language.
        if (Application.systemLanguage.ToString() == ("Italian")) {
            noCloudSlot_Title = noCloudSlot_Title_ITA;
            noCloudSlot_Body = noCloudSlot_Body_ITA;
        } else {
            noCloudSlot_Title = noCloudSlot_Title_ENG;
            noCloudSlot_Body = noCloudSlot_Body_ENG;
        }
    }

    /// <summary>
    /// The timeout coroutine starts before Authenticate, so it still runs if the callback never
    /// comes.
    /// </summary>
    public void LogInForCloudAuthentication() {
        StartCoroutine(ForceNotAutenticatedAfterTooLongWaiting());
        PlayGamesPlatform.Instance.Authenticate(OnAuthenticationCallback, false);
    }

    /// <summary>
    /// Handles the outcome of every sign-in attempt, the first one and all retries.
    /// </summary>
    void OnAuthenticationCallback(bool success) {
        if (success) {
            splashScreen_isGooglePlayServicesUserAuthenticated = true;
            RetrieveAllSavedGamesOrCreateNewOne();
        } else {
            // Example: after the fifth failure authenticationTries reaches 5, so the sixth failure
            // takes the else branch and releases the loader as unauthenticated.
            if (authenticationTries < authenticationTriesLimit) {
                authenticationTries++;
                StartCoroutine(SecondChanceToSignIn());
            } else {
                splashScreen_isGooglePlayServicesUserAuthenticated = false;
                splashScreenLoading.NowCanLoadGame();
            }
        }
        // Set after either branch, so once any callback arrives the timeout no longer releases the
        // loader, even while retries are still pending.
        enteredInAuthentication = true;
    }

    /// <summary>
    /// Waits three seconds before the next attempt, so retries do not call Authenticate back to
    /// back.
    /// </summary>
    IEnumerator SecondChanceToSignIn() {
        yield return new WaitForSeconds(3f);
        TryThisToFixForAuthentication();
    }

    void TryThisToFixForAuthentication() {
        PlayGamesPlatform.Instance.Authenticate(OnAuthenticationCallback, false);
    }

    /// <summary>
    /// If no sign-in callback has arrived within 20 seconds, the loader is released so the splash
    /// screen does not wait forever; the check on splashScreenLoading skips a missing reference.
    /// </summary>
    IEnumerator ForceNotAutenticatedAfterTooLongWaiting() {
        yield return new WaitForSeconds(20f);
        if (!enteredInAuthentication) {
            if (splashScreenLoading) {
                splashScreenLoading.NowCanLoadGame();
            }
        }
    }

    /// <summary>
    /// Returns the whole seconds since the previous call (or since startup on the first call) and
    /// moves the mark forward. Example: mark 120 and realtimeSinceStartup 185.7 truncate to 185, so
    /// it returns 65 and the mark becomes 185. Because the absolute time is truncated, fractions do
    /// not pile up as lost time.
    /// </summary>
    public int GetPassedTimeSinceLastSave() {
        int newTimeSinceStartup = (int)Time.realtimeSinceStartup;
        timeToAddAtPlayTime = newTimeSinceStartup - usedTimeSinceStartup;
        usedTimeSinceStartup = newTimeSinceStartup;
        return timeToAddAtPlayTime;
    }

    /// <summary>
    /// Opens the Play Games save picker with one slot, where create and delete are allowed. Any
    /// result other than a selection brings up a message box: OK reopens this picker recursively,
    /// and Cancel releases the loader.
    /// </summary>
    public void ShowSaveSystemUI(ILocalUser user, Action<SelectUIStatus, ISavedGameMetadata> callback) {
        uint maxNumToDisplay = 1;
        bool showCreateSaveUI = true;
        bool showDeleteSaveUI = true;

        var savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        if (savedGameClient != null) {
            // The title is built from user.userName, so user must not be null.
            savedGameClient.ShowSelectSavedGameUI(user.userName + "'s saves",
                                                 maxNumToDisplay,
                                                 showCreateSaveUI,
                                                 showDeleteSaveUI,
                                                 (SelectUIStatus status, ISavedGameMetadata saveGame) => {
                                                     if (status != SelectUIStatus.SavedGameSelected) {
                                                         MessageBoxManager.Show(noCloudSlot_Title,
                                                             noCloudSlot_Body,
                                                             MessageBoxTypes.OkCancel,
                                                             (MessageBoxResult _result) => {
                                                                 if (_result == MessageBoxResult.Ok) {
                                                                     ShowSaveSystemUI(user, callback);
                                                                 } else {
                                                                     splashScreenLoading.NowCanLoadGame();
                                                                 }
                                                             }
                                                             );
                                                     }
                                                     // Runs for every result, cancel or error included,
                                                     // with whatever saveGame the picker returned;
                                                     // LoadGame ignores anything but a selection.
                                                     if (callback != null) {
                                                         callback(status, saveGame);
                                                     }

                                                     // After a selection the splash loader is told
                                                     // (OnSaveGameSelected) and the game loads.
                                                     if (OnSaveGameSelected != null && status == SelectUIStatus.SavedGameSelected) {
                                                         // Both calls need a handler to be attached: if
                                                         // OnSaveGameSelected is null, a selection releases
                                                         // the loader nowhere in this method.
                                                         OnSaveGameSelected();
                                                         splashScreenLoading.NowCanLoadGame();
                                                     }
                                                 });
        }
    }

    /// <summary>
    /// Commits fresh metadata to an opened save: its played time, a local timestamp as the
    /// description, and gameIcon as a PNG cover. On success the committed metadata becomes the
    /// current save and the callback gets it; on failure nothing is called.
    /// </summary>
    private void CreateNewSave(ISavedGameMetadata save, Action<ISavedGameMetadata> saveCreatedCallback) {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

        // Example: a stored total of 00:10:00 plus 42 seconds since the last mark gives 00:10:42.
        // LoadGame later checks the description set here to tell a created save from a blank one.
        builder = builder.WithUpdatedPlayedTime(save.TotalTimePlayed.Add(new System.TimeSpan(0, 0, GetPassedTimeSinceLastSave())))
                                                .WithUpdatedDescription("Saved at " + System.DateTime.Now);

        // EncodeToPNG needs gameIcon to be a readable texture.
        byte[] pngData = gameIcon.EncodeToPNG();
        builder = builder.WithUpdatedPngCoverImage(pngData);

        SavedGameMetadataUpdate updatedMetadata = builder.Build();
        // The data payload comes from GetNewNullSerializedGameDataForSaveToCloud, which returns
        // zero bytes.
        savedGameClient.CommitUpdate(save, updatedMetadata, GetNewNullSerializedGameDataForSaveToCloud(updatedMetadata.UpdatedPlayedTime.Value), (SavedGameRequestStatus status, ISavedGameMetadata game) => {
            if (status == SavedGameRequestStatus.Success) {
                m_saveBundleMetadata = game;
                if (saveCreatedCallback != null) {
                    saveCreatedCallback(game);
                }
            }
        });
    }

    byte[] GetNewNullSerializedGameDataForSaveToCloud(TimeSpan _refreshedCloudTotalPlayTime) {
        return new byte[0];
    }

    /// <summary>
    /// A null save is ignored with no callback, and an already open save is passed straight back. A
    /// closed save is opened from the network, keeping the copy with the longest playtime on
    /// conflict; only a successful open updates m_saveBundleMetadata and calls back.
    /// </summary>
    private void OpenSavedGame(ISavedGameMetadata savedGame, Action<ISavedGameMetadata> callback) {
        if (savedGame == null) {
            return;
        }

        if (savedGame.IsOpen == false) {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            // A save with an empty filename is opened under a new random name: Save followed by
            // seven digits, e.g. Save4821930.
            savedGameClient.OpenWithAutomaticConflictResolution((savedGame.Filename == string.Empty) ?
                                                                 "Save" + UnityEngine.Random.Range(1000000, 9999999).ToString() :
                                                                 savedGame.Filename,
                                                                 DataSource.ReadNetworkOnly,
                                                                 ConflictResolutionStrategy.UseLongestPlaytime,
                                                                 (SavedGameRequestStatus reqStatus, ISavedGameMetadata openedGame) => {
                                                                     if (reqStatus == SavedGameRequestStatus.Success) {
                                                                         m_saveBundleMetadata = openedGame;

                                                                         if (callback != null) {
                                                                             callback(m_saveBundleMetadata);
                                                                         }
                                                                     }
                                                                 });
        } else {
            if (callback != null) {
                callback(savedGame);
            }
        }
    }

    /// <summary>
    /// Reuses the current save when one is known (set by fetch, open or create); otherwise the
    /// picker is shown.
    /// </summary>
    public void LoadSavedGame(ILocalUser user) {
        // Check if not a new save
        if (m_saveBundleMetadata == null) {
            ShowSaveSystemUI(user, LoadGame);
        } else {
            LoadGame(SelectUIStatus.SavedGameSelected, m_saveBundleMetadata);
        }
    }

    /// <summary>
    /// Acts only on a selection and opens the save first. A save with no description is treated as
    /// new: CreateNewSave gives it metadata, then LoadGame runs again with the committed save. A
    /// save that has a description is read, and on success its bytes are kept.
    /// </summary>
    private void LoadGame(SelectUIStatus status, ISavedGameMetadata game) {
        if (status == SelectUIStatus.SavedGameSelected) {
            OpenSavedGame(game, (ISavedGameMetadata openedGame) => {
                // Checks the description of the save passed in, not of openedGame.
                if (game.Description == null || game.Description == string.Empty) {
                    CreateNewSave(openedGame, (ISavedGameMetadata newlySavedGame) => {
                        // The recursion ends because CreateNewSave always sets a description; if
                        // the commit fails, its callback never fires and loading stops here.
                        LoadGame(SelectUIStatus.SavedGameSelected, newlySavedGame);
                    }
                    );
                } else {
                    Debug.Log("Loading save from: " + openedGame.Filename + "\n" + openedGame.Description + "\nOpened = " + openedGame.IsOpen);
                    m_saveBundleMetadata = openedGame;
                    ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                    savedGameClient.ReadBinaryData(openedGame, (SavedGameRequestStatus reqStatus, byte[] data) => {
                        Debug.Log("Reading save finished with status: " + reqStatus);
                        if (reqStatus == SavedGameRequestStatus.Success) {
                            splashScreen_saveGameSerializedByteArray = data;
                        }
                    });
                }
            });
            return;
        }
    }

    /// <summary>
    /// Shows the picker for Social.localUser, with LoadGame handling the result.
    /// </summary>
    public void ShowSaveSystemComplete() {
        ShowSaveSystemUI(Social.localUser, LoadGame);
    }

    /// <summary>
    /// Called after sign-in succeeds and reads network data only. With at least one cloud save, the
    /// one with the largest TotalTimePlayed becomes current and the loader is released. With none,
    /// or when the fetch fails, the picker is shown.
    /// </summary>
    public void RetrieveAllSavedGamesOrCreateNewOne() {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        if (savedGameClient != null) {
            savedGameClient.FetchAllSavedGames(DataSource.ReadNetworkOnly, (SavedGameRequestStatus reqStatus, List<ISavedGameMetadata> retrievedSavedGamesList) => {
                if (reqStatus == SavedGameRequestStatus.Success) {
                    if (retrievedSavedGamesList.Count > 0) {
                        // The comparison is strict, so ties keep the earlier index, and index 0
                        // wins if every save has zero played time. Example: times of 5m, 12m and
                        // 12m pick index 1.
                        int maxPlayedTimeAtPos = 0;
                        TimeSpan maxPlayedTime = TimeSpan.Zero;
                        for (int i = 0; i < retrievedSavedGamesList.Count; i++) {
                            if (retrievedSavedGamesList[i].TotalTimePlayed > maxPlayedTime) {
                                maxPlayedTime = retrievedSavedGamesList[i].TotalTimePlayed;
                                maxPlayedTimeAtPos = i;
                            }
                        }
                        m_saveBundleMetadata = retrievedSavedGamesList[maxPlayedTimeAtPos];
                        splashScreen_saveBundleMetadata = retrievedSavedGamesList[maxPlayedTimeAtPos];
                        splashScreenLoading.NowCanLoadGame();
                    } else {
                        ShowSaveSystemComplete();
                    }
                } else {
                    ShowSaveSystemComplete();
                }
            });
        }
    }

    /// <summary>
    /// Another way to sign in, through Social.localUser, that only records the outcome: it does not
    /// retry, time out, fetch saves or release the loader.
    /// </summary>
    public void LogInToGoogleCloudServicesAndSetAuthentication() {
        Social.localUser.Authenticate((bool success) => {
            if (success) {
                splashScreen_isGooglePlayServicesUserAuthenticated = true;
            } else {
                splashScreen_isGooglePlayServicesUserAuthenticated = false;
            }
        });
    }

}
