// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loads the scenes the host registers
// (EngineHost.RegisterScene); a load asked for during a frame happens at the frame's end.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(EngineHost._ActiveScene);
        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.LoadSceneAsync(sceneName);
    }
}
