/*
 * Runs the upgrade screen, where the player spends coins to raise the main weapon, side weapon and
 * armor levels. Current levels and coins live in BattleManager.Instance.playerInfo, and the price
 * and description of the next level come from DataManager through SetNextUpgradeInfo. The category
 * buttons set m_UpgradeType and open the popup; BtnBuy acts on that type, charges coins, saves
 * through Profile, then refreshes BattleManager, the next-level info and the whole UI. UpdateUI
 * repaints the level pips, coin text, popup and car attachment images, while Update keeps the coin
 * text and car sprite current every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour
{
    public GameObject PopupUpgrade;
    public GameObject MainWeaponLevel;
    public GameObject ArmorLevel;
    public GameObject SideWeaponLevel;
    public GameObject PopUpNotEnoughMoney;

    public GameObject MainWeaponMapToCar;
    public GameObject ArmorMapToCar;
    public GameObject SideWeaponMapToCar;

    public GameObject btnVideoView;

    public Image InfoCar;

    public Sprite SprEnable;


    public Text WeaponName;
    public Text Description;
    public Text Price;
    public Image IconMainWeapon;
    public Image IconSideWeapon;
    public Image IconArmor;
    public Text TxtCurrentCoin;

    public Button BuyButton;

    public GameObject LevelWeapon;

    /// <summary>
    /// Info for the level one above the current main weapon level; UpdatePopUpUpgradeUI treats null
    /// as no further level and shows "Done" as the price.
    /// </summary>
    private UpgradeInfo m_NextMainWeaponInfo;
    private UpgradeInfo m_NextSideWeaponInfo;
    private UpgradeInfo m_NextArmorInfo;
    /// <summary>
    /// Chosen by BtnMainWeapon, BtnArmor, BtnSideWeapon or BtnTurrets just before ShowPopupUpgrade,
    /// and read by UpdatePopUpUpgradeUI and BtnBuy to pick the category.
    /// </summary>
    private WeaponEnum m_UpgradeType;

    /// <summary>
    /// Assigned in Awake, so it is null before that and refers to the most recently awakened
    /// Upgrade.
    /// </summary>
    public static Upgrade Instance;
	public Animator AniPopupUpgrade;
	/// <summary>
	/// Name of the animation state that BtnBack plays on this object's own Animator.
	/// </summary>
	string AnimClose = "Close";
    public static Upgrade GetInstance
    {
        get
        {
            return Instance;
        }
    }

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {

        Init();
	}

    /// <summary>
    /// Shows at most one attachment child per category, picked from its level. The index is (level
    /// - 1) / 2 - 1 using integer division, and levels 1 to 2 show none. Example: level 6 gives 5 /
    /// 2 - 1 = 1, so child 1 is shown. Levels 3-4 map to child 0, 5-6 to child 1, 7-8 to child 2
    /// and 9-10 to child 3.
    /// </summary>
    private void UpdateMapToCarUI()
    {
        // Hides children 0-3 first so that only the child for the current level stays visible
        // after a level change; each container needs at least four children.
        for(int i = 0; i < 4; i++)
        {
            MainWeaponMapToCar.transform.GetChild(i).gameObject.SetActive(false);
            ArmorMapToCar.transform.GetChild(i).gameObject.SetActive(false);
            SideWeaponMapToCar.transform.GetChild(i).gameObject.SetActive(false);
        }

        int mainLevel = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main] - 1;
        int sideLevel = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side] - 1;
        int armorLevel = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor] - 1;

        if(mainLevel > 1)
        {
            MainWeaponMapToCar.transform.GetChild((mainLevel / 2) - 1).gameObject.SetActive(true);
        }

        if(sideLevel > 1)
        {
            SideWeaponMapToCar.transform.GetChild((sideLevel / 2) - 1).gameObject.SetActive(true);
        }

        if(armorLevel > 1)
        {
            ArmorMapToCar.transform.GetChild((armorLevel / 2) - 1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// UpdateUI runs before the popups are hidden. Its popup step returns early while m_UpgradeType
    /// is None.
    /// </summary>
    void Init()
    {
        UpdateUI();

        PopupUpgrade.SetActive(false);

        PopUpNotEnoughMoney.SetActive(false);

    }

    /// <summary>
    /// Looks up the entry for current level + 1 under the keys "MainWeapon", "SideWeapon" and
    /// "Armor". It must run after any level change so that prices and descriptions match the new
    /// next level, which is why ShowPopupUpgrade and BtnBuy both call it.
    /// </summary>
    void SetNextUpgradeInfo()
    {
        m_NextMainWeaponInfo = Singleton<DataManager>.Instance.GetUpgradeInfoValue("MainWeapon", BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main] + 1);
        m_NextSideWeaponInfo = Singleton<DataManager>.Instance.GetUpgradeInfoValue("SideWeapon", BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side] + 1);
        m_NextArmorInfo = Singleton<DataManager>.Instance.GetUpgradeInfoValue("Armor", BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor] + 1);
    }

    /// <summary>
    /// Prepares and opens the popup for the current m_UpgradeType. The next-level info is loaded
    /// before UpdateUI so that the popup is filled with fresh prices.
    /// </summary>
    public void ShowPopupUpgrade()
    {
        PlaySoundClick();

        // UpdatePopUpUpgradeUI only switches level children on, so they are all cleared here
        // before the popup is refilled.
        for (int i = 0; i < LevelWeapon.transform.childCount; i++)
            LevelWeapon.transform.GetChild(i).gameObject.SetActive(false);

        // The buy button is re-enabled here because UpdatePopUpUpgradeUI disables it at max level
        // and never turns it back on.
        BuyButton.enabled = true;
        PopUpNotEnoughMoney.SetActive(false);

        SetNextUpgradeInfo();

        PopupUpgrade.SetActive(true);

        UpdateUI();
        FunctionButtonBack.Instance.CheckState();
    }

    /// <summary>
    /// Closes through the EffectPanel on the first child, passing the click sound, rather than
    /// deactivating the popup directly.
    /// </summary>
    public void ClosePopUpNotEnoughMoney()
    {
        PopUpNotEnoughMoney.transform.GetChild(0).GetComponent<EffectPanel>().BtnClose(SoundType.Click);
    }

    public void ClosePopupUpgrade()
    {
        PopupUpgrade.transform.GetChild(0).GetComponent<EffectPanel>().BtnClose(SoundType.Click);
    }

    /// <summary>
    /// Fills the popup for the selected category and shows only its icon. Main and Armor take their
    /// description from the current upgradeWeaponsInfo, while Side takes it from the next-level
    /// info. The price comes from the next-level info, or stays "Done" when that info is null.
    /// Turret leaves the name empty, the level at 0 and the price at "Done".
    /// </summary>
    void UpdatePopUpUpgradeUI()
    {
        if (m_UpgradeType == WeaponEnum.None)
        {
            return;
        }

        IconArmor.gameObject.SetActive(false);
        IconMainWeapon.gameObject.SetActive(false);
        IconSideWeapon.gameObject.SetActive(false);

        var name = string.Empty;
        var des = string.Empty;
        var price = "Done";

        int Level = 0;

        switch (m_UpgradeType)
        {
            case WeaponEnum.Main:
                name = "MainWeapon";
                IconMainWeapon.gameObject.SetActive(true);
                des = BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Main].Description;
                if (m_NextMainWeaponInfo != null)
                {
                    price = m_NextMainWeaponInfo.UpgradeCoin.ToString();
                }

                Level = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main];
                break;
            case WeaponEnum.Armor:
                name = "Armor";
                IconArmor.gameObject.SetActive(true);
                des = BattleManager.Instance.playerInfo.upgradeWeaponsInfo[WeaponEnum.Armor].Description;
                if (m_NextArmorInfo != null)
                {
                    price = m_NextArmorInfo.UpgradeCoin.ToString();
                }
                Level = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor];
                break;
            case WeaponEnum.Side:
                name = "SideWeapon";
                IconSideWeapon.gameObject.SetActive(true);
                if (m_NextSideWeaponInfo != null)
                {
                    des = m_NextSideWeaponInfo.Description;
                    price = m_NextSideWeaponInfo.UpgradeCoin.ToString();
                }
                Level = BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side];
                break;
            case WeaponEnum.Turret:
                break;
        }
        if (WeaponName != null)
        {
            WeaponName.text = name;
        }

        // An empty description leaves the previous text in place, for example for Turret, or for
        // Side when there is no next level.
        if (Description != null && des != string.Empty)
            Description.text = des;

        // Lights children 0 to Level-1; for example, level 3 lights children 0, 1 and 2.
        // LevelWeapon needs at least Level children.
        if (Level > 0)
        {
            for (int i = 1; i <= Level; i++)
            {
                LevelWeapon.transform.GetChild(i - 1).gameObject.SetActive(true);
            }
        }

        Price.text = price;

        if (BuyButton != null)
        {
            // At or above MAX_LEVEL the buy button is disabled until ShowPopupUpgrade enables it
            // again.
            if (Level >= GameConfig.MAX_LEVEL)
            {
                BuyButton.enabled = false;
            }
        }
    }

    /// <summary>
    /// The coin total is cast to int and compared with the next-level price. When coins are short,
    /// the not-enough-money popup opens with a click sound and nothing changes. Example: 120 coins
    /// against a price of 150 opens the popup.
    /// </summary>
    void BuyMainWeapon()
    {
        if ((int)BattleManager.Instance.playerInfo.coin < m_NextMainWeaponInfo.UpgradeCoin)
        {
            PopUpNotEnoughMoney.SetActive(true);
            PlaySoundClick();
            return;
        }
        // At max level nothing is bought and no coins are taken. Otherwise the level is raised and
        // saved, the price is deducted, the coin total is saved and the success sound plays.
        if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main] < GameConfig.MAX_LEVEL)
        {
            BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main]++;
            Profile.Instance.Save("MainWeapon", BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main]);
            BattleManager.Instance.playerInfo.coin -= m_NextMainWeaponInfo.UpgradeCoin;
            Profile.Instance.SaveCoin((int)BattleManager.Instance.playerInfo.coin);
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.BuySuccess);
        }
    }

    /// <summary>
    /// Same flow as BuyMainWeapon. The level is saved under "ArmorWeapon", while SetNextUpgradeInfo
    /// looks up prices under "Armor".
    /// </summary>
    void BuyArmor()
    {
        if ((int)BattleManager.Instance.playerInfo.coin < m_NextArmorInfo.UpgradeCoin)
        {
            PopUpNotEnoughMoney.SetActive(true);
            PlaySoundClick();
            return;
        }
        if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor] < GameConfig.MAX_LEVEL)
        {
            BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor]++;
            Profile.Instance.Save("ArmorWeapon", BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor]);
            BattleManager.Instance.playerInfo.coin -= m_NextArmorInfo.UpgradeCoin;
            Profile.Instance.SaveCoin((int)BattleManager.Instance.playerInfo.coin);
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.BuySuccess);
        }
    }

    /// <summary>
    /// Same flow as BuyMainWeapon, using the side-weapon price and saving under "SideWeapon".
    /// </summary>
    void BuySideWeapon()
    {
        if ((int)BattleManager.Instance.playerInfo.coin < m_NextSideWeaponInfo.UpgradeCoin)
        {
            PopUpNotEnoughMoney.SetActive(true);
            PlaySoundClick();
            return;
        }
        if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side] < GameConfig.MAX_LEVEL)
        {
            BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side]++;
            Profile.Instance.Save("SideWeapon", BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side]);
            BattleManager.Instance.playerInfo.coin -= m_NextSideWeaponInfo.UpgradeCoin;
            Profile.Instance.SaveCoin((int)BattleManager.Instance.playerInfo.coin);
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.BuySuccess);
        }
    }

    /// <summary>
    /// Raises the turret level and saves it under "TurretWeapon" while below MAX_LEVEL, with no
    /// coin check or deduction.
    /// </summary>
    void BuyTurret()
    {
        if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Turret] < GameConfig.MAX_LEVEL)
        {
            BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Turret]++;
            Profile.Instance.Save("TurretWeapon", BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Turret]);
        }
    }

    /// <summary>
    /// Always plays the click sound, but opens the popup only while the main weapon is below
    /// MAX_LEVEL; the armor, side weapon and turret buttons below follow the same pattern.
    /// </summary>
    public void BtnMainWeapon()
    {
        PlaySoundClick();
        if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main] < GameConfig.MAX_LEVEL)
        {
            m_UpgradeType = WeaponEnum.Main;

            ShowPopupUpgrade();
        }
    }

	public void BtnArmor()
    {
        PlaySoundClick();
        if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor] < GameConfig.MAX_LEVEL)
        {
            m_UpgradeType = WeaponEnum.Armor;

            ShowPopupUpgrade();

        }
    }

	public void BtnSideWeapon()
    {
        PlaySoundClick();
        if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side] < GameConfig.MAX_LEVEL)
        {
            m_UpgradeType = WeaponEnum.Side;

            ShowPopupUpgrade();
        }
    }

    /// <summary>
    /// Activates the paint shop panel on MainMenu, then updates the back-button state.
    /// </summary>
    public void BtnShowPaintShop()
    {
        MainMenu.Instance.PanelPaintShop.SetActive(true);
        FunctionButtonBack.Instance.CheckState();
    }

    public void BtnTurrets()
    {
        PlaySoundClick();
        if (BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Turret] < GameConfig.MAX_LEVEL)
        {
            m_UpgradeType = WeaponEnum.Turret;

            ShowPopupUpgrade();
        }
    }

    /// <summary>
    /// Calls the buy routine for m_UpgradeType. The refresh that follows runs whether or not a
    /// purchase happened: BattleManager updates, then the next-level info is reloaded before
    /// UpdateUI so the popup shows the price for the level after the new one.
    /// </summary>
    public void BtnBuy()
    {

        switch (m_UpgradeType)
        {
            case WeaponEnum.Main:
                BuyMainWeapon();
                break;
            case WeaponEnum.Armor:
                BuyArmor();
                break;
            case WeaponEnum.Side:
                BuySideWeapon();
                break;
            case WeaponEnum.Turret:
                BuyTurret();
                break;
        }

        BattleManager.Instance.UpgradeUpdate();
        SetNextUpgradeInfo();

        UpdateUI();
        FunctionButtonBack.Instance.CheckState();
    }

    /// <summary>
    /// Plays the close state on this object's Animator, shows the banner ad, updates the
    /// back-button state and plays a click.
    /// </summary>
    public void BtnBack()
    {
        this.GetComponent<Animator>().Play(AnimClose);
		Plugin.AdmobController.instance.showBanner();
		FunctionButtonBack.Instance.CheckState();
        PlaySoundClick();
    }

    /// <summary>
    /// Sets SprEnable on the first N children of each level container, where N is that category's
    /// level; children at or above N keep whatever sprite they already had. It then refreshes the
    /// coin text, the popup and the car attachments.
    /// </summary>
    public void UpdateUI()
    {
        for (int i = 0; i < BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Main]; i++)
        {
            MainWeaponLevel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = SprEnable;
        }

        for (int i = 0; i < BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Armor]; i++)
        {
            ArmorLevel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = SprEnable;
        }

        for (int i = 0; i < BattleManager.Instance.playerInfo.levelWeapons[WeaponEnum.Side]; i++)
        {
            SideWeaponLevel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = SprEnable;
        }

        if (TxtCurrentCoin != null)
        {
            TxtCurrentCoin.text = BattleManager.Instance.playerInfo.coin.ToString();
        }

        UpdatePopUpUpgradeUI();
        UpdateMapToCarUI();
    }

    /// <summary>
    /// Each frame, mirrors the coin total into the text and, once a car color is chosen (not None),
    /// shows that car's UI sprite.
    /// </summary>
    void Update()
    {
        if (TxtCurrentCoin != null)
        {
            TxtCurrentCoin.text = BattleManager.Instance.playerInfo.coin.ToString();
        }

        if(BattleManager.Instance.CurrentCarColor != CarColorEnum.None)
        {
            InfoCar.sprite = BattleManager.Instance.resources.GetCarUIByType(BattleManager.Instance.CurrentCarColor);
        }
    }

    public void PlaySoundClick()
    {
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Click);
    }

    void ActiveIntroCar()
    {

    }
	/// <summary>
	/// Plays "Close" on the popup's own Animator directly, without the click sound that
	/// ClosePopupUpgrade passes.
	/// </summary>
	public void ButtonBackPopupUpgrade(){
		AniPopupUpgrade.Play("Close");
	}

}
