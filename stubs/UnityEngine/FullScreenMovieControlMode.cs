// Stand-in for Unity's UnityEngine.FullScreenMovieControlMode.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Minimal = 1,
        Hidden = 3
    }
}
