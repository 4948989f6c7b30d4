// Stand-in for Unity's UnityEngine.ParticleSystemCurveMode.
namespace UnityEngine
{
    public enum ParticleSystemCurveMode
    {
        Constant = 0,
        TwoConstants = 3
    }
}
