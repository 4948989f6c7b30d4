// Stand-in for the framework's gesture event delegate.
namespace Skill.Framework.IO
{
    public delegate void GestureEventHandler(object sender, GestureEventArgs args);
}
