// Replacement of the Skill framework's AnimatorManager: creates named Animator parameters once
// (before any dependent reads them, see Controller.Awake) through CreateParameters/CreateStates.
using UnityEngine;

namespace Skill.Framework
{
    public class AnimatorManager : MonoBehaviour
    {
        private bool _Initialized;

        public Animator Animator { get; private set; }

        protected virtual void Awake() { Initialize(); }

        internal void Initialize()
        {
            if (_Initialized) return;
            _Initialized = true;
            Animator = GetComponent<Animator>();
            if (Animator == null) Animator = GetComponentInChildren<Animator>();
            CreateParameters();
            CreateStates();
        }

        protected virtual void CreateParameters() { }
        protected virtual void CreateStates() { }

        protected BooleanParameter CreateBooleanParameter(string name) { return new BooleanParameter(Animator, name); }
        protected IntegerParameter CreateIntegerParameter(string name) { return new IntegerParameter(Animator, name); }
        protected FloatParameter CreateFloatParameter(string name) { return new FloatParameter(Animator, name); }
        protected TriggerParameter CreateTriggerParameter(string name) { return new TriggerParameter(Animator, name); }
    }
}
