// Stand-in for Unity's Social (UnityEngine): a sign-in stand-in whose local user is signed out unless a test signs it in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static StandInLocalUser user = new StandInLocalUser();

        public static ILocalUser localUser => user;

        internal static void ResetState() => user = new StandInLocalUser();
    }

    // The local user behind Social.localUser. Tests sign in by setting authenticated (and userName/id).
    public sealed class StandInLocalUser : ILocalUser
    {
        public bool authenticated { get; set; }
        public string userName { get; set; } = string.Empty;

        // When set, a sign-in waits (as the account chooser does) until the test calls CompleteSignIn.
        public bool signInWaits { get; set; }

        Action<bool> waitingSignIn;

        // No sign-in service exists: the callback gets the current state straight away, unless signInWaits.
        public void Authenticate(Action<bool> callback)
        {
            if (signInWaits) { waitingSignIn = callback; return; }
            callback?.Invoke(authenticated);
        }

        // Ends the waiting sign-in with the test's answer.
        public void CompleteSignIn(bool success)
        {
            authenticated = success;
            Action<bool> callback = waitingSignIn;
            waitingSignIn = null;
            callback?.Invoke(success);
        }
    }
}
