/*
 * Upgrade shop panel for the five pickup items. Selecting an item moves the highlight, sets the
 * profile keys and redraws its level, price and text. Buying checks and spends coins, saves the
 * new level and duration, and then refreshes the next-level rows. Update_List_Item_Next must run
 * before ProgressItem, because ProgressItem reads the next-level dictionary.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Pickup upgrade.
/// </summary>
public class PickupUpgrade : MonoBehaviour
{

    public GameObject PanelNotEnought;

    public Text TextTitleItem;

    public Text TextDescription;

    public Sprite SprLevelEnable, SprLevelDisable;

    public Button BtUpgrade;

    public Text TextCoin;

    public Image[] ListImageLevelItem;

    public Transform TransLight, TransButton_Boost, TransButton_Magnet, TransButton_Hp, TransButton_Mulfactor, TransButton_DoubleShoot;

    [HideInInspector]
    public ItemEnum ItemCurrent;

    /// <summary>
    /// Holds the same dictionary object as playerInfo.upgradeItemsInfo, as returned by
    /// GetListItemNext.
    /// </summary>
    Dictionary<ItemEnum, UpgradeItemInfo> m_Item_Info_Next;

    string AnimClose = "FadeOut";

    string TextDescriptionCurrent, TextTitleCurrent;

    int m_PriceItem_Current, m_LevelItem_Current;

    float m_DurationItem_Current;

    string Key_Name_Item_Duration;

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel.
    /// </summary>
    public static PickupUpgrade Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        FunctionButtonBack.Instance.CheckState();
        // Other panels refill the shared rows with current levels and change the coins, so both
        // are read again each time the panel opens.
        Update_List_Item_Next();
    }

    void Start()
    {
        m_Item_Info_Next = new Dictionary<ItemEnum, UpgradeItemInfo>();

        // Must run before ChoseItemBoost, because ProgressItem reads from this dictionary.
        Update_List_Item_Next();

        ChoseItemBoost();

    }

    public void ChoseItemBoost()
    {
        ItemCurrent = ItemEnum.Boost;
        // The name is the profile key the new level is saved under when buying. The duration key
        // below is used the same way for the item's duration.
        BattleManager.Instance.KeyNameItem = "Boost";
        TransLight.position = TransButton_Boost.position;
        Key_Name_Item_Duration = "BoostDuration";
        ProgressItem();
    }

    public void ChoseItemMagnet()
    {
        ItemCurrent = ItemEnum.Magnet;
        BattleManager.Instance.KeyNameItem = "Magnet";
        TransLight.position = TransButton_Magnet.position;
        Key_Name_Item_Duration = "MagnetDuration";
        ProgressItem();
    }

    public void ChoseItemMulfactor()
    {
        ItemCurrent = ItemEnum.Mulfactor;
        BattleManager.Instance.KeyNameItem = "Mulfactor";
        TransLight.position = TransButton_Mulfactor.position;
        Key_Name_Item_Duration = "MulfactorDuration";
        ProgressItem();
    }

    public void ChoseItemHp()
    {
        ItemCurrent = ItemEnum.Hp;
        BattleManager.Instance.KeyNameItem = "Hp";
        TransLight.position = TransButton_Hp.position;
        Key_Name_Item_Duration = "HpDuration";
        ProgressItem();
    }

    public void ChoseItemDoubleShoot()
    {
        ItemCurrent = ItemEnum.DoubleShoot;
        BattleManager.Instance.KeyNameItem = "DoubleShoot";
        TransLight.position = TransButton_DoubleShoot.position;
        Key_Name_Item_Duration = "DoubleShootDuration";
        ProgressItem();
    }

    void ProgressItem()
    {
        PlaySoundClick();
        TextTitleItem.text = BattleManager.Instance.playerInfo.upgradeItemsInfo[ItemCurrent].Name;
        TextDescription.text = BattleManager.Instance.playerInfo.upgradeItemsInfo[ItemCurrent].Description;
        m_LevelItem_Current = BattleManager.Instance.playerInfo.levelItems[ItemCurrent];
        // The duration and price come from the next-level row, which is the one a purchase would
        // buy.
        m_DurationItem_Current = m_Item_Info_Next[ItemCurrent].Duration;

        ShowLevelToUI(m_LevelItem_Current);

        m_PriceItem_Current = m_Item_Info_Next[ItemCurrent].Price;

        ShowPriceToUI();
    }

    /// <summary>
    /// Example: with LevelIn 3 and five images, the first three show the enabled sprite and the
    /// last two show the disabled one.
    /// </summary>
    void ShowLevelToUI(int LevelIn)
    {
        //VISUAL LEVEL ITEMS
        for (int a = 0; a < ListImageLevelItem.Length; a++)
        {
            if (a < LevelIn)
            {
                ListImageLevelItem[a].sprite = SprLevelEnable;
            }
            else
            {
                ListImageLevelItem[a].sprite = SprLevelDisable;
            }
        }
    }

    void ShowPriceToUI()
    {
        BtUpgrade.gameObject.SetActive(false);
        // The button shows unless the level equals MAX_LEVEL exactly. The price label is written
        // in both cases.
        if (m_LevelItem_Current == GameConfig.MAX_LEVEL)
        {
            BtUpgrade.gameObject.SetActive(false);
        }
        else
        {
            BtUpgrade.gameObject.SetActive(true);
        }
        BtUpgrade.GetComponentInChildren<Text>().text = m_PriceItem_Current.ToString();
    }

    public void Event_Button_Upgrade()
    {
        if (BattleManager.Instance.playerInfo.levelItems[ItemCurrent] >= GameConfig.MAX_LEVEL)
        {
            return;
        }
        // Coins equal to the price are enough, so with 500 coins a price of 500 is paid.
        if ((int)BattleManager.Instance.playerInfo.coin >= m_PriceItem_Current)
        {
            // The cast truncates any fraction of the coin count before the price is subtracted.
            // Example: 800 coins and a price of 500 leave 300.
            int CoinOld = (int)BattleManager.Instance.playerInfo.coin;
            int CoinNew = CoinOld - m_PriceItem_Current;

            //Update to Player data
            BattleManager.Instance.playerInfo.coin = CoinNew;

            //Save value and Text Coin
            Profile.Instance.SaveCoin(CoinNew);

            int LevelOld = BattleManager.Instance.playerInfo.levelItems[ItemCurrent];
            int NextLevel = LevelOld + 1;

            //Save item Upgrade level
            BattleManager.Instance.playerInfo.levelItems[ItemCurrent] = NextLevel;
            // The level is saved under the key set by the last ChoseItem call.
            Profile.Instance.Save(BattleManager.Instance.KeyNameItem, NextLevel);

            //Save item Upgrade Value

            Profile.Instance.Save(Key_Name_Item_Duration, m_DurationItem_Current);

            //Update data Duration to Player
            Profile.Instance.Load_Duration_Item();

            // Fetches the rows for the following level, then redraws the level, price and coins.
            Update_List_Item_Next();
            ProgressItem();
        }
        else
        {
            // The back-button state is rechecked after this panel opens.
            PanelNotEnought.SetActive(true);
            FunctionButtonBack.Instance.CheckState();
        }
    }

    void Update_List_Item_Next()
    {
        TextCoin.text = BattleManager.Instance.playerInfo.coin.ToString();
        m_Item_Info_Next = BattleManager.Instance.GetListItemNext();
    }

    public void BtnBack()
    {
        GetComponent<Animator>().Play(AnimClose);

        PlaySoundClick();
    }

    public void PlaySoundClick()
    {
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Click);
    }
}
