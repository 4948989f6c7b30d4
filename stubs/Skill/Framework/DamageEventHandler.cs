// Replacement of the Skill framework's DamageEventHandler delegate.
namespace Skill.Framework
{
    public delegate void DamageEventHandler(object sender, DamageEventArgs args);
}
