// Replacement of the Skill framework's Skill.Framework.Ballistic namespace: imported by a game file,
// nothing used.
namespace Skill.Framework.Ballistic
{
}
