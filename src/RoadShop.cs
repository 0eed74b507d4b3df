/*
 * Runs the road shop panel. Init shows the current road, prices it and spawns one buy button per
 * RoadEnum value. Each button previews its road through btnSelectRoad, which stores m_CurrentColor
 * and reprices it. SetTextPrice chooses between a price with coin info and the Equip button.
 * BuyRoad reads that displayed price back, so a free or owned road is equipped at zero cost, and
 * Update refreshes the coin text every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class RoadShop : MonoBehaviour
{
    /// <summary>
    /// One price shared by every road, set in the inspector.
    /// </summary>
    [SerializeField]
    private int PriceColor;
    public Image InfoRoad;
    public Text TxtInfoPrice;
    public Text TxtInfoCoin;
    public GameObject InforCoinParent;
    public GameObject ButtonEquip;
    public GameObject parentContentRoad;
    public GameObject PopUpNotEnoughMoney;

    public Scrollbar ScrollBarColor;
    public Image ImgNavigaUp;
    public Image ImgNavigaDown;

    public static RoadShop Instance;
    /// <summary>
    /// The road last previewed; BuyRoad buys and equips this one, not whichever road BattleManager
    /// currently holds.
    /// </summary>
    private RoadEnum m_CurrentColor;

    public static RoadShop GetInstance
    {
        get { return Instance; }
    }

    private void SetTextPrice(RoadEnum color)
    {
        // Owned or unlocked roads cost "0"; any other road costs PriceColor. For example, a road
        // that is neither bought nor unlocked, with PriceColor 500, shows "500", hides Equip and
        // shows the coin info.
        string price = "0";
        if (!BattleManager.Instance.playerInfo.isBuyRoads[color])
        {
            price = PriceColor.ToString();
            if (Global_Utils.GetUnlockRoad(Profile.Instance.roadNames[color]))
            {
                price = "0";
            }
        }
        TxtInfoPrice.text = price;
        // The choice rests on the string, so a PriceColor of 0 also counts as free and shows
        // Equip.
        if (price == "0")
        {
            InforCoinParent.SetActive(false);
            ButtonEquip.SetActive(true);
        }
        else
        {
            ButtonEquip.SetActive(false);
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
        Init();
    }
    void Init()
    {
        InfoRoad.sprite = BattleManager.Instance.resources.GetUIRoadByType(BattleManager.Instance.CurrentRoadColor);
        m_CurrentColor = BattleManager.Instance.CurrentRoadColor;
        SetTextPrice(BattleManager.Instance.CurrentRoadColor);
        SpawnButtonRoad();
    }
    private void SpawnButtonRoad()
    {
        // Casting i to RoadEnum below assumes the enum values run from 0 to count-1 without gaps.
        int roadOption = System.Enum.GetNames(typeof(RoadEnum)).Length;
        for(int i = 0; i < roadOption; i++)
        {
            GameObject go = GameObject.Instantiate(BattleManager.Instance.resources.itemBuyReference);
            go.transform.parent = parentContentRoad.transform;
            go.transform.localScale = Vector3.one;
            ItemBuy buyInfo = go.GetComponent<ItemBuy>();
            // Copied into a per-iteration local so each listener keeps its own road; capturing i
            // would give every button the value i has after the loop.
            RoadEnum road = (RoadEnum)i;
            Sprite bg = BattleManager.Instance.resources.GetButtonRoadByType(road);
            buyInfo.myImage.sprite = bg;
            buyInfo.btnBuy.onClick.AddListener(() => { btnSelectRoad(road); });
        }
    }   
   
    /// <summary>
    /// Previews the road and shows its price, or Equip when it is owned or unlocked.
    /// </summary>
    private void btnSelectRoad(RoadEnum type)
    {
        PlaySoundClick();
        InfoRoad.sprite = BattleManager.Instance.resources.GetUIRoadByType(type);
        m_CurrentColor = type;
        SetTextPrice(type);
    }
    public void BuyRoad()
    {
        // The cost is read back from the displayed price, as ColorShop.BuyCar does.
        int coinNeed = int.Parse(TxtInfoPrice.text);
        // For example, 300 coins against a price of 500 opens the not-enough popup, rechecks the
        // back button and leaves ownership, coins and the current road unchanged.
        if (BattleManager.Instance.playerInfo.coin < coinNeed)
        {
            PopUpNotEnoughMoney.SetActive(true);
            FunctionButtonBack.Instance.CheckState();
            return;
        }
        // Marks m_CurrentColor as owned and saves it as 1, takes and saves the coins, then makes
        // it the current road and saves it as an int under "CurrentRoad".
        BattleManager.Instance.playerInfo.isBuyRoads[m_CurrentColor] = true;
        Profile.Instance.Save(Profile.Instance.roadNames[m_CurrentColor] , 1);
        BattleManager.Instance.playerInfo.coin -= coinNeed;
        Profile.Instance.SaveCoin(BattleManager.Instance.playerInfo.coin);
        BattleManager.Instance.CurrentRoadColor = m_CurrentColor;
        Profile.Instance.Save("CurrentRoad" , (int)BattleManager.Instance.CurrentRoadColor);
        ClosePanel();
    }
	void Update ()
    {
        TxtInfoCoin.text = BattleManager.Instance.playerInfo.coin.ToString();
    }

    public void ClosePanel()
    {
        GetComponent<EffectPanel>().BtnClose(SoundType.Click);        
    }
    private void PlaySoundClick()
    {
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.Click);
    }
    public void UpdateScrollRectRoad()
    {
        // Uses exact float compares: 1 shows only the down arrow, 0 only the up arrow, and
        // anything in between shows both.
        if(ScrollBarColor.value == 1)
        {
            ImgNavigaUp.gameObject.SetActive(false);
            ImgNavigaDown.gameObject.SetActive(true);
        }
        else
            if (ScrollBarColor.value == 0)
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
}
