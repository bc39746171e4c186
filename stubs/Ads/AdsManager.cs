// Stand-in for the ad mediation plug-in's AdsManager: no ad is shown, nothing is paid and no network
// is used; each call is reported on standard output with the network and the ID it would use.
using UnityEngine;

public class AdsManager
{
    static AdsManager shared;
    public string admobBannerID, admobIntertitialID, LeadboltApiKey, UnityAdsId, HeyzapPublisherID;
    public bool showBannerAtTop;

    public static AdsManager SharedObject()
    {
        if (shared == null) shared = new AdsManager();
        return shared;
    }

    public void Initialize()
    {
        Report("Initialize", "AdMob " + admobBannerID + " " + admobIntertitialID + ", Leadbolt " + LeadboltApiKey + ", Unity Ads " + UnityAdsId + ", Heyzap " + HeyzapPublisherID);
    }

    public void ShowBanner() { Report("ShowBanner", "AdMob " + admobBannerID + (showBannerAtTop ? " at the top" : " at the bottom")); }
    public void HideBanner() { Report("HideBanner", "AdMob " + admobBannerID); }
    public void ShowAdmobInterstitial() { Report("ShowAdmobInterstitial", "AdMob " + admobIntertitialID); }
    public void HideAdmobInterstitial() { Report("HideAdmobInterstitial", "AdMob " + admobIntertitialID); }
    public void ShowChartboostInterstitial() { Report("ShowChartboostInterstitial", "Chartboost"); }
    public void ShowLeadboltInterstitial() { Report("ShowLeadboltInterstitial", "Leadbolt " + LeadboltApiKey); }
    public void ShowHeyzapInterstitial() { Report("ShowHeyzapInterstitial", "Heyzap " + HeyzapPublisherID); }
    public void ShowUnityADS() { Report("ShowUnityADS", "Unity Ads " + UnityAdsId); }

    static void Report(string call, string network) { Debug.Report("AdsManager." + call + ": " + network); }
}
