// Stand-in for Unity's standard asset UnityStandardAssets.ImageEffects.BloomOptimized: an empty
// component (no image effect runs).
namespace UnityStandardAssets.ImageEffects
{
    public class BloomOptimized : UnityEngine.MonoBehaviour
    {
    }
}
