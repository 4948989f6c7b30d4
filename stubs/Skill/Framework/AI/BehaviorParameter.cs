// Stand-in for the framework's Skill.Framework.AI.BehaviorParameter: a named value handed to a node.
namespace Skill.Framework.AI
{
    public class BehaviorParameter
    {
        public string Name { get; private set; }
        public object Value { get; private set; }

        public BehaviorParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }
}
