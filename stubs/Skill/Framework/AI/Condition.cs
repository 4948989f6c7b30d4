// Stand-in for the framework's Skill.Framework.AI.Condition: Success when its handler answers true.
namespace Skill.Framework.AI
{
    public class Condition : BehaviorNode
    {
        private readonly ConditionHandler _Handler;

        public Condition(string name, ConditionHandler handler) : base(name)
        {
            _Handler = handler;
        }

        protected override BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            return _Handler(this, parameters) ? BehaviorResult.Success : BehaviorResult.Failure;
        }
    }
}
