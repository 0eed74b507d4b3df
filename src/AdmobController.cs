/*
 * Keeps a single bottom banner view built from BannerId. The view is created, and its one ad
 * request made, on the first showBanner; later calls only show it again. hideBanner does nothing
 * until a banner exists.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace Plugin
{
    /// <summary>
    /// The banner ad shown on the menus and hidden during a run.
    /// </summary>
    [Prefab("AdmobController", true)]
    public class AdmobController : Singleton<AdmobController>
    {
        /// <summary>
        /// Lower-case alias that returns the Singleton base's Instance.
        /// </summary>
        public static AdmobController instance
        {
            get { return Instance; }
        }

        public string BannerId = string.Empty;

        private BannerView m_BannerView;

        public void showBanner()
        {
            // The view is created only once, so each controller requests an ad at most once.
            if (m_BannerView == null)
            {
                m_BannerView = new BannerView(BannerId, AdSize.Banner, AdPosition.Bottom);
                m_BannerView.LoadAd(new AdRequest.Builder().Build());
            }
            m_BannerView.Show();
        }

        public void hideBanner()
        {
            // Guard for hideBanner being called before any showBanner.
            if (m_BannerView != null)
            {
                m_BannerView.Hide();
            }
        }
    }
}
