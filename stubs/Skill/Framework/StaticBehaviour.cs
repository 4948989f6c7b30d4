// Replacement of the Skill framework's StaticBehaviour: a behaviour without per-frame work that
// reaches its GameObject's event hub and Rigidbody.
using UnityEngine;

namespace Skill.Framework
{
    public class StaticBehaviour : MonoBehaviour
    {
        protected Rigidbody _Rigidbody;

        public EventManager Events { get; private set; }

        protected virtual void GetReferences()
        {
            Events = EventManager.Get(gameObject);
            _Rigidbody = GetComponent<Rigidbody>();
        }

        protected virtual void HookEvents() { }
        protected virtual void UnhookEvents() { }
        protected virtual void Awake() { GetReferences(); HookEvents(); }
        protected virtual void OnDestroy() { UnhookEvents(); }
    }
}
