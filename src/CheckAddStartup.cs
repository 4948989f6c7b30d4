/*
 * On start, turns banner ads on or off to match the stored ads setting.
 */
using UnityEngine;

public class CheckAddStartup : MonoBehaviour {
    	// Use this for initialization
	void Start () 
    {
        if (Database.IsAdsEnable)
            Skill.Ads.PlatformManager.EnableBannerAds();
        else
            Skill.Ads.PlatformManager.DisableBannerAds();
	}
}
