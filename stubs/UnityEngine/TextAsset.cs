// Stand-in for Unity's UnityEngine.TextAsset: a text file asset.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        [SerializeField] string _Text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { _Text = text; }

        public string text => _Text;
        public byte[] bytes => Encoding.UTF8.GetBytes(_Text);
        public override string ToString() => _Text;
    }
}
