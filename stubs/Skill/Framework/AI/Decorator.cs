// Stand-in for the framework's Skill.Framework.AI.Decorator: runs its child when its condition holds
// (checked on entry, not while the child runs), else fails; NeverFail turns a failure into success.
namespace Skill.Framework.AI
{
    public class Decorator : BehaviorNode
    {
        public bool NeverFail;
        protected readonly ConditionHandler Condition;
        protected BehaviorNode Child;
        protected BehaviorParameterCollection ChildParameters = BehaviorParameterCollection.Empty;

        public Decorator(string name, ConditionHandler condition) : base(name)
        {
            Condition = condition;
        }

        public void SetChild(BehaviorNode child)
        {
            SetChild(child, BehaviorParameterCollection.Empty);
        }

        public void SetChild(BehaviorNode child, BehaviorParameterCollection parameters)
        {
            Child = child;
            ChildParameters = parameters ?? BehaviorParameterCollection.Empty;
        }

        protected override BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            BehaviorResult result = BehaviorResult.Failure;
            if (IsRunning || Enter(parameters))
            {
                result = Child != null ? Child.Execute(tree, ChildParameters) : BehaviorResult.Success;
                if (result != BehaviorResult.Running)
                {
                    Leave();
                }
            }
            return result == BehaviorResult.Failure && NeverFail ? BehaviorResult.Success : result;
        }

        protected virtual bool Enter(BehaviorParameterCollection parameters)
        {
            return Condition == null || Condition(this, parameters);
        }

        protected virtual void Leave() { }

        internal override void ResetNode()
        {
            base.ResetNode();
            Leave();
        }
    }
}
