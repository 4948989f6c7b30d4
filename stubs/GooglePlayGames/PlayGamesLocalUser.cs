// Stand-in for Google Play Games' GooglePlayGames.PlayGamesLocalUser: the local user of the platform.
// Authenticate signs in the player named by GAME_LOCAL_PLAYER, else answers "not signed in"; either
// answer comes through the callback a frame later, never left pending.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        readonly PlayGamesPlatform _Platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            _Platform = platform;
        }

        public bool authenticated { get; private set; }
        public string userName { get; private set; }

        public string id
        {
            get { return userName; }
        }

        public void Authenticate(Action<bool> callback)
        {
            string name = Environment.GetEnvironmentVariable(PlayGamesPlatform.LocalPlayerSetting);
            _Platform.Later(() =>
            {
                authenticated = !string.IsNullOrEmpty(name);
                userName = authenticated ? name : null;
                callback?.Invoke(authenticated);
            });
        }

        internal void SignOut()
        {
            authenticated = false;
            userName = null;
        }
    }
}
