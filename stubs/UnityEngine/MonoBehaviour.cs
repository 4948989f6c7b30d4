// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of scripts, with coroutines. It declares no
// message methods; the engine finds them by name (EngineHost).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield, then from the frame loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineHost._Coroutines.Add(co);
            co.Step();
            return co;
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
