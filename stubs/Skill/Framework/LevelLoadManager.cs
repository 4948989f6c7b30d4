// Replacement of the Skill framework's LevelLoadManager: loads a scene directly or through the
// loading scene "Loading", which reads NextLevel.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Skill.Framework
{
    public class LevelLoadManager : MonoBehaviour
    {
        public const string LoadingScene = "Loading";

        private static LevelLoadManager _Instance;

        /// <summary> The scene the loading scene loads. </summary>
        public static string NextLevel { get; private set; }

        /// <summary> The one in the scene, or one made on first use. </summary>
        public static LevelLoadManager Instance
        {
            get
            {
                if (_Instance == null) _Instance = new GameObject("LevelLoadManager").AddComponent<LevelLoadManager>();
                return _Instance;
            }
        }

        public void LoadLevel(string sceneName, bool showLoading)
        {
            NextLevel = sceneName;
            SceneManager.LoadScene(showLoading ? LoadingScene : sceneName);
        }
    }
}
