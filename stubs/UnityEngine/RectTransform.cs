// Stand-in for Unity's UnityEngine.RectTransform: anchors, pivot, size and offsets of a UI element
// (offsets derived from anchoredPosition, sizeDelta and pivot as in Unity).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 _AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 _AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 _AnchoredPosition;
        [SerializeField] Vector2 _SizeDelta = new Vector2(100f, 100f);
        [SerializeField] Vector2 _Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get => _AnchorMin; set => _AnchorMin = value; }
        public Vector2 anchorMax { get => _AnchorMax; set => _AnchorMax = value; }
        public Vector2 anchoredPosition { get => _AnchoredPosition; set => _AnchoredPosition = value; }
        public Vector2 sizeDelta { get => _SizeDelta; set => _SizeDelta = value; }
        public Vector2 pivot { get => _Pivot; set => _Pivot = value; }

        public Vector2 offsetMin
        {
            get => _AnchoredPosition - Vector2.Scale(_SizeDelta, _Pivot);
            set
            {
                var d = value - offsetMin;
                _SizeDelta -= d;
                _AnchoredPosition += Vector2.Scale(d, Vector2.one - _Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => _AnchoredPosition + Vector2.Scale(_SizeDelta, Vector2.one - _Pivot);
            set
            {
                var d = value - offsetMax;
                _SizeDelta += d;
                _AnchoredPosition += Vector2.Scale(d, _Pivot);
            }
        }
    }
}
