// Stand-in for the ad networks (AdMob, AppLovin, Unity Ads, Chartboost): no ad is shown; each call
// prints one line naming the network and its id from AddIds. Compiled with src/.
using System;
using System.Collections;

namespace GoogleMobileAds.Api { }

namespace UnityEngine.Advertisements { }

public class adstest
{
    public static readonly adstest Instance = new adstest();

    static void Say(string line) => Console.WriteLine("ad: " + line);

    public void InitGoogleAdsSDK() => Say("AdMob init " + AddIds.AdmobappID);
    public void ShowAdmobBanner() => Say("AdMob banner shown " + AddIds.AdmobBannerId);
    public void HideBannerAd() => Say("AdMob banner hidden " + AddIds.AdmobBannerId);
    public void initAdmobInterstitial() => Say("AdMob interstitial loaded " + AddIds.AdmobInterstitialId);
    public void ShowAdmobInterstitial() => Say("AdMob interstitial shown " + AddIds.AdmobInterstitialId);
    public void Init_AppLovin_SDK() => Say("AppLovin init");
    public void Show_Applovin_interstitial() => Say("AppLovin interstitial shown");
    public void Initunity_videoAd() => Say("Unity Ads init " + AddIds.UnityAdId);
    public void InitChartBoost() => Say("Chartboost init " + AddIds.ChartbostAppIdAndroid);
    public void ShowChartBoost() => Say("Chartboost interstitial shown " + AddIds.ChartbostAppIdAndroid);

    public IEnumerator Show_unity_videoAd()
    {
        Say("Unity Ads video shown " + AddIds.UnityAdId);
        yield break;
    }
}
