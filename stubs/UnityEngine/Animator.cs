// Stand-in for Unity's UnityEngine.Animator: a parameter store (by name or StringToHash) and the
// current state of each layer (set by CrossFade, advanced by Update). No controller or state
// machine runs; layer weights and IK calls do nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> _Parameters = new Dictionary<int, float>();
        readonly Dictionary<int, AnimatorStateInfo> _States = new Dictionary<int, AnimatorStateInfo>();

        public float speed { get; set; } = 1;

        // CRC-32 of the name, as Unity does.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        float Get(string name) { float v; return _Parameters.TryGetValue(StringToHash(name), out v) ? v : 0; }
        void Set(string name, float value) { _Parameters[StringToHash(name)] = value; }

        public void SetBool(string name, bool value) { Set(name, value ? 1 : 0); }
        public bool GetBool(string name) { return Get(name) != 0; }
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) { return (int)Get(name); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetTrigger(int id) { _Parameters[id] = 1; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void ResetTrigger(string name) { Set(name, 0); }

        public void CrossFade(int stateHashName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            _States[System.Math.Max(layer, 0)] = new AnimatorStateInfo(stateHashName, float.IsInfinity(normalizedTime) ? 0 : normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo s;
            return _States.TryGetValue(layerIndex, out s) ? s : default(AnimatorStateInfo);
        }

        public void SetLayerWeight(int layerIndex, float weight) { }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight) { }

        // Advances every layer's state by deltaTime * speed (each state lasts one second).
        public void Update(float deltaTime)
        {
            foreach (var layer in new List<int>(_States.Keys))
            {
                var s = _States[layer];
                _States[layer] = new AnimatorStateInfo(s.fullPathHash, s.normalizedTime + deltaTime * speed);
            }
        }

        public void Stop() { }
    }
}
