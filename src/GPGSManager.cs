/*
 * Handles Google Play Games sign-in, leaderboard scores and Google Mobile Ads through one
 * singleton. SignIn configures and activates the Play Games platform and authenticates the local
 * user, and the recorded outcome gates score reporting and the leaderboard. Banners and
 * interstitials both load with the request built by CreateAdRequest. An interstitial is shown only
 * once the call count reaches three and an ad is loaded. Closing an interstitial destroys it and
 * loads a fresh one, while the other ad handlers only log events.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds.Api;

[Prefab("GPGSManager", true)]
public class GPGSManager : Singleton<GPGSManager>
{
    string m_BannerId = string.Empty;
    string m_InterstitialId = string.Empty;
    string m_LeaderboardId = GPGS.leaderboard_high_score;

    BannerView m_BannerView;
    InterstitialAd m_Interstitial;

    /// <summary>
    /// Counts ShowInterstitial calls since the last shown ad. It is reset only when an ad is
    /// actually shown.
    /// </summary>
    int m_CounterInterstitial;

    /// <summary>
    /// Set by SignInCallback. It stays false until authentication succeeds and becomes false again
    /// after a failed attempt.
    /// </summary>
    bool m_IsSignedIn;

    void Start()
    {
        m_CounterInterstitial = 0;
    }

    #region sign in

    public void SignIn()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames()
        .Build();
        // The configuration must be installed before Activate so the activated platform supports
        // saved games.
        PlayGamesPlatform.InitializeInstance(config);

        Debug.Log("Init GPGS");

        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Play Games platform. This will make it the default
        // implementation of Social.Active
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate(SignInCallback);
    }

    public bool IsSignIn()
    {
        return m_IsSignedIn;
    }

    private void SignInCallback(bool success)
    {
        Debug.Log("SignInCallback " + success);
        m_IsSignedIn = success;
    }

    public void ReportScore(int bestScore)
    {
        // When signed out the score is dropped, and nothing here queues it for later.
        if (!m_IsSignedIn)
        {
            return;
        }

        Social.ReportScore(bestScore, m_LeaderboardId, (bool success) =>
        {
            Debug.Log("ReportScore: " + success);
        });
    }

    public void ShowLeaderboard()
    {
        // When signed out this only starts sign-in. The leaderboard opens on a later call, after
        // SignInCallback has recorded success.
        if (!m_IsSignedIn)
        {
            SignIn();
            return;
        }

        PlayGamesPlatform.Instance.ShowLeaderboardUI(m_LeaderboardId);
    }
    #endregion

    #region ad
    /// <summary>
    /// Each call creates a new bottom banner and replaces the reference in m_BannerView.
    /// ShowBanner, HideBanner and Destroy need this to have run first.
    /// </summary>
    public void RequestBanner()
    {
        Debug.Log("RequestBanner");
        // Instantiate and load a banner ad.
        m_BannerView = new BannerView(m_BannerId, AdSize.Banner, AdPosition.Bottom);

        // Load the banner with the request.
        m_BannerView.LoadAd(CreateAdRequest());
    }

    public void RequestInterstitial()
    {
        Debug.Log("RequestInterstitial");

        // Initialize an InterstitialAd, releasing the previous one.
        if (m_Interstitial != null)
        {
            // The previous ad is destroyed before being replaced so its native resources are
            // released. The new ad then gets its own closed-handler subscription.
            m_Interstitial.Destroy();
        }
        m_Interstitial = new InterstitialAd(m_InterstitialId);
        // Closing the ad loads the next one.
        m_Interstitial.OnAdClosed += HandleInterstitialClosed;
        // Load the interstitial with the request.
        m_Interstitial.LoadAd(CreateAdRequest());
    }

    public AdRequest CreateAdRequest()
    {
        // Both ad types load with this one request, so targeting changes made here apply to
        // banners and interstitials alike.
        return new AdRequest.Builder()
        .AddKeyword("GAME")
        .SetGender(Gender.Male)
        .TagForChildDirectedTreatment(false)
        .AddExtra("color_bg", "9B30FF")
        .Build();
    }

    public void ShowInterstitial()
    {
        Debug.Log("ShowInterstitial");
        m_CounterInterstitial++;
        // Trace: calls one and two only raise the counter. On the third call a loaded ad is shown
        // and the counter returns to zero. If the ad is not loaded, the counter stays at three or
        // more, so the next call with a loaded ad shows it. RequestInterstitial must have run
        // first.
        if (m_CounterInterstitial >= 3 && m_Interstitial.IsLoaded())
        {
            m_CounterInterstitial = 0;
            m_Interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    public void RandomInterstitial()
    {
        // Range with int bounds excludes 20, giving 0 to 19. The ten odd values send about half
        // the calls to ShowInterstitial, which then applies its own counter.
        var roll = UnityEngine.Random.Range(0, 20);
        if (roll % 2 == 1)
        {
            GPGSManager.Instance.ShowInterstitial();
        }
    }

    public void ShowBanner()
    {
        m_BannerView.Show();
    }

    public void HideBanner()
    {
        m_BannerView.Hide();
    }
    #endregion
    /// <summary>
    /// Releases both native ads, so both must have been requested first.
    /// </summary>
    public void Destroy()
    {
        m_BannerView.Destroy();
        m_Interstitial.Destroy();
    }

    #region banner callback
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
    #endregion

    #region Interstitial callback
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        // Loading the next interstitial here keeps one ready for later ShowInterstitial calls.
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
    #endregion
}
