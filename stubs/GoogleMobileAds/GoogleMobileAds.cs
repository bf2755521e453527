// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): every ad loads at once and
// each step is printed. An interstitial's Show shows it and uses it up; Destroy drops an
// interstitial or takes a banner off the screen.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public readonly int Width, Height;
        public AdSize(int width, int height) { Width = width; Height = height; }
        public override string ToString() => Width + "x" + Height;
    }

    public class AdRequest
    {
        public readonly List<string> TestDevices = new List<string>();

        public class Builder
        {
            private readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                request.TestDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        /// <summary>
        /// Only prints, where the plug-in's banner appears on screen once it has loaded.
        /// </summary>
        public void LoadAd(AdRequest request) => Console.WriteLine("Ads: banner " + adUnitId + " (" + size + ") loaded at the " + position);

        public void Destroy() => Console.WriteLine("Ads: banner " + adUnitId + " destroyed");
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        /// <summary>
        /// Loads at once, with no network request, and ignores the request. The plug-in loads
        /// asynchronously and reports the outcome through events.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("Ads: interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("Ads: interstitial " + adUnitId + " shown");
        }

        public void Destroy()
        {
            loaded = false;
            Console.WriteLine("Ads: interstitial " + adUnitId + " destroyed");
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
