/*
 * Sets up ads at startup: Start starts the Heyzap SDK, then gives the shared AdsManager its banner
 * and interstitial IDs, banner placement and provider keys before calling Initialize. The public
 * methods are thin wrappers that call Heyzap directly or forward to the AdsManager singleton.
 */
using UnityEngine;

using Heyzap;
public class MediationADS : MonoBehaviour {

	AdsManager manager;
	// Use this for initialization
	void Start () {
		
		HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);

		// Cached only for setup, since each wrapper below fetches the singleton again.
		manager = AdsManager.SharedObject ();

		manager.admobBannerID = "YOUR_ADMOB_BANNER_ID";
		manager.showBannerAtTop = true;
		manager.admobIntertitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
		manager.LeadboltApiKey = "YOUR_LEADBOLT_API_KEY";
		manager.UnityAdsId = "YOUR_UNITY_ADS_GAME_ID";

		manager.HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
		
		// Called last, so every ID and key above is already set when it runs.
		manager.Initialize ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MediationAD()
	{
		// Opens Heyzap's test suite for checking the mediated networks.
		Heyzap.HeyzapAds.showMediationTestSuite ();
	}


	public void InterstitialAD () {
		
		
		
		Heyzap.HZInterstitialAd.show ();
		
		
		
	}

	public void Mediationbanner()
	{
		
		// Places the Heyzap banner at the top, matching showBannerAtTop set for AdsManager.
		Heyzap.HZBannerAd.ShowWithOptions(new HZBannerShowOptions {
			Position = HZBannerShowOptions.POSITION_TOP
		});

		

	}

	public void HideMediationbanner()
	{
		Heyzap.HZBannerAd.hide ();
	}

	public void AdmobInterstital()
	{
		AdsManager.SharedObject ().ShowAdmobInterstitial ();

	}

	public void HideAdmobInterstitial()
	{
		AdsManager.SharedObject ().HideAdmobInterstitial ();
	}

	public void Admobbanner()
	{
		AdsManager.SharedObject ().ShowBanner ();
	}
	public void HideAdmobbanner()
	{
		AdsManager.SharedObject().HideBanner ();
	}
	
	public void ChartboostInterstital()
	{
		AdsManager.SharedObject ().ShowChartboostInterstitial ();
	}

	public void LeadboltInterstital()
	{
		AdsManager.SharedObject ().ShowLeadboltInterstitial();
	}

	public void HeyzapInterstital()
	{
		AdsManager.SharedObject ().ShowHeyzapInterstitial ();
	}

	public void unityAd()
	{
		AdsManager.SharedObject ().ShowUnityADS();
		
	}


}
