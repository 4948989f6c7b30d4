// Stand-in for the framework's Skill.Framework.AI.CounterLimitAccessKey: at most MaxAccessCount
// holders at a time.
namespace Skill.Framework.AI
{
    public class CounterLimitAccessKey : AccessKey
    {
        public int MaxAccessCount { get; private set; }

        public CounterLimitAccessKey(string name, int maxAccessCount)
        {
            MaxAccessCount = maxAccessCount;
        }

        protected override bool CanEnter
        {
            get { return AccessCount < MaxAccessCount; }
        }
    }
}
