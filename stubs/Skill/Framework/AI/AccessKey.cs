// Stand-in for the framework's access key base: a limited resource that AccessLimitDecorators of
// many trees share. A holder whose tree stopped ticking (a dead enemy, an old scene) loses its access.
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework.AI
{
    public abstract class AccessKey
    {
        private readonly List<BehaviorTree> _Holders = new List<BehaviorTree>();

        public int AccessCount
        {
            get { return _Holders.Count; }
        }

        protected abstract bool CanEnter { get; }

        internal bool Enter(BehaviorTree tree)
        {
            _Holders.RemoveAll(t => t.LastUpdateTime + 0.5f < Time.time || t.LastUpdateTime > Time.time);
            if (_Holders.Contains(tree))
            {
                return true;
            }
            if (!CanEnter)
            {
                return false;
            }
            _Holders.Add(tree);
            return true;
        }

        internal void Leave(BehaviorTree tree)
        {
            _Holders.Remove(tree);
        }
    }
}
