// Stand-in for the framework's Skill.Framework.AI.ActionResetEventHandler: raised when a running Action is interrupted.
namespace Skill.Framework.AI
{
    public delegate void ActionResetEventHandler(Action action);
}
