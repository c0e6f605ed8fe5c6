// Stand-in for Unity's ILocalUser (UnityEngine.SocialPlatforms): the signed-in player of a social platform.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }
}
