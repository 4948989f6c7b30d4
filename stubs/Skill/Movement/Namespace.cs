// Replacement of the Skill framework's Skill.Movement namespace: imported by game files, nothing used.
namespace Skill.Movement
{
}
