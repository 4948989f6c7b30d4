// Stand-in for Unity's UnityEngine.Social: forwards to Social.Active, by default a local platform
// whose user is not signed in (Authenticate answers false at once).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform _Active;

        public static ISocialPlatform Active
        {
            get { return _Active ?? (_Active = new Local()); }
            set { _Active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
