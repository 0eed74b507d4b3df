/*
 * Fills and shows a popup whose root is this component's parent. SetInfo writes the title, coin
 * and description, can show the popup and toggles the coin text, and BtnClose closes it through
 * the EffectPanel on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifyInfo : MonoBehaviour {
    public Text TxtTitle;
    public Text TxtCoin;
    public Text TxtDescription;
    public void ShowNotifyInfo()
    {
        transform.parent.gameObject.SetActive(true);
    }
    public void SetInfo(string title, int coin, string description ,bool isShowPopUp = false, bool isShowCoin = true)
    {
        TxtTitle.text = title;
        TxtCoin.text = coin.ToString();
        TxtDescription.text = description;
        if (isShowPopUp)
        {
            ShowNotifyInfo();
        }
        TxtCoin.gameObject.SetActive(isShowCoin);
    }
    public void BtnClose()
    {
        GetComponent<EffectPanel>().BtnClose(SoundType.Click);        
    }
}
