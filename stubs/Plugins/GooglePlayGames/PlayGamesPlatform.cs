// Stand-in for Google Play Games' PlayGamesPlatform (GooglePlayGames): sign-in goes through Social.localUser (signed out unless a test signs in), saved games are kept in memory.
using System;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        readonly MemorySavedGameClient savedGameClient = new MemorySavedGameClient();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform();
                return instance;
            }
        }

        // Drops the saved slots (between tests).
        public static void Reset()
        {
            instance = null;
        }

        public ISavedGameClient SavedGame { get { return savedGameClient; } }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            Social.localUser.Authenticate(success =>
            {
                Debug.Log("Google Play Games sign-in " + (success ? "succeeded" : "failed: not signed in"));
                if (callback != null) callback(success);
            });
        }
    }
}
