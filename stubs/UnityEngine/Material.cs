// Stand-in for Unity's UnityEngine.Material: colour, texture, render queue and the properties set
// by name or id; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000;
        readonly Dictionary<int, object> _Properties = new Dictionary<int, object>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
            _Properties = new Dictionary<int, object>(source._Properties);
        }

        public void SetVector(int nameID, Vector4 value) { _Properties[nameID] = value; }
        public void SetVector(string name, Vector4 value) { SetVector(Shader.PropertyToID(name), value); }
        public Vector4 GetVector(int nameID) { return Get<Vector4>(nameID); }
        public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
        public void SetFloat(int nameID, float value) { _Properties[nameID] = value; }
        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public float GetFloat(int nameID) { return Get<float>(nameID); }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public void SetColor(int nameID, Color value) { _Properties[nameID] = value; }
        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public Color GetColor(int nameID) { return Get<Color>(nameID); }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }

        T Get<T>(int id) { object v; return _Properties.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
    }
}
