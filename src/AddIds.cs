/*
 * Holds ad network identifiers as static members: the two Chartboost values are compile-time
 * constants, while the AdMob, Unity Ads and AdColony values are static strings that can be
 * reassigned at run time.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AddIds : MonoBehaviour {

    public const string ChartbostAppIdAndroid = "YOUR_CHARTBOOST_APP_ID";
    public const string ChartboostAppSignatureAndroid = "YOUR_CHARTBOOST_APP_SIGNATURE";

    public static string AdmobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    public static string AdmobBannerId = "YOUR_ADMOB_BANNER_ID";
    public static string AdmobappID = "YOUR_ADMOB_APP_ID";

    public static string UnityAdId = "YOUR_UNITY_ADS_GAME_ID";

    //ADCOLONY IDS
    public static string AdcolonyAppID = "YOUR_ADCOLONY_APP_ID";
    public static string AdcolonyZoneID = "YOUR_ADCOLONY_ZONE_ID";
}
