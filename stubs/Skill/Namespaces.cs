// Stand-in for the framework namespaces the game imports without using anything from them.
namespace Skill.Movement { }
namespace Skill.Framework.Ballistic { }
