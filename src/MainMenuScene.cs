/*
 * Handles the main menu buttons, each of which plays a click sound. Playbutton hides the banner
 * and loads scene index 1, Onyesclick quits, and Button_Rateus opens a market URI built from this
 * app's identifier. Start initializes the ad networks and scales the panel to full size over 1.5
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour {

    public AudioClip click;
    public RectTransform rectTransform;

    // Use this for initialization
    void Start ()
    {
        InitAllADs();

        LeanTween.scale(rectTransform, new Vector3(1,1,1), 1.5f);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public static bool IsgameStarted = false;
    public void MoreAppsLink()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
    }
    public void Playbutton()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
       adstest.Instance.HideBannerAd();
       Application.LoadLevel(1);
    }

    public void Onyesclick()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.Quit();
    }

    public void Button_Rateus()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.OpenURL("market://details?id=" + Application.identifier);

    }
	
   /// <summary>
   /// Initializes the Google ads SDK before requesting the banner, then sets up AppLovin, the AdMob
   /// interstitial, Unity video ads and Chartboost in that order.
   /// </summary>
   public static void InitAllADs()
	{
		adstest.Instance.InitGoogleAdsSDK ();
		adstest.Instance.ShowAdmobBanner ();
		
        adstest.Instance.ShowAdmobBanner();
		
		adstest.Instance.Init_AppLovin_SDK();
		
		adstest.Instance.initAdmobInterstitial();
		
		adstest.Instance.Initunity_videoAd ();
		
		adstest.Instance.InitChartBoost();
		
		
	}
}
