// Stand-in for the framework's Skill.Framework.AI.BehaviorResult: what a behaviour tree node answers.
namespace Skill.Framework.AI
{
    public enum BehaviorResult
    {
        Failure,
        Success,
        Running
    }
}
