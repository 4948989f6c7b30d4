// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.Reward: the event data of a rewarded video; never
// raised here, as no video ever loads.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }
}
