// Stand-in for Unity's UnityEngine.SocialPlatforms.IUserProfile.
namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }
}
