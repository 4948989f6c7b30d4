// Stand-in for Unity's UnityEngine.Material: colour, texture and render queue; nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000;

        public Material(Shader shader) { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }

        // Shader parameters: no shader runs to read them.
        public void SetVector(int nameID, Vector4 value) { }
        public void SetVector(string name, Vector4 value) { }
    }
}
