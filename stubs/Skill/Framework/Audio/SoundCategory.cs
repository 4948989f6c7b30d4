// Replacement of the Skill framework's SoundCategory: which volume setting a sound follows.
namespace Skill.Framework.Audio
{
    public enum SoundCategory
    {
        FX,
        Music,
        Voice
    }
}
