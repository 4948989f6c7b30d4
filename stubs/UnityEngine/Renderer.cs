// Stand-in for Unity's UnityEngine.Renderer: a component with its own enabled flag and its
// materials. Nothing draws, so it is never visible.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool _Enabled = true;
        [SerializeField] Material[] _Materials = new Material[0];

        public bool enabled { get { return _Enabled; } set { _Enabled = value; } }
        public bool isVisible { get { return false; } }

        public Material[] materials
        {
            get { return (Material[])_Materials.Clone(); }
            set { _Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get { return _Materials.Length > 0 ? _Materials[0] : null; }
            set
            {
                if (_Materials.Length == 0) _Materials = new Material[1];
                _Materials[0] = value;
            }
        }
    }
}
