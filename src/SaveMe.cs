/*
 * Shows a paid revive offer. On enable it prices the revive from how many revives have been
 * bought, and goes straight to game over if the player has too few coins. ButtonSave pays, saves
 * the coins and takes a Revice object from the pool at the player's saved position.
 * Clock_Count_Down gives up and shows game over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SaveMe : MonoBehaviour
{
	public Button Bt_Save;
	public Text Txt_Coin;
	public Image Time_CountDown;
	public GameObject Panel_Gameover;

	private float SpeedCountDown;
	private int Coin_Revival;

	public static SaveMe Instance;
	public static SaveMe GetInstance
	{
		get{ return Instance; }
	}

	/// <summary>
	/// Static, so the revive count survives the panel being disabled. It rises with each purchase
	/// and returns to 1 only in Clock_Count_Down.
	/// </summary>
	public static int Index = 1;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		ShowPanelSaveMe ();
    }

    public void Clock_Count_Down()
    {
        gameObject.SetActive(false);
        Panel_Gameover.SetActive(true);
        Index = 1;
    }

    IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}

	public void ButtonSave()
	{
		Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Revival);
		Index++;
		int Coin = (int)BattleManager.Instance.playerInfo.coin - Coin_Revival;
		BattleManager.Instance.playerInfo.coin = Coin;
		Profile.Instance.SaveCoin ((int)BattleManager.Instance.playerInfo.coin);
		gameObject.SetActive (false);
		Singleton<PoolManager>.Instance.GetFreeObject("Revice",PlayerController.Instance.PosPlayerTemp, true);
	}

	int GetInfo_CoinRevival()
	{
		// Index 1 costs 200, index 3 costs 1000, and any index past 9 stays at 5000.
		int[] arr = {200, 500, 1000, 1500, 2000, 2500, 3000, 4000, 5000};
		if (Index > arr.Length) {
			return arr[arr.Length -1];
		} else {
			return arr[Index -1];	
		}
	}

    void ShowPanelSaveMe()
    {
		FunctionButtonBack.Instance.CheckStateInGame();
        Coin_Revival = GetInfo_CoinRevival();
        if ((int)BattleManager.Instance.playerInfo.coin < Coin_Revival)
        {
            gameObject.SetActive(false);
            Panel_Gameover.SetActive(true);
        }
        else
        {
            Txt_Coin.text = Coin_Revival.ToString();
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.ClockCountDown);
        }
    }
}
