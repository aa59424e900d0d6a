/*
 * Starts rewarded videos and interstitials and passes their results back to the game.
 * ShowIncentivizeAds stores a reward callback and a failure callback, then starts the video. A
 * later GetReward or VideoFail call runs the matching stored callback, and VideoFail first shows
 * the no-ad notice. The two Incentivize callback methods send their results elsewhere and do not
 * use the stored callbacks.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static string VideoAdAppkey = "YOUR_VIDEO_AD_APPKEY";
    public static string VideoAdBlockId0 = "YOUR_VIDEO_AD_BLOCK_ID_0";
    public static string VideoAdBlockId1 = "YOUR_VIDEO_AD_BLOCK_ID_1";
    public static string VideoAdBlockId2 = "YOUR_VIDEO_AD_BLOCK_ID_2";
    public static string VideoAdBlockId3 = "YOUR_VIDEO_AD_BLOCK_ID_3";
    public static string VideoAdBlockId4 = "YOUR_VIDEO_AD_BLOCK_ID_4";
    public static string VideoAdBlockId5 = "YOUR_VIDEO_AD_BLOCK_ID_5";
    public static string VideoAdBlockId6 = "YOUR_VIDEO_AD_BLOCK_ID_6";
    public static string VideoAdBlockId7 = "YOUR_VIDEO_AD_BLOCK_ID_7";
    public static string VideoAdBlockId8 = "YOUR_VIDEO_AD_BLOCK_ID_8";

    /// <summary>
    /// Null until InitVideoAdSDK runs. After that it holds the nine block ids in order, so
    /// blockids[3] is VideoAdBlockId3.
    /// </summary>
    public static string[] blockids ;

    public static string InterstitialAdAppkey = "YOUR_INTERSTITIAL_AD_APPKEY";
    public static string InterstitialAdBlockiId = "YOUR_INTERSTITIAL_AD_BLOCK_ID";
    public bool InterstitialWriteLogFile;
    public bool isShowBanner;
    public bool isTest;

    public GameObject adFail_Notice;  // 无广告提示

    #region 公用方法

    public void InitializeAds()
    {

    }

    /// <summary>
    /// 初始化激励视频广告SDK
    /// </summary>
    public void InitVideoAdSDK()
    {
        Debug.Log("初始化广告");
        // Copies the current values of the nine static fields, so reassigning a field later does
        // not change the array unless this runs again.
        blockids = new string[] { VideoAdBlockId0, VideoAdBlockId1, VideoAdBlockId2, VideoAdBlockId3, VideoAdBlockId4, VideoAdBlockId5, VideoAdBlockId6, VideoAdBlockId7, VideoAdBlockId8 };

    }


    /// <summary>
    /// 初始化插屏广告SDK
    /// </summary>
    public void InitInterstitialAdSDK()
    {

    }
    /// <summary>
    /// 显示Banner广告
    /// </summary>
    public void ShowBannerAds()
    {
    }
    /// <summary>
    /// 显示激励视频广告 - 成功调用
    /// </summary>
    public void ShowIncentivizeAdsSuccessCallback(string str)
    {

        // This success path reports elsewhere and does not run the callbacks stored by
        // ShowIncentivizeAds.
        Debug.Log("广告播放成功");
        h.script._AD.NewHandleShowResult();
    }
    /// <summary>
    /// 显示激励视频广告 - 失败调用
    /// </summary>
    public void ShowIncentivizeAdsFailedCallback(string str)
    {

        Debug.Log("广告播放失败");
        h.script._AD.NewShowAdFailed();
    }
    /// <summary>
    /// 隐藏Banner广告
    /// </summary>
    public void HideBannerAds()
    {

    }
    /// <summary>
    /// 销毁Banner广告
    /// </summary>
    public void DestroyBanner()
    {

    }
    /// <summary>
    /// 加载插屏广告
    /// </summary>
    public void FetchInterstitialAds()
    {
        PreloadInterstitialAd();
    }
    /// <summary>
    /// 预加载插屏广告
    /// </summary>
    public void PreloadInterstitialAd()
    {

    }
    /// <summary>
    /// 插屏广告是否创建
    /// </summary>
    public bool IsReadyInterstitialAd()
    {
        return true;
    }
    /// <summary>
    /// 播放插屏广告
    /// </summary>
    public void ShowInterstitialAds()
    {
        // The click event is logged before the show call, so it is counted even when no
        // interstitial appears.
        Umeng.Analytics.Event("inter_ads_click", "inter");





        AndroidSDK.Instance.ShowInterstitial();
    }
    /// <summary>
    /// 激励视频广告是否创建
    /// </summary>
    public bool IsReadyIncentivizeAds(string VideoAdBlockId)
    {
        return true;
    }


    public delegate void OnCallBack();
    /// <summary>
    /// Both callbacks stay set after use, and each ShowIncentivizeAds call replaces them, so only
    /// the latest request's callbacks run.
    /// </summary>
    private OnCallBack rewardVideoCallBack;
    private OnCallBack rewardVideoFail;

    public void GetReward(string s)
    {
        if( rewardVideoCallBack != null)
        {
            rewardVideoCallBack();
        }

    }

    public void VideoFail(string s)
    {
        // The notice is activated before the null check, so the player sees it even when the
        // request passed a null cancelFun.
        adFail_Notice.SetActive(true);
        if (rewardVideoFail != null)
        {
            rewardVideoFail();
        }
    }

    /// <summary>
    /// 播放激励视频广告
    /// </summary>
    public void ShowIncentivizeAds(OnCallBack rewardFun, OnCallBack cancelFun, string VideoAdBlockId)
    {
        // Both callbacks are stored before the video starts so that the result arriving through
        // GetReward or VideoFail finds them.
        rewardVideoCallBack = rewardFun;
        rewardVideoFail = cancelFun;
        AndroidSDK.Instance.ShowRewardVideo();
    }
    #endregion
}
