/*
 * Starts the AdMob, Unity Ads, Heyzap, StartApp and AppLovin SDKs when the component starts, shows
 * an AdMob banner at the bottom and preloads interstitials. Each public method shows one network's
 * ad; the AdMob, StartApp and AppLovin ones then request the next ad so a later call has one
 * ready.
 */
using UnityEngine;
using admob;
using UnityEngine.Advertisements;
using StartApp;
public class AdsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
       
       
        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        // The banner is placed at bottom centre with a zero offset.
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
        admob.Admob.Instance().loadInterstitial();
        //Start Unity
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        //Start Heyzap
        global::Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", global::Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        global::Heyzap.HZInterstitialAd.Fetch();
        // start StartApp
        StartAppWrapper.init();
        StartAppWrapper.loadAd();
        //Start Applovin
        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();


    }
	
	// Update is called once per frame
	void Update () {
       
    }


    public void AdmobInter()
    {
        // Showing comes first and loading second, so the following call finds a fresh
        // interstitial.
        admob.Admob.Instance().showInterstitial();
        admob.Admob.Instance().loadInterstitial();
      


    }

    public void Unity()
    {
        Advertisement.Show();

    }

    public void Heyzap()
    {
        global::Heyzap.HZInterstitialAd.Show();

    }
    public void StartApp()
    {

        StartAppWrapper.showAd();
        StartAppWrapper.loadAd();
    }
    public void Applovin()
    {

        AppLovin.ShowInterstitial();
        AppLovin.PreloadInterstitial();

    }
}
