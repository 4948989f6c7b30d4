// Stand-in for Unity's UnityEngine.Texture: the size of an image; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] protected int _Width;
        [SerializeField] protected int _Height;

        public int width { get { return _Width; } }
        public int height { get { return _Height; } }
    }
}
