// Stand-in for Unity's UnityEngine.SocialPlatforms.Local, the default platform: there is no
// service, so its user (the platform itself here) never signs in and scores are not reported.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;
        public string userName => "";
        public bool authenticated => false;

        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
    }
}
