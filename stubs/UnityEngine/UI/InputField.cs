// Stand-in for Unity's UnityEngine.UI.InputField: keeps the typed text; onEndEdit is raised with it
// when the typing ends (a phone keyboard's Done).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string _Text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text { get { return _Text; } set { _Text = value ?? ""; } }
    }
}
