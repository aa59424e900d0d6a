/*
 * Game side of the ads. ShowRewardedAd starts a rewarded video through AdsManager; its success
 * grants the reward that reward_num names (6: make the vaccine again), its failure shows the no-ad
 * notice. ShowInterstitialAds shows an interstitial.
 */
using UnityEngine;

public class AD_script : MonoBehaviour
{
    public AdsManager adsManager;

    public int reward_num;

    public void ShowRewardedAd()
    {
        adsManager.ShowIncentivizeAds(NewHandleShowResult, NewShowAdFailed, AdsManager.VideoAdBlockId0);
    }

    public void ShowInterstitialAds()
    {
        adsManager.ShowInterstitialAds();
    }

    public void NewHandleShowResult()
    {
        switch (reward_num)
        {
            case 6:
                h.script._store_stats.MakeVaccineAgain();
                break;
        }
    }

    public void NewShowAdFailed()
    {
        adsManager.adFail_Notice.SetActive(true);
    }
}
