// Stand-in for Unity's UnityEngine.UI.Button: onClick, invoked by whoever taps it (the host).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent _OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return _OnClick; } set { _OnClick = value; } }
    }
}
