// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a loaded scene, known by name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; }
    }
}
