// Stand-in for Google Play Games' GooglePlayGames.PlayGamesPlatform: the social platform that Activate
// makes Social.Active. Callbacks come a frame later, as the SDK's do. Sign-in answers "not signed in"
// unless the start setting GAME_LOCAL_PLAYER (an environment variable) names a local player; then saved
// games are kept in the service's folder on this machine (GAME_CLOUD_DIR), which every save folder
// shares, and reported scores are kept. The leaderboard and achievements UI open nothing. No network.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public const string LocalPlayerSetting = "GAME_LOCAL_PLAYER";
        public const string CloudFolderSetting = "GAME_CLOUD_DIR";

        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        // The best score reported to each leaderboard while signed in.
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        readonly PlayGamesLocalUser _LocalUser;
        readonly SavedGameClient _SavedGame;
        HelperObject _Helper;

        PlayGamesPlatform()
        {
            _LocalUser = new PlayGamesLocalUser(this);
            _SavedGame = new SavedGameClient(this);
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (Instance == null)
                Instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            InitializeInstance(null);
            Social.Active = Instance;
            return Instance;
        }

        // The service's side on this machine: the folder GAME_CLOUD_DIR names, by default one beside
        // (not inside) the default save folder.
        internal static string CloudFolder
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable(CloudFolderSetting);
                return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-cloud") : dir;
            }
        }

        public ILocalUser localUser
        {
            get { return _LocalUser; }
        }

        public SavedGameClient SavedGame
        {
            get { return _SavedGame; }
        }

        public string GetUserId()
        {
            return _LocalUser.id;
        }

        public void SignOut()
        {
            _LocalUser.SignOut();
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool reported = _LocalUser.authenticated;
            long best;
            if (reported && (!Scores.TryGetValue(board, out best) || score > best))
                Scores[board] = score;
            Later(() => callback?.Invoke(reported));
        }

        public void ShowLeaderboardUI()
        {
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
        }

        public void ShowAchievementsUI()
        {
        }

        internal void Later(Action action)
        {
            if (_Helper == null)
            {
                var go = new GameObject("PlayGamesHelperObject");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _Helper = go.AddComponent<HelperObject>();
                _Helper.Platform = this;
            }
            _Helper.Queue.Add(action);
        }

        // The SDK's object that runs callbacks on the game's thread. A fresh start of the game destroys
        // it, and that ends this platform: the user is signed out and Activate makes a new one.
        public class HelperObject : MonoBehaviour
        {
            internal PlayGamesPlatform Platform;
            internal readonly List<Action> Queue = new List<Action>();

            void Update()
            {
                var actions = Queue.ToArray();
                Queue.Clear();
                foreach (var action in actions)
                    action();
            }

            void OnDestroy()
            {
                Queue.Clear();
                Platform._LocalUser.SignOut();
                if (Instance == Platform)
                    Instance = null;
            }
        }
    }
}
