// Stand-in for Unity's UnityEngine.QualitySettings: there is no renderer, so a quality level changes nothing.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
    }
}
