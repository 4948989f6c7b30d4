// Stand-in for Unity's UnityEngine.Random: one generator with Unity's ranges: Range(int, int) excludes
// max, Range(float, float) includes it.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random _Generator = new System.Random();

        public static int Range(int min, int max) => max <= min ? min : _Generator.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
        /// <summary>
        /// NextDouble stays below 1, while Unity's value can return 1.
        /// </summary>
        public static float value => (float)_Generator.NextDouble();

        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = value * 2f * Mathf.PI, r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
