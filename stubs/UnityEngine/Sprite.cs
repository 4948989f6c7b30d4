// Stand-in for Unity's UnityEngine.Sprite: a region of a texture. Sprite.Create(new Texture2D(1, 1),
// new Rect(0, 0, 1, 1), Vector2.zero) makes a blank one.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }
}
