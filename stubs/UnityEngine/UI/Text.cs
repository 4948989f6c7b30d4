// Stand-in for Unity's UnityEngine.UI.Text: keeps its text; preferredHeight is a rough estimate
// from the line count, the font size and the rect's width.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] string _Text = "";
        public int fontSize = 14;

        public virtual string text { get { return _Text; } set { _Text = value ?? ""; } }

        public float preferredHeight
        {
            get
            {
                var rt = rectTransform;
                float width = rt != null ? rt.sizeDelta.x : 0;
                int perLine = width > 0 ? System.Math.Max(1, (int)(width / (fontSize * 0.5f))) : int.MaxValue;
                int lines = 0;
                foreach (var line in _Text.Split('\n'))
                    lines += System.Math.Max(1, (line.Length + perLine - 1) / perLine);
                return lines * fontSize * 1.15f;
            }
        }
    }
}
