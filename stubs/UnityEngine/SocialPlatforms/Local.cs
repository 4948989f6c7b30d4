// Stand-in for Unity's UnityEngine.SocialPlatforms.Local, the default platform: there is no
// service, so its user never signs in and scores are not reported.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        readonly LocalUser _User = new LocalUser();

        public ILocalUser localUser { get { return _User; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }

        public class LocalUser : ILocalUser
        {
            public string userName { get { return ""; } }
            public string id { get { return "0"; } }
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                if (callback != null) callback(false);
            }
        }
    }
}
