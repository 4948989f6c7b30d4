// Stand-in for Unity's UnityEngine.AsyncOperation: a scene loading in the background
// (SceneManager.LoadSceneAsync); a coroutine that yields it waits until isDone.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string _Scene;
        internal int _Frames;

        internal AsyncOperation(string scene) { _Scene = scene; }

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
