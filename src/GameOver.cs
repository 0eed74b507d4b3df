using UnityEngine;

/// <summary>
/// Game over panel. Showing it ends the run: the high score is kept when beaten and the best score
/// is reported to the leaderboard.
/// </summary>
public class GameOver : MonoBehaviour
{
    public static GameOver Instance;

    public GameObject PanelRateGame;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        PlayerInfo playerInfo = BattleManager.Instance.playerInfo;
        int score = (int)playerInfo.score;
        if (score > playerInfo.highScore)
        {
            playerInfo.SetHighScore(score);
        }
        Singleton<GPGSManager>.Instance.ReportScore(playerInfo.highScore);
        FunctionButtonBack.Instance.CheckStateInGame();
    }

    public void BtnBack()
    {
        BattleManager.Instance.ResetAll();
        Loading.Instance.ShowLoading("MainMenu");
    }

    public void HidePanelRateGame()
    {
        PanelRateGame.SetActive(false);
        FunctionButtonBack.Instance.CheckStateInGame();
    }
}
