// Stand-in for the framework's Skill.Framework.AI.SequenceSelector: runs its children in order,
// fails at the first failure and resumes a running child on the next tick.
namespace Skill.Framework.AI
{
    public class SequenceSelector : Composite
    {
        public SequenceSelector(string name) : base(name) { }

        protected override BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            return RunSequence(tree);
        }
    }
}
