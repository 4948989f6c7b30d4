// Stand-in for Unity's UnityEngine.Sprite: an image for the UI; nothing is drawn, so nothing of its
// texture is kept.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }
}
