// Stand-in for the framework's Skill.Framework.AI.ActionHandler: the work of an Action node.
namespace Skill.Framework.AI
{
    public delegate BehaviorResult ActionHandler(object sender, BehaviorParameterCollection parameters);
}
