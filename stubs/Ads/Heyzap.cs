// Stand-in for the Heyzap ads SDK: no ad is shown and no network is used; each call is reported on
// standard output with the publisher ID and the position it was given.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static string publisherId;

        public static void start(string publisher_id, int options)
        {
            publisherId = publisher_id;
            Debug.Report("HeyzapAds.start: " + publisher_id + " flags " + options);
        }

        public static void showMediationTestSuite() { Debug.Report("HeyzapAds.showMediationTestSuite: " + publisherId); }
    }

    public static class HZInterstitialAd
    {
        public static void show() { Debug.Report("HZInterstitialAd.show: " + HeyzapAds.publisherId); }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public string Position = "bottom";
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions showOptions) { Debug.Report("HZBannerAd.ShowWithOptions: " + HeyzapAds.publisherId + " at the " + showOptions.Position); }
        public static void hide() { Debug.Report("HZBannerAd.hide: " + HeyzapAds.publisherId); }
    }
}
