// Stand-in for Unity's UnityEngine.Resources: assets by path from the registry the host fills
// (EngineHost.RegisterResource); null when absent or of another type.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => EngineHost.FindResource(path) as T;

        // Unity frees the loaded copy and reads it again at the next Load; the registry keeps it, so nothing to do.
        public static void UnloadAsset(Object assetToUnload) { }
    }
}
