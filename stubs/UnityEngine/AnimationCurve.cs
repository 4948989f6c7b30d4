// Stand-in for Unity's UnityEngine.AnimationCurve: keys evaluated as cubic Hermite segments, with
// Loop/PingPong/Clamp wrapping before the first and after the last key.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationCurve
    {
        [SerializeField] List<Keyframe> _Keys = new List<Keyframe>();
        [SerializeField] WrapMode _PreWrapMode = WrapMode.ClampForever;
        [SerializeField] WrapMode _PostWrapMode = WrapMode.ClampForever;

        public AnimationCurve(params Keyframe[] keys) { foreach (var k in keys) AddKey(k); }

        public int length => _Keys.Count;
        public Keyframe this[int index] => _Keys[index];
        public WrapMode preWrapMode { get => _PreWrapMode; set => _PreWrapMode = value; }
        public WrapMode postWrapMode { get => _PostWrapMode; set => _PostWrapMode = value; }

        // Inserts the key in time order; -1 when a key already has that time.
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < _Keys.Count && _Keys[i].time < key.time) i++;
            if (i < _Keys.Count && _Keys[i].time == key.time) return -1;
            _Keys.Insert(i, key);
            return i;
        }

        public int MoveKey(int index, Keyframe key)
        {
            var old = _Keys[index];
            _Keys.RemoveAt(index);
            int i = AddKey(key);
            if (i < 0) { key.time = old.time; i = AddKey(key); }
            return i;
        }

        // Sets both tangents of the key to the mean slope towards its neighbours.
        public void SmoothTangents(int index, float weight)
        {
            // The weight argument is never read in this stub, unlike Unity's SmoothTangents, which
            // applies it as the smoothing weight of the key's tangents.
            var k = _Keys[index];
            float? a = index > 0 ? Slope(_Keys[index - 1], k) : (float?)null;
            float? b = index < _Keys.Count - 1 ? Slope(k, _Keys[index + 1]) : (float?)null;
            float s = a.HasValue && b.HasValue ? (a.Value + b.Value) / 2f : a ?? b ?? 0f;
            k.inTangent = k.outTangent = s;
            _Keys[index] = k;
        }

        static float Slope(Keyframe a, Keyframe b) => b.time == a.time ? 0f : (b.value - a.value) / (b.time - a.time);

        public float Evaluate(float time)
        {
            int n = _Keys.Count;
            if (n == 0) return 0f;
            if (n == 1) return _Keys[0].value;
            float start = _Keys[0].time, end = _Keys[n - 1].time;
            if (time < start) time = Wrap(time, start, end, _PreWrapMode);
            else if (time > end) time = Wrap(time, start, end, _PostWrapMode);
            int i = 0;
            while (i < n - 2 && time > _Keys[i + 1].time) i++;
            Keyframe k0 = _Keys[i], k1 = _Keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * k0.outTangent * dt
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * k1.inTangent * dt;
        }

        static float Wrap(float t, float start, float end, WrapMode mode)
        {
            float len = end - start;
            if (mode == WrapMode.Loop) return start + Mathf.Repeat(t - start, len);
            if (mode == WrapMode.PingPong) return start + Mathf.PingPong(t - start, len);
            return Mathf.Clamp(t, start, end);
        }
    }
}
