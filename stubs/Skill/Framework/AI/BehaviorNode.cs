// Stand-in for the framework's behaviour tree node base (its name is not visible to the game):
// executes a node for its tree and keeps whether it is running.
namespace Skill.Framework.AI
{
    public abstract class BehaviorNode
    {
        public string Name { get; private set; }
        // True while the node answered Running on its last execution and was not reset since.
        public bool IsRunning { get; private set; }
        internal int LastTick;

        protected BehaviorNode(string name)
        {
            Name = name;
        }

        internal BehaviorResult Execute(BehaviorTree tree, BehaviorParameterCollection parameters)
        {
            LastTick = tree.Tick;
            BehaviorResult result = Behave(tree, parameters ?? BehaviorParameterCollection.Empty);
            IsRunning = result == BehaviorResult.Running;
            if (IsRunning)
            {
                tree.Running.Add(this);
            }
            return result;
        }

        protected abstract BehaviorResult Behave(BehaviorTree tree, BehaviorParameterCollection parameters);

        // The tree calls this when a running node was left without finishing.
        internal virtual void ResetNode()
        {
            IsRunning = false;
        }
    }
}
