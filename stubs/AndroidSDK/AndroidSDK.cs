// Stand-in for the ad network bridge (AndroidSDK): no ads are shown; an interstitial is printed, a rewarded video reports its result to AdsManager's object.
using UnityEngine;

public class AndroidSDK
{
    public static readonly AndroidSDK Instance = new AndroidSDK();

    // Set by tests: no rewarded video is filled, so the failure callback is sent.
    public static bool NoFill;

    public void ShowInterstitial()
    {
        Debug.Log("[ads stand-in] interstitial shown");
    }

    public void ShowRewardVideo()
    {
        Debug.Log("[ads stand-in] rewarded video " + (NoFill ? "not filled" : "played"));
        AdsManager ads = Object.FindObjectOfType<AdsManager>();
        if (ads != null) ads.gameObject.SendMessage(NoFill ? "ShowIncentivizeAdsFailedCallback" : "ShowIncentivizeAdsSuccessCallback", "");
    }
}
