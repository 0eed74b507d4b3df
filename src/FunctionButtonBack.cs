/*
 * Maps the Escape key to the back action of whichever screen is current. The current screen is
 * cached in state and refreshed only when CheckState or CheckStateInGame is called. Each scans its
 * array in order and takes the NameState of the first active object, leaving state unchanged when
 * none is active. Instance is set in Awake, so a copy that wakes later replaces an earlier one.
 */
using UnityEngine;

public class FunctionButtonBack : MonoBehaviour
{
    public static FunctionButtonBack Instance;
    public GameObject[] ListStateObject;
    public GameObject[] ListStateObjectInGame;
    public State state;
    public static FunctionButtonBack GetInstance
    {
        get { return FunctionButtonBack.Instance; }
    }

    void Awake()
    {
        Instance = this;
    }
    void Update()
    {
        // GetKeyUp fires once per release, so holding Escape triggers a single back action.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ProgressButtonBack();
        }
    }
    public void CheckState()
    {
        for (int i = 0; i < ListStateObject.Length; i++)
        {
            if (ListStateObject[i].activeSelf)
            {
                // Every object in the array needs a NameState component.
                state = ListStateObject[i].GetComponent<NameState>().state;
                break;
            }
        }
    }
    public void CheckStateInGame()
    {
        for (int i = 0; i < ListStateObjectInGame.Length; i++)
        {
            if (ListStateObjectInGame[i].activeSelf)
            {
                state = ListStateObjectInGame[i].GetComponent<NameState>().state;
                break;
            }
        }
    }
    void ProgressButtonBack()
    {
        // States without a case do nothing; GameHub opens the pause panel instead of closing one,
        // and PanelMainMenu and PanelUpgrade both go through Upgrade.BtnBack.
        switch (state)
        {
            case State.PanelAbout:          //Close about
                MainMenu.Instance.CloseAbout();
			break;
            case State.PanelSetting:        // Close setting panel
                Setting.Instance.BtnClose();
			break;
            case State.PanelMainMenu:       // Close Mainmenu
                Upgrade.Instance.BtnBack();
			break;
            case State.PanelRoadShop:       // Close Shop road
                RoadShop.Instance.ClosePanel();
			break;
            case State.PanelShop:           // Close iap shop
                MainMenu.Instance.CloseShopIAP();
			break;
            case State.PanelUpgrade:        // close upgrade
				Upgrade.Instance.BtnBack();
			break;
            case State.PopupUpgrade:        // close popup upgrade
				Upgrade.Instance.ButtonBackPopupUpgrade();
			break;
            case State.PopupNotEnoughMoney:     // Close poupup not enough monney
                MainMenu.Instance.ButtonBackNotEnough();
			break;
            case State.PanelPaintShop:          // Close popup skin
                ColorShop.Instance.ClosePanel();
			break;
            case State.GameOver:                // Close Gameover
               GameOver.Instance.BtnBack();
			break;
            case State.GamePause:               // Close Panel game pause
                InGameManager.Instance.HideGamePause();
			break;
            case State.GameHub:                 // Open Panel game pause
                InGameManager.Instance.ShowGamePause();
			break;
            case State.PanelPickups:            // Close Pickup
            	PickupUpgrade.Instance.BtnBack();
			break;
            case State.PanelSaveMe:             // Close Save me
                SaveMe.Instance.Clock_Count_Down();
			break;

            case State.PanelRateGame:           //Close panel rate us
            	GameOver.Instance.HidePanelRateGame();
			break;
        }
    }
}
