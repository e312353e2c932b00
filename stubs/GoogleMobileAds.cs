// Stand-in for Google Mobile Ads for Unity (GoogleMobileAds.Api): no ad service is reached; an
// interstitial loads at once and showing it is printed and counted.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine($"[ads] initialized {appId}");
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        /// <summary>How many interstitials have been shown in this process.</summary>
        public static int shownCount;

        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        public void Show()
        {
            shownCount++;
            Console.WriteLine($"[ads] interstitial {adUnitId} shown");
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
