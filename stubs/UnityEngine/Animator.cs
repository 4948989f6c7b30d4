// Stand-in for Unity's UnityEngine.Animator: a parameter store (by name or StringToHash) that plays
// the states of its runtimeAnimatorController. Each frame (EngineHost, between Update and
// LateUpdate) every layer advances its state by the scaled deltaTime, sends the animation events
// passed, then takes the first transition that holds (Any State first, never into the state it is
// in; the triggers it tests are consumed) with OnStateExit and OnStateEnter, or else calls
// OnStateUpdate and OnStateMove. No blending, curves, root motion or IK: layer weights and look-at
// calls do nothing. A behaviour's exception is logged and passed over.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> _Parameters = new Dictionary<int, float>();
        readonly HashSet<int> _Triggers = new HashSet<int>();
        readonly Dictionary<AnimatorState, StateMachineBehaviour[]> _Behaviours = new Dictionary<AnimatorState, StateMachineBehaviour[]>();
        AnimatorState[] _State;
        float[] _Time;

        public RuntimeAnimatorController runtimeAnimatorController;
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
        public void SetTrigger(int id) { _Parameters[id] = 1; _Triggers.Add(id); }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void ResetTrigger(string name) { Set(name, 0); }

        // Goes at once to the state with that short or full-path name hash, at that normalized time.
        public void CrossFade(int stateHashName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (!Ready()) return;
            for (int i = 0; i < _State.Length; i++)
                if (layer < 0 || layer == i)
                    foreach (var state in runtimeAnimatorController.layers[i].states)
                        if (state.nameHash == stateHashName || state.fullPathHash == stateHashName)
                        {
                            if (_State[i] != null) Exit(i);
                            Enter(i, state, float.IsInfinity(normalizedTime) ? 0 : normalizedTime);
                            return;
                        }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return Ready() && layerIndex < _State.Length && _State[layerIndex] != null ? Info(layerIndex) : default(AnimatorStateInfo);
        }

        public void SetLayerWeight(int layerIndex, float weight) { }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight) { }

        // One step of every layer: its default state is entered at the first step.
        public void Update(float deltaTime)
        {
            if (!Ready()) return;
            for (int i = 0; i < _State.Length; i++)
            {
                var layer = runtimeAnimatorController.layers[i];
                var state = _State[i];
                if (state == null)
                {
                    Enter(i, layer.defaultState, 0);
                    continue;
                }
                float before = _Time[i] * state.length;
                _Time[i] += deltaTime * speed * state.speed * (state.speedParameter != null ? Get(state.speedParameter) : 1) / state.length;
                foreach (var e in state.events)
                    if (_State[i] == state && Passed(before, _Time[i] * state.length, e.time, state.loop ? state.length : float.PositiveInfinity))
                        gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
                if (_State[i] != state) continue;
                var transition = Find(layer.anyStateTransitions, i, state) ?? Find(state.transitions, i, null);
                if (transition != null)
                {
                    Exit(i);
                    foreach (var c in transition.conditions)
                        if (c.mode == AnimatorConditionMode.If && _Triggers.Contains(StringToHash(c.parameter))) ResetTrigger(c.parameter);
                    Enter(i, transition.destinationState, 0);
                    continue;
                }
                foreach (var b in Behaviours(state)) Call(() => b.OnStateUpdate(this, Info(i), i));
                foreach (var b in Behaviours(state)) if (_State[i] == state) Call(() => b.OnStateMove(this, Info(i), i));
            }
        }

        public void Stop() { }

        bool Ready()
        {
            if (runtimeAnimatorController == null) return false;
            if (_State == null)
            {
                _State = new AnimatorState[runtimeAnimatorController.layers.Count];
                _Time = new float[_State.Length];
            }
            return true;
        }

        // Whether time t (or, looping every period, one of its repeats) lies in (before, after].
        static bool Passed(float before, float after, float t, float period)
        {
            if (float.IsInfinity(period)) return before < t && t <= after;
            return System.Math.Floor((after - t) / period) > System.Math.Floor((before - t) / period) && after >= t;
        }

        // The first transition that holds; skip: the state an Any State transition may not go into.
        AnimatorStateTransition Find(List<AnimatorStateTransition> transitions, int layer, AnimatorState skip)
        {
            foreach (var t in transitions)
            {
                if (t.destinationState == skip || t.hasExitTime && _Time[layer] < t.exitTime) continue;
                bool holds = true;
                foreach (var c in t.conditions) holds &= Holds(c);
                if (holds) return t;
            }
            return null;
        }

        bool Holds(AnimatorCondition c)
        {
            float v = Get(c.parameter);
            switch (c.mode)
            {
                case AnimatorConditionMode.If: return v != 0;
                case AnimatorConditionMode.IfNot: return v == 0;
                case AnimatorConditionMode.Greater: return v > c.threshold;
                case AnimatorConditionMode.Less: return v < c.threshold;
                case AnimatorConditionMode.Equals: return v == c.threshold;
                default: return v != c.threshold;
            }
        }

        AnimatorStateInfo Info(int layer) { return new AnimatorStateInfo(_State[layer].fullPathHash, _Time[layer]); }

        StateMachineBehaviour[] Behaviours(AnimatorState state)
        {
            StateMachineBehaviour[] list;
            if (!_Behaviours.TryGetValue(state, out list))
            {
                list = new StateMachineBehaviour[state.behaviours.Count];
                for (int k = 0; k < list.Length; k++) list[k] = (StateMachineBehaviour)state.behaviours[k].Copy();
                _Behaviours[state] = list;
            }
            return list;
        }

        void Enter(int layer, AnimatorState state, float time)
        {
            _State[layer] = state;
            _Time[layer] = time;
            foreach (var b in Behaviours(state)) if (_State[layer] == state) Call(() => b.OnStateEnter(this, Info(layer), layer));
        }

        // A behaviour's exception is logged and the step goes on, as the engine does.
        static void Call(System.Action callback)
        {
            try { callback(); }
            catch (System.Exception e) { Debug.LogException(e); }
        }

        void Exit(int layer)
        {
            var state = _State[layer];
            foreach (var b in Behaviours(state)) Call(() => b.OnStateExit(this, Info(layer), layer));
        }
    }
}
