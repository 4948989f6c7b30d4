// Stand-in for Unity's UnityEngine.RenderTexture: a render target's size; nothing renders into it.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            _Width = width;
            _Height = height;
        }

        public static RenderTexture active { get; set; }
    }
}
