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
        public string id { get; set; } = string.Empty;

        // No sign-in service exists: the callback gets the current state straight away.
        public void Authenticate(Action<bool> callback) => callback?.Invoke(authenticated);
    }
}
