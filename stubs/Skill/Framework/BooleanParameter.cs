// Replacement of the Skill framework's BooleanParameter: an Animator bool parameter, written through
// to the Animator; reads give the last value written.
using UnityEngine;

namespace Skill.Framework
{
    public class BooleanParameter : AnimatorParameter
    {
        private bool _Value;

        public BooleanParameter(Animator animator, string name) : base(animator, name) { }

        public bool Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                if (_Animator != null) _Animator.SetBool(Name, value);
            }
        }
    }
}
