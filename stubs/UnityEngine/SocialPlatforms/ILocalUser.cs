// Stand-in for Unity's UnityEngine.SocialPlatforms.ILocalUser.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's version also has friends, underage, LoadFriends and Authenticate(Action&lt;bool,
    /// string&gt;).
    /// </summary>
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}
