/*
 * Runs the car color shop panel. Start builds one button per CarColorEnum value that has a button
 * sprite, and each button shows that car's image and price. The color last picked is kept in
 * m_CurrentColor, and the price text doubles as the cost that BuyCar reads back. A purchase
 * deducts coins, marks the color owned, saves it and equips it.
 */
using UnityEngine;

using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ColorShop : MonoBehaviour
{
    /// <summary>
    /// Set only by btnSelectCar when the color has a UI sprite; BuyCar buys and equips whatever
    /// color this holds.
    /// </summary>
    private CarColorEnum m_CurrentColor;
    public Image InfoCar;
    public Text TxtInfoPrice;
    public Text TxtInfoCoin;
    public GameObject InforCoinParent;
    public GameObject ButtonEquip;
    private int PriceColor = 1000;
    /// <summary>
    /// Used instead of PriceColor for the four colors whose enum names CheckSpecialCar matches.
    /// </summary>
    private int priceColorSpecial = 1500;

    public GameObject parentContentCar;
    public GameObject PopUpNotEnoughMoney;
    public DeactiveObject ScriptDeactiveObject;

    public static ColorShop Instance;

    public Scrollbar ScrollBarColor;
    public Image ImgNavigaUp;
    public Image ImgNavigaDown;
    /// <summary>
    /// An owned color gets price "0" and shows the Equip button; an unowned one shows the coin
    /// panel. For example, an unowned SpecialCar2 displays "1500".
    /// </summary>
    private void SetTextPrice(CarColorEnum color)
    {
        SoundManager.Instance.PlayOnShoot(SoundType.Click);
        string price = "0";
        if (!BattleManager.Instance.playerInfo.isBuyCars[color])
        {
            if (CheckSpecialCar(color))
            {
                price = priceColorSpecial.ToString();
            }
            else
            {
                price = PriceColor.ToString();
            }
        }
        TxtInfoPrice.text = price;
        if (price == "0")
        {
            InforCoinParent.SetActive(false);
            ButtonEquip.SetActive(true);
        }
        else
        {
            ButtonEquip.SetActive(false);
            // Turning the panel off before turning it on runs its components' OnDisable and
            // OnEnable on every selection, even when it was already visible.
            InforCoinParent.SetActive(false);
            InforCoinParent.SetActive(true);
        }
    }
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        SpawnButtonCar();
        btnSelectCar(BattleManager.Instance.CurrentCarColor);
    }
    void SpawnButtonCar()
    {
        // Casts each index from 0 to count-1 to the enum, which assumes the values are consecutive
        // from 0.
        int numColor = System.Enum.GetNames(typeof(CarColorEnum)).Length;
        for (int i = 0; i < numColor; i++)
        {
            // A fresh local on each pass, so each button's listener selects its own color rather
            // than the loop's last one.
            CarColorEnum car = (CarColorEnum)i;
            Sprite spr = BattleManager.Instance.resources.GetButtonCarByType(car);
            if (spr == null)
                continue;
            GameObject objButton = GameObject.Instantiate(BattleManager.Instance.resources.itemBuyReference);
            objButton.transform.parent = parentContentCar.transform;
            objButton.transform.localScale = Vector3.one;
            ItemBuy itembuy = objButton.GetComponent<ItemBuy>();
            itembuy.myImage.sprite = spr;
            itembuy.btnBuy.onClick.AddListener(() =>
           {
               btnSelectCar(car);
           });
        }
    }
    void btnSelectCar(CarColorEnum car)
    {
        // Colors without a UI sprite are ignored, so the previous selection and price stay in
        // place.
        if (BattleManager.Instance.resources.GetCarUIByType(car) != null)
        {
            InfoCar.sprite = BattleManager.Instance.resources.GetCarUIByType(car);

            m_CurrentColor = car;
            SetTextPrice(car);
        }
    }

    public void BuyCar()
    {
        // The cost comes from the displayed price text, so SetTextPrice must have run first. An
        // owned color parses as 0, which passes the coin check and just equips it.
        int coinNeed = int.Parse(TxtInfoPrice.text);
        if (BattleManager.Instance.playerInfo.coin < coinNeed)
        {
            PopUpNotEnoughMoney.SetActive(true);
			FunctionButtonBack.Instance.CheckState();
            return;
        }

        // Marks the color owned and saves it, then deducts the coins and saves the new balance. It
        // then makes the color current and saves its enum index as the current car.
        BattleManager.Instance.playerInfo.isBuyCars[m_CurrentColor] = true;
        Profile.Instance.Save(Profile.Instance.carNames[m_CurrentColor], 1);
        BattleManager.Instance.playerInfo.coin -= coinNeed;
        Profile.Instance.SaveCoin(BattleManager.Instance.playerInfo.coin);

        BattleManager.Instance.CurrentCarColor = m_CurrentColor;
        Profile.Instance.Save("CurrentCar", (int)BattleManager.Instance.CurrentCarColor);
        ClosePanel();
    }

    void Update()
    {
        TxtInfoCoin.text = BattleManager.Instance.playerInfo.coin.ToString();
    }

    public void ClosePanel()
    {
        gameObject.GetComponent<EffectPanel>().BtnClose(SoundType.Click);
    }

    /// <summary>
    /// At value 1 only the down arrow shows and at 0 only the up arrow. Any value in between shows
    /// both, and the comparisons are exact float equality.
    /// </summary>
    public void UpdateScrollRectColor()
    {
        if(ScrollBarColor.value == 1)
        {
            ImgNavigaUp.gameObject.SetActive(false);
            ImgNavigaDown.gameObject.SetActive(true);
        }
        else if(ScrollBarColor.value == 0)
        {
            ImgNavigaUp.gameObject.SetActive(true);
            ImgNavigaDown.gameObject.SetActive(false);
        }
        else
        {
            ImgNavigaUp.gameObject.SetActive(true);
            ImgNavigaDown.gameObject.SetActive(true);
        }
    }

    bool CheckSpecialCar (CarColorEnum color)
    {
        // Matches the enum value's name text against the four special names.
        return "SpecialCar1".Equals(color.ToString()) ||
                "SpecialCar2".Equals(color.ToString()) ||
                "SpecialCar3".Equals(color.ToString()) ||
                "SpecialCar4".Equals(color.ToString());
    }
}
