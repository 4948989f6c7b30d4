// Stand-in for the framework's Skill.Framework.Sequence.SendMessageParameter: which value a
// message event passes.
namespace Skill.Framework.Sequence
{
    public enum SendMessageParameter
    {
        None,
        Float,
        Int,
        Bool,
        ObjectReference,
        String
    }
}
