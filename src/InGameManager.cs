/*
 * Holds references to the in-game panels and switches between them. Awake publishes the static
 * Instance. Start shows the HUD and hides game over and the pause panel's parent. ShowGamePause
 * brings that parent back, sets the pause flag, stops scaled time and pauses audio. Leaving the
 * app opens the pause menu unless the game is already paused.
 */
using UnityEngine;
using System.Collections;

[Prefab("InGameManager", false)]
public class InGameManager : Singleton<InGameManager>
{
    public GameHud PanelGameHud;
    public GameOver PanelGameOver;
    public GamePause PanelGamePause;
    public NotifyInfo PanelNotifyInfo;
    public Animator AnimPause;
    public BossRemindFriendly PanelBossRemindFriendly;
    public GameObject Tutorial;

    /// <summary>
    /// Panel save me
    /// </summary>
    public GameObject PanelSaveMe;
    public static InGameManager Instance;

    void Awake()
    {
        Instance = this;

    }

    void Start()
    {
        PanelGameHud.gameObject.SetActive(true);
        PanelGameOver.gameObject.SetActive(false);
        // The pause panel's parent is hidden here; ShowGamePause reactivates that same parent.
        PanelGamePause.transform.parent.gameObject.SetActive(false);
    }

    void ExecuteGameOver()
    {
        PanelGameOver.gameObject.SetActive(true);
        Time.timeScale = 0;
    }


    public void ShowGameOver()
    {
        // Setting IsPause first means OnApplicationPause won't also open the pause menu during the
        // game-over wait.
        BattleManager.Instance.IsPause = true;
        StartCoroutine(DelayGameOver());
    }

    public void ShowGamePause()
    {
        PanelGamePause.transform.parent.gameObject.SetActive(true);
        BattleManager.Instance.IsPause = true;
        // A time scale of 0 freezes scaled time, so waits during the pause must use real time.
        Time.timeScale = 0;
        SoundManager.Instance.PlayOnShoot(SoundType.Pause);

        SoundManager.Instance.PauseMusic();
        SoundManager.Instance.PauseSoundLoop();
		FunctionButtonBack.Instance.CheckStateInGame();
    }

    public void HideGamePause()
    {
        AnimPause.Play("Resume");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && !BattleManager.Instance.IsPause)
        {
            if (pauseStatus)
            {
                ShowGamePause();
            }
        }
    }

    /// <summary>
    /// Game-over wait, used because ShowGamePause could not handle game over.
    /// </summary>
    public IEnumerator DelayGameOver()
    {
        yield return StartCoroutine(WaitForRealTime(1f));
    }

    public static IEnumerator WaitForRealTime(float delay)
    {
        // Measured on the unscaled clock, so a delay of 1 ends one wall-clock second later even
        // while the time scale is 0.
        float pauseEndTime = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
    }

    public void HideTutorialPlay()
    {
        // Passes a null event to the player's pointer-down handler before hiding the tutorial,
        // starting enemy spawning and setting the player to play.
        PlayerController.Instance.OnPointerDown(null);
        Tutorial.SetActive(false);
        EnemyGenerator.Instance.Init();
        PlayerController.Instance.IsPlay = true;
    }

    /// <summary>
    /// Show_Save_Me
    /// </summary>
    public void Show_Save_Me()
    {
        PanelSaveMe.SetActive(true);
    }
}
