// Replacement of the Skill framework's FloatParameter: an Animator float parameter, written through
// to the Animator; reads give the last value written.
using UnityEngine;

namespace Skill.Framework
{
    public class FloatParameter : AnimatorParameter
    {
        private float _Value;

        public FloatParameter(Animator animator, string name) : base(animator, name) { }

        public float Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                if (_Animator != null) _Animator.SetFloat(Name, value);
            }
        }
    }
}
