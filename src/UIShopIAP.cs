/*
 * Runs the coin shop panel. Update shows the current coins and shows the video button only while
 * ads report a ready video, skipping either field if it is unset. Each pack button asks
 * IAPController to buy a fixed product ID. GALogButtonPack logs the click with the name and coin
 * amount of listProducts[i], so i must be a valid index into that list.
 */
using UnityEngine;
using UnityEngine.UI;
using IAPGame;
public class UIShopIAP : MonoBehaviour {
    public Text TxtCoin;
    public GameObject btnVideoView;
    void Update()
    {
        if (TxtCoin != null)
        {
            TxtCoin.text = BattleManager.Instance.playerInfo.coin.ToString();
        }

        if (btnVideoView != null)
        {   
			btnVideoView.SetActive(UnityAdsControl.instance.isReadyAdsVideo());
        }
    }
    //pack 01
    public void ButtonPack01()
    {
        IAPController.Instance.BuyProductID("Pack1");

    }
    //pack 02
    public void ButtonPack02()
    {
        IAPController.Instance.BuyProductID("Pack2");
    }
    //pack 03
    public void ButtonPack03()
    {
        IAPController.Instance.BuyProductID("Pack3");
    }
    //pack 04
    public void ButtonPack04()
    {
        IAPController.Instance.BuyProductID("Pack4");

    }
    public void GALogButtonPack(int i)
    {
        MainMenu.Instance.googleAnalytics.LogEvent("Click", "IAPShop", IAPController.Instance.listProducts[i].name, IAPController.Instance.listProducts[i].receiveCoin);
    }
}
