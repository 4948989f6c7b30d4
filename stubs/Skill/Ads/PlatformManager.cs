// Stand-in for the banner-ad wrapper Skill.Ads.PlatformManager: no banner is ever shown.
namespace Skill.Ads
{
    public static class PlatformManager
    {
        public static void EnableBannerAds()
        {
        }

        public static void DisableBannerAds()
        {
        }
    }
}
