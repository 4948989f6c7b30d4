// Stand-in for the framework's Skill.Framework.AI.AccessLimitDecorator: a decorator whose child runs
// only while its tree holds the access key; the key is released when the child ends or is interrupted.
namespace Skill.Framework.AI
{
    public class AccessLimitDecorator : Decorator
    {
        public AccessKey AccessKey { get; private set; }
        private BehaviorTree _Tree;

        public AccessLimitDecorator(string name, ConditionHandler condition, AccessKey accessKey)
            : base(name, condition)
        {
            AccessKey = accessKey;
        }

        protected override BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            _Tree = tree;
            return base.Behave(tree, parameters);
        }

        protected override bool Enter(BehaviorParameterCollection parameters)
        {
            return base.Enter(parameters) && AccessKey.Enter(_Tree);
        }

        protected override void Leave()
        {
            if (_Tree != null)
            {
                AccessKey.Leave(_Tree);
            }
        }
    }
}
