// Replacement of the Skill framework's IControllerManager: told of every live Controller
// (see Global.Register).
namespace Skill.Framework
{
    public interface IControllerManager
    {
        void Add(Controller controller);
        void Remove(Controller controller);
    }
}
