// Stand-in for Unity's UnityEngine.UI.Toggle: setting isOn to a new value raises onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool _IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return _IsOn; }
            set
            {
                if (_IsOn == value) return;
                _IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
