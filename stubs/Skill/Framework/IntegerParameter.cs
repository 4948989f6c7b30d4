// Replacement of the Skill framework's IntegerParameter: an Animator int parameter, written through
// to the Animator; reads give the last value written.
using UnityEngine;

namespace Skill.Framework
{
    public class IntegerParameter : AnimatorParameter
    {
        private int _Value;

        public IntegerParameter(Animator animator, string name) : base(animator, name) { }

        public int Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                if (_Animator != null) _Animator.SetInteger(Name, value);
            }
        }
    }
}
