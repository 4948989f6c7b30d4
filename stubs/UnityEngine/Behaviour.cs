// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled (OnEnable/OnDisable) and
// that gets Update only while enabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] bool _Enabled = true;

        public bool enabled
        {
            get => _Enabled;
            set
            {
                if (_Enabled == value) return;
                _Enabled = value;
                EngineHost.Refresh(this);
            }
        }

        public bool isActiveAndEnabled => _Enabled && _GameObject.activeInHierarchy;
    }
}
