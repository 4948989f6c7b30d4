// Replacement of the Skill framework's common part of the Animator parameter wrappers.
using UnityEngine;

namespace Skill.Framework
{
    public abstract class AnimatorParameter
    {
        protected readonly Animator _Animator;
        public string Name { get; private set; }

        protected AnimatorParameter(Animator animator, string name)
        {
            _Animator = animator;
            Name = name;
        }
    }
}
