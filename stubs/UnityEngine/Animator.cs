// Stand-in for Unity's UnityEngine.Animator: a parameter store (by name or StringToHash), the
// current state of each layer (set by CrossFade, advanced by Update) and layer weights. No
// controller or state machine runs; IK calls do nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> _Parameters = new Dictionary<int, float>();
        readonly Dictionary<int, AnimatorStateInfo> _States = new Dictionary<int, AnimatorStateInfo>();
        readonly Dictionary<int, float> _LayerWeights = new Dictionary<int, float>();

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

        float Get(int id) { float v; return _Parameters.TryGetValue(id, out v) ? v : 0; }

        public void SetBool(int id, bool value) { _Parameters[id] = value ? 1 : 0; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public bool GetBool(int id) { return Get(id) != 0; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public void SetInteger(int id, int value) { _Parameters[id] = value; }
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public int GetInteger(int id) { return (int)Get(id); }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public void SetFloat(int id, float value) { _Parameters[id] = value; }
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public float GetFloat(int id) { return Get(id); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public void SetTrigger(int id) { SetBool(id, true); }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { SetBool(id, false); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }

        public void CrossFade(int stateHashName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            _States[System.Math.Max(layer, 0)] = new AnimatorStateInfo(stateHashName, float.IsInfinity(normalizedTime) ? 0 : normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo s;
            return _States.TryGetValue(layerIndex, out s) ? s : default(AnimatorStateInfo);
        }

        public void SetLayerWeight(int layerIndex, float weight) { _LayerWeights[layerIndex] = weight; }

        public float GetLayerWeight(int layerIndex)
        {
            float w;
            return _LayerWeights.TryGetValue(layerIndex, out w) ? w : layerIndex == 0 ? 1 : 0;
        }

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
