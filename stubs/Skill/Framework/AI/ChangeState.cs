// Stand-in for the framework's Skill.Framework.AI.ChangeState: switches its tree to the named state
// at the end of the tick (the rest of the tick is skipped) and succeeds.
namespace Skill.Framework.AI
{
    public class ChangeState : BehaviorNode
    {
        public string DestinationState { get; private set; }

        public ChangeState(string name, string destinationStateName) : base(name)
        {
            DestinationState = destinationStateName;
        }

        protected override BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            tree.ChangeState(DestinationState);
            return BehaviorResult.Success;
        }
    }
}
