// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): a plain local stand-in. Loads succeed;
// show and hide record whether the ad is visible. The SDK's enums (Gender, AdPosition) stay in the
// game's src folder, so they are taken here as plain enums.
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
        public bool IsLoaded { get; private set; }
        public bool IsVisible { get; private set; }

        public BannerView(string adUnitId, AdSize size, Enum position) { }

        public void LoadAd(AdRequest request) { IsLoaded = true; }
        public void Show() { IsVisible = true; }
        public void Hide() { IsVisible = false; }
        public void Destroy() { IsVisible = IsLoaded = false; }
    }

    public class InterstitialAd
    {
        bool m_Loaded;

        public bool IsVisible { get; private set; }

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { m_Loaded = true; }
        public bool IsLoaded() { return m_Loaded; }
        public void Show() { IsVisible = m_Loaded; }
        public void Destroy() { IsVisible = m_Loaded = false; }
    }
}
