// Stand-in for the ad wrapper Skill.Ads.AdmobPlugin over Google Mobile Ads rewarded video: no video ever
// loads, so none is shown and no event is raised (a failed load neither: the game's handler would
// request again from inside the request).
using System;
using GoogleMobileAds.Api;

#pragma warning disable 67 // the events are never raised

namespace Skill.Ads
{
    public class AdmobPlugin
    {
        public static readonly AdmobPlugin Instance = new AdmobPlugin();

        public event EventHandler<EventArgs> OnRewardAdClosed;
        public event EventHandler<EventArgs> OnRewardAdFailedToLoad;
        public event EventHandler<Reward> OnRewardAdRewarded;

        public bool IsRewardBasedVideo
        {
            get { return false; }
        }

        public void RequestRewardBasedVideo()
        {
        }

        public void ShowRewardBasedVideo()
        {
        }
    }
}
