// Stand-in for Unity's UnityEngine.Texture: the size of an image; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] protected int _Width;
        [SerializeField] protected int _Height;

        public virtual int width { get { return _Width; } }
        public virtual int height { get { return _Height; } }
    }
}
