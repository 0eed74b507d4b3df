/*
 * Drives the main menu scene. Awake caps the frame rate and publishes the static Instance. Start
 * resets time, opens the main panel, initializes the battle, pool and loading singletons, starts
 * music, cheat detection and sign-in, and checks the first-run tutorial. Button handlers mostly
 * switch panels with SetActive and then call PlaySoundClick, which plays a click and asks
 * FunctionButtonBack to recheck its state. Cheat detection only raises m_HackingCheat, and Update
 * turns that flag into a notice and a delayed ExitGame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.Detectors;
using IAPGame;
[PrefabAttribute("UIMainMenu")]
public class MainMenu : Singleton<MainMenu>
{
    public GoogleAnalyticsV4 googleAnalytics; 
    public GameObject PanelMainMenu;
    public GameObject PanelSetting;
    public GameObject Upgrade;
    public GameObject PanelAbout;
    public GameObject PanelShop;
    public GameObject PanelNotifyInfo;
    public GameObject PanelPaintShop;
    public GameObject Intro;
    public GameObject PanelRoadShop;
    public Animator AniNotEnough;
    public GameObject PanelFill;
    public GameObject Tutorial;

    /// <summary>
    /// Only ever set to true, by the detector callback, so once raised the notice path in Update
    /// runs on every later frame.
    /// </summary>
    private bool m_HackingCheat = false;

    /// <summary>
    /// Assigned in Awake; UIShopIAP reaches googleAnalytics through it.
    /// </summary>
    public static MainMenu Instance = null;
    void OnCheaterDetected()
    {
        m_HackingCheat = true;
    }
    void Update()
    {
        if (m_HackingCheat)
        {
            // The NotifyInfo sits on the first child of PanelNotifyInfo. With isShowPopUp true,
            // SetInfo activates the panel itself, and the last argument hides the coin text.
            NotifyInfo notifyInfo = PanelNotifyInfo.transform.GetChild(0).GetComponent<NotifyInfo>();
            notifyInfo.SetInfo("Cheater Detected", 0, "Quit game affter 3s.", true, false);
            notifyInfo.ShowNotifyInfo();
            // Invoke counts scaled time, so ExitGame runs 3 seconds later as the notice says,
            // provided timeScale stays at 1.
            Invoke("ExitGame", 3f);
        }
    }
    void Awake()
    {
        // vSync is switched off first, since Unity ignores targetFrameRate while vSyncCount is
        // nonzero.
        SettingProject();
        Instance = this;
    }
    void Start()
    {
        // Time.timeScale survives scene loads, so it is put back to 1 before the menu runs.
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Puts every panel listed in ShowMainMenu into a known state: only the main panel on and
        // the rest off.
        ShowMainMenu();
        BattleManager.Instance.Init();
        Singleton<PoolManager>.Instance.ResetAll();
        Singleton<Loading>.Instance.Init();
		Singleton<SoundManager>.Instance.PlayMusic(SoundType.MainMenu , true);

        // Both detectors report through OnCheaterDetected, which only sets the flag; the UI work
        // waits for Update.
        ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
        SpeedHackDetector.StartDetection(OnCheaterDetected);

        Singleton<GPGSManager>.Instance.SignIn();
        CheckTutorial();
    }

    public void ShowRoadShop()
    {
        PanelRoadShop.SetActive(true);
        PlaySoundClick();
    }

    public void CloseAbout()
    {
        Intro.SetActive(false);
        // About is faded out through its Animator rather than deactivated, while Intro is hidden
        // at once.
        PanelAbout.GetComponent<Animator>().Play("FadeOut");
        PlaySoundClick();
    }
    public void ShowAbout()
    {
        Intro.SetActive(true);
        PanelAbout.SetActive(true);
        PlaySoundClick();
    }
    public void LoadLevel(string sceneName)
    {
        // PanelFill is optional; when it is null the overlay is skipped and loading still starts.
        if (PanelFill != null)
        {
            PanelFill.SetActive(true);
        }
        Singleton<Loading>.Instance.ShowLoading(sceneName);
        PlaySoundClick();
        GAMainMenu("LoadScene", sceneName);
    }
    public void BtnShowRate()
    {
        PlaySoundClick();
        Application.OpenURL("market://details?id=com.pelvotec.dev.riotroadfightfull");
        GAMainMenu("MainMenu", "BtnShowRate");
    }
    public void ShowMainMenu()
    {
        // Turns the main panel on and every sub-panel off in one pass, then shows the banner ad.
        PanelMainMenu.SetActive(true);
        PanelSetting.SetActive(false);
        Upgrade.SetActive(false);
        PanelAbout.SetActive(false);
        PanelShop.SetActive(false);
        PanelNotifyInfo.SetActive(false);
        PanelPaintShop.SetActive(false);
        PanelRoadShop.SetActive(false);
        Plugin.AdmobController.instance.showBanner();
        PlaySoundClick();
    }
    public void ShowSetting()
    {
        // Settings and Upgrade replace each other; ShowUpgrade does the reverse.
        PanelSetting.SetActive(true);
        Upgrade.SetActive(false);
        PlaySoundClick();
    }
    public void ShowLeaderboard()
    {
        Plugin.GameServiceController.instance.ShowLeaderboard();
        PlaySoundClick();
    }
    public void ExitGame()
    {
        PlaySoundClick();
        Application.Quit();
        GAMainMenu("MainMenu", "ExitGame");
    }
    public void ShowUpgrade()
    {
        PanelSetting.SetActive(false);
        Upgrade.SetActive(true);
        PlaySoundClick();
        GAMainMenu("MainMenu", "ShowUpgrade");
    }

    #region Shop

    public void ShowShopIAP()
    {
        PanelShop.SetActive(true);
        PlaySoundClick();
    }
    public void CloseShopIAP()
    {
        // The shop is closed through the EffectPanel on its first child rather than by
        // deactivating PanelShop directly.
        PanelShop.transform.GetChild(0).GetComponent<EffectPanel>().BtnClose(SoundType.Click);
        PlaySoundClick();
    }
    #endregion



    #region FaceBook

    public void LoginFB()
    {
        FacebookManager.Instance.LoginFB();
    }
    public void ShareFB()
    {
        FacebookManager.Instance.ShareFB();
    }

    #endregion

    #region Sound
    void PlaySoundClick()
    {
        // Handlers that change panels do so before calling this, so CheckState runs after the new
        // panel state is in place.
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Click);
        FunctionButtonBack.Instance.CheckState();
    }
    #endregion

    public void ButtonBackNotEnough()
    {
        AniNotEnough.Play("Hide");
    }

    private void SettingProject()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }
    private void CheckTutorial()
    {
        // The key is written on the first check and never removed here, so Tutorial appears only
        // on a launch where the key is absent.
        if (!PlayerPrefs.HasKey("TutorialMenu"))
        {
            PlayerPrefs.SetInt("TutorialMenu", 1);
            Tutorial.SetActive(true);
        }
    }

    public LeaderBoard leaderboard;

    public GameObject Panel_Login;

    public void ButtonShowLeaderboard()
    {
        // Unlike ShowLeaderboard, this checks login first and falls back to Panel_Login. That
        // panel's ActionLogin hides it and then starts the login.
        if (Plugin.GameServiceController.instance.isLogin) {
            Plugin.GameServiceController.instance.ShowLeaderboard();
        } else {
            Panel_Login.SetActive(true);
        }
    }

    public void ActionLogin()
    {
        Panel_Login.SetActive(false);
        Plugin.GameServiceController.instance.Login();
    }

    public void Action_Close_Panel_Login()
    {
        Panel_Login.SetActive(false);
    }

	public void ButtonMoreGame()
	{
		PlaySoundClick ();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789");
	}

	public void ButtonShowVideo()
	{
		PlaySoundClick();
		UnityAdsControl.instance.ShowUnityAds();
	}

    public void GAMainMenu(string action, string label)
    {
    }
}
