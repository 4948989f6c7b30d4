// Replacement of the Skill framework's handler type of the hub's Hit event.
namespace Skill.Framework
{
    public delegate void HitEventHandler(object sender, HitEventArgs args);
}
