// Stand-in for Google Play Games' GooglePlayGames.PlayGamesPlatform: the social platform that Activate
// makes Social.Active. Callbacks come a frame later, as the SDK's do. Sign-in answers "not signed in"
// unless the start setting GAME_LOCAL_PLAYER (an environment variable) names a local player; then saved
// games and reported scores are kept in the service's folder on this machine (GAME_CLOUD_DIR), which
// every save folder shares. The leaderboard UI is the service's own screen over the game, listing the
// scores reported to its board, until the device's back key; the achievements UI opens nothing. No
// network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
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

        readonly PlayGamesLocalUser _LocalUser;
        readonly SavedGameClient _SavedGame;
        HelperObject _Helper;
        string _DefaultBoard, _ReportedBoard;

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

        // The leaderboard screen while it is open over the game, else null.
        public GameObject LeaderboardScreen { get; private set; }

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
            _DefaultBoard = leaderboardId;
        }

        // Each player's best score on the board, kept in <cloud>/Leaderboards/<board>.txt as "player|score" lines.
        static string BoardFile(string board)
        {
            return Path.Combine(CloudFolder, "Leaderboards", board + ".txt");
        }

        static Dictionary<string, long> Board(string board)
        {
            var path = BoardFile(board);
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('|')).ToDictionary(f => f[0], f => long.Parse(f[1]))
                : new Dictionary<string, long>();
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool reported = _LocalUser.authenticated;
            var scores = Board(board);
            _ReportedBoard = board;
            long best;
            if (reported && (!scores.TryGetValue(_LocalUser.userName, out best) || score > best))
            {
                scores[_LocalUser.userName] = score;
                Directory.CreateDirectory(Path.GetDirectoryName(BoardFile(board)));
                File.WriteAllLines(BoardFile(board), scores.Select(e => e.Key + "|" + e.Value));
            }
            Later(() => callback?.Invoke(reported));
        }

        // Without a default board the service lists the game's boards: the one it reports to.
        public void ShowLeaderboardUI()
        {
            ShowLeaderboardUI(_DefaultBoard ?? _ReportedBoard);
        }

        // The board's rows, best first: rank, player and score.
        public void ShowLeaderboardUI(string leaderboardId)
        {
            LeaderboardScreen = new GameObject("Leaderboard");
            LeaderboardScreen.transform.SetParent(Helper.transform);
            int rank = 0;
            foreach (var row in Board(leaderboardId ?? string.Empty).OrderByDescending(e => e.Value))
            {
                rank++;
                foreach (var text in new[] { rank.ToString(), row.Key, row.Value.ToString() })
                {
                    var cell = new GameObject("Row" + rank);
                    cell.transform.SetParent(LeaderboardScreen.transform);
                    cell.AddComponent<Text>().text = text;
                }
            }
        }

        // The device's back key, while the leaderboard screen is open.
        public void CloseLeaderboardUI()
        {
            UnityEngine.Object.Destroy(LeaderboardScreen);
            LeaderboardScreen = null;
        }

        public void ShowAchievementsUI()
        {
        }

        internal void Later(Action action)
        {
            Helper.Queue.Add(action);
        }

        HelperObject Helper
        {
            get
            {
                if (_Helper == null)
                {
                    var go = new GameObject("PlayGamesHelperObject");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    _Helper = go.AddComponent<HelperObject>();
                    _Helper.Platform = this;
                }
                return _Helper;
            }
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
