using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    const string Store = "https://play.google.com/store/apps/developer?id=Example+Studio";

    [Fact]
    public void Splash_LoadsMenuAfterTwoSecondsOrOnClick_EscapeQuits()
    {
        // Waiting 1.9 seconds keeps the splash up. Another 0.2 seconds, 2.1 in total, passes the
        // two-second mark and MainMenu loads.
        Load(0);
        Run("wait 1.9");
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Load(0);
        // A click skips the timer. Index 1 is the scene that the first block identifies by the
        // name MainMenu.
        Run("click 640 360", "wait 0");
        Assert.Equal(1, Application.loadedLevel);

        Load(0);
        Run("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuStart_RequestsAds_SavesSoundAndMusicOn()
    {
        Load(1);
        Assert.Equal(1, Reports("AdsManager.ShowBanner"));
        Assert.Equal(1, Reports("AdsManager.ShowAdmobInterstitial"));
        // The preferences file holds one line per key, with a tab between key and value.
        Assert.Equal(new[] { "MusicOn\tTrue", "SoundOn\tTrue" }, File.ReadAllLines(PlayerPrefs.path));
        Assert.Equal(1f, AudioListener.volume);

        // When MusicOn is saved as False before the load, the menu mutes by setting volume to 0,
        // not by pausing.
        PlayerPrefs.SetString("MusicOn", "False");
        Load(1);
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void Play_ShowsLoadingIndicator_ThenLoadsLevel01()
    {
        Load(1);
        Run("click 1000 650");
        Assert.Equal(1, Reports("Handheld.StartActivityIndicator: Large"));
        Run("wait 0");
        Assert.Equal("Level01", Application.loadedLevelName);
    }

    [Fact]
    public void Settings_SwitchesFlipAndAreSaved_OkOrEscapeClose()
    {
        Load(1);
        // The first click opens settings, and the next two flip both switches to False. The pause
        // state and the file change at once, before the dialog closes.
        Run("click 150 500", "click 800 320", "click 800 470");
        Assert.True(Drawn("settingtex"));
        Assert.True(AudioListener.pause);
        Assert.Equal(new[] { "MusicOn\tFalse", "SoundOn\tFalse" }, File.ReadAllLines(PlayerPrefs.path));

        // The second click on 800 470 brings music back to True and unpauses the listener. The
        // click at 1000 140 is OK and returns to the logo.
        Run("click 800 470", "click 1000 140", "wait 0");
        Assert.False(AudioListener.pause);
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.True(Drawn("Logo"));

        Run("click 150 500", "key Escape");
        Assert.True(Drawn("Logo"));
        // Escape closes settings without setting the menu's quit flag.
        Assert.False(Mainmeu.isQuit);

        PlayerPrefs.SetString("MusicOn", "False");
        Load(1);
        // The load starts at volume 0, and flipping the music switch restores volume 1.
        Run("click 150 500", "click 800 470");
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void Help_ShowsPicture_BackOrEscapeReturns()
    {
        Load(1);
        Run("click 500 500");
        Assert.True(Drawn("helptex"));
        Run("click 250 640", "wait 0");
        Assert.False(Drawn("helptex"));
        Assert.True(Drawn("Logo"));

        Run("click 500 500", "key Escape");
        Assert.False(Drawn("helptex"));
    }

    [Fact]
    public void QuitDialog_EscapeToggles_NoCloses_YesQuits()
    {
        Load(1);
        Run("key Escape");
        Assert.True(Drawn("texQuit"));
        Assert.Equal(1, Reports("AdsManager.ShowUnityADS"));
        Run("click 800 380", "wait 0");
        Assert.True(Drawn("Logo"));
        Assert.False(Engine.quit);

        // Escape reopens the dialog, and 450 380 is the Yes button. The No button at 800 380 left
        // the quit flag unset.
        Run("key Escape", "click 450 380");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MoreGamesAndShare_GiveTheStoreAddress_AMissedClickDoesNothing()
    {
        Load(1);
        // The clicks are more games, then share, then a miss in the top-right corner. The miss
        // must neither change the scene nor report anything.
        Run("click 500 650", "click 150 650", "click 1200 20", "wait 0");
        Assert.Equal(1, Reports("Application.OpenURL: " + Store));
        // The share report carries other text before the address, so only its prefix and suffix
        // are matched.
        Assert.Single(Debug.reports, r => r.StartsWith("SocialNetworks.ShareURL: ") && r.EndsWith(" " + Store));
        Assert.True(Drawn("Logo"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void AdMediation_ConfiguresAds_EachHandlerReachesItsNetwork()
    {
        Load(0);
        Assert.Equal(1, Reports("HeyzapAds.start: YOUR_HEYZAP_PUBLISHER_ID"));
        Assert.Equal(1, Reports("AdsManager.Initialize: AdMob YOUR_ADMOB_BANNER_ID YOUR_ADMOB_INTERSTITIAL_ID, Leadbolt YOUR_LEADBOLT_API_KEY, Unity Ads YOUR_UNITY_ADS_GAME_ID"));
        string[,] calls =
        {
            { "MediationAD", "HeyzapAds.showMediationTestSuite: YOUR_HEYZAP_PUBLISHER_ID" },
            { "InterstitialAD", "HZInterstitialAd.show: YOUR_HEYZAP_PUBLISHER_ID" },
            { "Mediationbanner", "HZBannerAd.ShowWithOptions: YOUR_HEYZAP_PUBLISHER_ID at the top" },
            { "HideMediationbanner", "HZBannerAd.hide" },
            { "AdmobInterstital", "AdsManager.ShowAdmobInterstitial: AdMob YOUR_ADMOB_INTERSTITIAL_ID" },
            { "HideAdmobInterstitial", "AdsManager.HideAdmobInterstitial" },
            { "Admobbanner", "AdsManager.ShowBanner: AdMob YOUR_ADMOB_BANNER_ID at the top" },
            { "HideAdmobbanner", "AdsManager.HideBanner" },
            { "ChartboostInterstital", "AdsManager.ShowChartboostInterstitial" },
            { "LeadboltInterstital", "AdsManager.ShowLeadboltInterstitial: Leadbolt YOUR_LEADBOLT_API_KEY" },
            { "HeyzapInterstital", "AdsManager.ShowHeyzapInterstitial: Heyzap YOUR_HEYZAP_PUBLISHER_ID" },
            { "unityAd", "AdsManager.ShowUnityADS: Unity Ads YOUR_UNITY_ADS_GAME_ID" },
        };
        // Each row pairs a message sent to the Ads object with the report it must produce exactly
        // once. The check runs right after each send.
        for (int i = 0; i < calls.GetLength(0); i++)
        {
            Run("send Ads " + calls[i, 0]);
            Assert.Equal(1, Reports(calls[i, 1]));
        }
    }
}
