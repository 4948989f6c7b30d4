// Stand-in for Unity's UnityEngine.Events.UnityEvent: calls its listeners on Invoke. The list is
// serialized, so Instantiate copies the listeners a scene builder wired.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> _Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _Listeners.Add(call); }

        public void Invoke()
        {
            foreach (var call in _Listeners.ToArray())
                call();
        }
    }
}
