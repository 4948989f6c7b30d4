// Stand-in for Unity's UnityEngine.TextAsset: a text file asset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        [SerializeField] string _Text;

        public TextAsset(string text) { _Text = text; }

        public string text => _Text;
    }
}
