// Stand-in for Unity's UnityEngine.UI.Image: keeps its sprite and fill amount.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite _Sprite;
        [SerializeField] float _FillAmount = 1;

        public Sprite sprite { get { return _Sprite; } set { _Sprite = value; } }
        public float fillAmount { get { return _FillAmount; } set { _FillAmount = Mathf.Clamp01(value); } }
    }
}
