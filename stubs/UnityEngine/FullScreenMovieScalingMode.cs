// Stand-in for Unity's UnityEngine.FullScreenMovieScalingMode.
namespace UnityEngine
{
    public enum FullScreenMovieScalingMode
    {
        AspectFit = 1
    }
}
