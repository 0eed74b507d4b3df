// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): a plain local stand-in with only the
// members the game's scripts call. Loads succeed; nothing shows. The SDK's enums (Gender,
// AdPosition) stay in the game's src folder, so they are taken here as plain enums.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Enum gender) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, Enum position) { }

        public void LoadAd(AdRequest request) { }
        public void Show() { }
        public void Hide() { }
        public void Destroy() { }
    }

    public class InterstitialAd
    {
        bool m_Loaded;

        public InterstitialAd(string adUnitId) { }

        /// <summary>Nothing shows here, so no ad is ever closed and a handler is not kept.</summary>
        public event EventHandler<EventArgs> OnAdClosed { add { } remove { } }

        public void LoadAd(AdRequest request) { m_Loaded = true; }
        public bool IsLoaded() { return m_Loaded; }
        public void Show() { }
        public void Destroy() { m_Loaded = false; }
    }
}
