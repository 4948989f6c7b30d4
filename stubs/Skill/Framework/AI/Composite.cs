// Stand-in for the framework's composite node base: children with the parameters of each link
// (the same node may be added more than once with other parameters).
using System.Collections.Generic;

namespace Skill.Framework.AI
{
    public abstract class Composite : BehaviorNode
    {
        protected readonly List<BehaviorNode> Children = new List<BehaviorNode>();
        protected readonly List<BehaviorParameterCollection> Parameters = new List<BehaviorParameterCollection>();
        // Index of the running child, resumed on the next tick.
        protected int RunningIndex;

        protected Composite(string name) : base(name) { }

        public void Add(BehaviorNode child)
        {
            Add(child, BehaviorParameterCollection.Empty);
        }

        public void Add(BehaviorNode child, BehaviorParameterCollection parameters)
        {
            Children.Add(child);
            Parameters.Add(parameters ?? BehaviorParameterCollection.Empty);
        }

        public void Add(BehaviorNode child, params object[] nameValuePairs)
        {
            Add(child, BehaviorParameterCollection.FromPairs(nameValuePairs));
        }

        // Runs the children in order from the running one (or the first): Failure and Running stop
        // there; a state change ends the tick with Success.
        protected BehaviorResult RunSequence(BehaviorTree tree)
        {
            for (int i = IsRunning ? RunningIndex : 0; i < Children.Count; i++)
            {
                RunningIndex = i;
                BehaviorResult result = Children[i].Execute(tree, Parameters[i]);
                if (result != BehaviorResult.Success)
                {
                    return result;
                }
                if (tree.IsChangingState)
                {
                    break;
                }
            }
            RunningIndex = 0;
            return BehaviorResult.Success;
        }

        internal override void ResetNode()
        {
            base.ResetNode();
            RunningIndex = 0;
        }
    }
}
