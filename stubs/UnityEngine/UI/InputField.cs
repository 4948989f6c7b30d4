// Stand-in for Unity's UnityEngine.UI.InputField: keeps the typed text.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] string _Text = "";

        public string text { get { return _Text; } set { _Text = value ?? ""; } }
    }
}
