// Stand-in for Unity's UnityEngine.QualitySettings: the current quality level (no renderer to apply it to).
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int _Level;

        public static int GetQualityLevel() { return _Level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { _Level = index; }
    }
}
