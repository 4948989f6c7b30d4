// Replacement of the Skill framework's TriggerParameter: an Animator trigger.
using UnityEngine;

namespace Skill.Framework
{
    public class TriggerParameter : AnimatorParameter
    {
        public TriggerParameter(Animator animator, string name) : base(animator, name) { }

        public void Set() { if (_Animator != null) _Animator.SetTrigger(Name); }
        public void Reset() { if (_Animator != null) _Animator.ResetTrigger(Name); }
    }
}
