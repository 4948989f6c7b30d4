// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0>: calls its listeners with the argument on
// Invoke. The list is serialized, so Instantiate copies the listeners a scene builder wired.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        [SerializeField] List<UnityAction<T0>> _Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _Listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in _Listeners.ToArray())
                call(arg0);
        }
    }
}
