// Replacement of the Skill framework's DynamicBehaviour: a MonoBehaviour with virtual lifecycle
// messages; Awake fetches references, then hooks events; OnDestroy unhooks them.
namespace Skill.Framework
{
    public class DynamicBehaviour : UnityEngine.MonoBehaviour
    {
        protected virtual void GetReferences() { }
        protected virtual void HookEvents() { }
        protected virtual void UnhookEvents() { }
        protected virtual void Awake() { GetReferences(); HookEvents(); }
        protected virtual void Start() { }
        protected virtual void Update() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDestroy() { UnhookEvents(); }
    }
}
