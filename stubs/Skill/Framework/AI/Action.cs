// Stand-in for the framework's Skill.Framework.AI.Action: answers what its handler answers;
// IsBegined is false on the first tick of a run and true on the ticks that resume it; Reset is raised
// when a running action is interrupted.
namespace Skill.Framework.AI
{
    public class Action : BehaviorNode
    {
        private readonly ActionHandler _Handler;

        public bool IsBegined { get; private set; }
        public event ActionResetEventHandler Reset;

        public Action(string name, ActionHandler handler) : base(name)
        {
            _Handler = handler;
        }

        protected override BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            BehaviorResult result = _Handler(this, parameters);
            IsBegined = result == BehaviorResult.Running;
            return result;
        }

        internal override void ResetNode()
        {
            base.ResetNode();
            IsBegined = false;
            if (Reset != null)
            {
                Reset(this);
            }
        }
    }
}
