// Stand-in for the framework's Skill.Framework.AI.ConditionHandler: the test of a Condition or Decorator.
namespace Skill.Framework.AI
{
    public delegate bool ConditionHandler(object sender, BehaviorParameterCollection parameters);
}
