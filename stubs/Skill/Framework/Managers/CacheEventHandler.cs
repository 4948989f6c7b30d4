// Replacement of the Skill framework's handler type of the hub's Cached event.
namespace Skill.Framework.Managers
{
    public delegate void CacheEventHandler(object sender, CacheEventArgs args);
}
