// Stand-in for the framework's Skill.Framework.AI.LoopSelector: a sequence repeated LoopCount times
// (endless when LoopCount <= 0), one pass at most per tick; a failing child ends the loop with Failure.
namespace Skill.Framework.AI
{
    public class LoopSelector : Composite
    {
        public int LoopCount;
        private int _Loops;

        public LoopSelector(string name) : base(name) { }

        protected override BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            if (!IsRunning)
            {
                _Loops = 0;
            }
            BehaviorResult result = RunSequence(tree);
            if (result != BehaviorResult.Success || tree.IsChangingState)
            {
                return result;
            }
            _Loops++;
            return LoopCount > 0 && _Loops >= LoopCount ? BehaviorResult.Success : BehaviorResult.Running;
        }
    }
}
