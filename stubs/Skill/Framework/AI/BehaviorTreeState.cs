// Stand-in for the framework's Skill.Framework.AI.BehaviorTreeState: a named state of a tree; a
// priority selector whose children are tried in order each tick until one succeeds or runs.
namespace Skill.Framework.AI
{
    public class BehaviorTreeState : Composite
    {
        public BehaviorTreeState(string name) : base(name) { }

        protected override BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            for (int i = 0; i < Children.Count; i++)
            {
                BehaviorResult result = Children[i].Execute(tree, Parameters[i]);
                if (result != BehaviorResult.Failure || tree.IsChangingState)
                {
                    return result;
                }
            }
            return BehaviorResult.Failure;
        }
    }
}
