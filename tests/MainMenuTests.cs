/*
 * Drives the main menu the way a player would, through the shared GameTest helpers. Each test
 * clicks buttons by their scene path and uses Wait to let panel animations finish. It then checks
 * which panels are shown, label texts, sprite names and the saved Player, Profile and PlayerPrefs
 * values. Restart is called to show that a change survives a fresh launch, so any assertion after
 * it reads reloaded state rather than what the clicks left in memory. Store, leaderboard,
 * Facebook, analytics and URL effects are read back through recording hooks: UnityPurchasing,
 * PlayGamesPlatform, FB, GoogleAnalyticsV4 events and Engine.OpenedUrls.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a player does in the main menu, each driven from its button as a player reaches it.
/// </summary>
public class MainMenuTests : GameTest
{
    /// <summary>
    /// Containers that the paint and road shops fill with spawned ItemBuy(Clone) buttons. A "#n"
    /// suffix in a path picks one of these same-named clones by index, as the clicks below use it.
    /// </summary>
    const string Cars = "UIMainMenu/PanelPaintShop/Content/ContentCar";
    const string Roads = "UIMainMenu/PanelRoadShop/Content/ContentRoad";

    [Fact]
    public void LaunchLoadsTablesPlaysMusicSignsInAndShowsTheTutorialOnce()
    {
        // The level-one weapon rows are loaded from the data tables at launch: Main deals 10, and
        // Armor's row reports 100 in its Damage column.
        Assert.Equal(10, Player.upgradeWeaponsInfo[WeaponEnum.Main].Damage);
        Assert.Equal(100, Player.upgradeWeaponsInfo[WeaponEnum.Armor].Damage);
        Assert.Contains("MainMenu", AudioSource.Played);
        Assert.True(Social.localUser.authenticated);
        Assert.True(Shown("UIMainMenu/Tutorial"));

        // On a second launch the tutorial stays hidden, so its first showing must be kept in saved
        // state.
        Restart();
        Assert.False(Shown("UIMainMenu/Tutorial"));
    }

    [Fact]
    public void TutorialSkipHidesItAfterItsClip()
    {
        // Skip does not hide the tutorial at once. It stays shown until its closing clip has run,
        // which the 0.5 s wait covers.
        Click("UIMainMenu/Tutorial/BtnSkip");
        Assert.True(Shown("UIMainMenu/Tutorial"));
        Wait(0.5f);
        Assert.False(Shown("UIMainMenu/Tutorial"));
    }

    [Fact]
    public void SettingsSliderAndToggleChangeAndKeepTheVolumes()
    {
        Click(Menu + "BtnSetting");
        // Held, the slider keeps its value: the toggle it turns back on does not jump to full.
        Assert.True(Engine.Drag("UIMainMenu/PanelSetting/SliderMusic", 0f));
        // The 0.4 set here is read back exactly from BattleManager, with no rounding or rescaling
        // on the way.
        Assert.True(Engine.Drag("UIMainMenu/PanelSetting/SliderMusic", 0.4f));
        Assert.Equal(0.4f, BattleManager.Instance.GetValueMusic());
        // Turning the sound toggle off sets the sound volume to 0 and swaps the toggle's graphic
        // from SoundCheck to SoundBg.
        Click("UIMainMenu/PanelSetting/ToggleSound");
        Assert.Equal(0f, BattleManager.Instance.GetValueSound());
        Assert.True(Shown("UIMainMenu/PanelSetting/ToggleSound/SoundBg"));
        Assert.False(Shown("UIMainMenu/PanelSetting/ToggleSound/SoundCheck"));

        Click("UIMainMenu/PanelSetting/BtnClose");
        Wait(0.5f);
        Assert.False(Shown("UIMainMenu/PanelSetting"));

        // Both volumes are read back after a restart, so both come from saved state and not from
        // the open panel.
        Restart();
        Assert.Equal(0.4f, BattleManager.Instance.GetValueMusic());
        Assert.Equal(0f, BattleManager.Instance.GetValueSound());
    }

    [Fact]
    public void BuyingAMainWeaponLevelRaisesThePipsLowersTheCoinsAndIsSaved()
    {
        // Worked numbers: the next main weapon level costs 300, so 1000 − 300 leaves 700. The
        // first pip turns to LevelOn, and the popup moves on to the following price, 600.
        SetCoins(1000);
        Click(Menu + "BtnUpgrade");
        Click("UIMainMenu/Upgrade/BtnMainWeapon");
        Assert.Equal("300", TextOf("UIMainMenu/Upgrade/PopupUpgrade/Content/TxtPrice"));

        Click("UIMainMenu/Upgrade/PopupUpgrade/Content/BtnBuy");
        Assert.Equal("LevelOn", Engine.Find("UIMainMenu/Upgrade/MainWeaponLevel/MainWeaponLevel1").GetComponent<Image>().sprite.name);
        Assert.Equal("700", TextOf("UIMainMenu/Upgrade/TxtCoin"));
        Assert.Equal("600", TextOf("UIMainMenu/Upgrade/PopupUpgrade/Content/TxtPrice"));

        Restart();
        // After the restart, Damage is 14 rather than the level-one 10. The upgrade info is
        // therefore reloaded from the table for the saved level 2.
        Assert.Equal(2, Player.levelWeapons[WeaponEnum.Main]);
        Assert.Equal(700, (int)Player.coin);
        Assert.Equal(14, Player.upgradeWeaponsInfo[WeaponEnum.Main].Damage);
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsShowsTheNotEnoughPopupAndChangesNothing()
    {
        // 400 coins is below the side weapon's price, so buying must only show AniNotEnough,
        // leaving the level at 0 and the coins at 400.
        SetCoins(400);
        Click(Menu + "BtnUpgrade");
        Click("UIMainMenu/Upgrade/BtnSideWeapon");
        Click("UIMainMenu/Upgrade/PopupUpgrade/Content/BtnBuy");

        Assert.True(Shown("UIMainMenu/AniNotEnough"));
        Assert.Equal(0, Player.levelWeapons[WeaponEnum.Side]);
        Assert.Equal(400, (int)Player.coin);
    }

    [Fact]
    public void PickupUpgradeBuysTheChosenItemsNextLevel()
    {
        SetCoins(1300);
        // Opening and closing the pickups panel first lets it build its rows before the weapon
        // purchase changes the coins and levels.
        Click(Menu + "BtnPickups");
        Click("UIMainMenu/PanelPickups/BtnBack");
        Wait(0.5f);
        // A weapon purchase refills the shared item rows with current levels.
        Click(Menu + "BtnUpgrade");
        Click("UIMainMenu/Upgrade/BtnMainWeapon");
        Click("UIMainMenu/Upgrade/PopupUpgrade/Content/BtnBuy");
        Click(Menu + "BtnPickups");
        // 1300 − 300 spent on the weapon leaves 1000. The pickups panel's own coin label must show
        // this when the panel reopens.
        Assert.Equal("1000", TextOf("UIMainMenu/PanelPickups/TxtCoin"));
        Click("UIMainMenu/PanelPickups/BtnMagnet");
        Assert.Equal("200", TextOf("UIMainMenu/PanelPickups/BtnUpgrade/TxtPrice"));

        // Magnet's next level costs 200. Buying it leaves 800, lights the first pip and saves the
        // new 4.5 s duration, and the label then shows the following price of 400.
        Click("UIMainMenu/PanelPickups/BtnUpgrade");
        Assert.Equal(2, Player.levelItems[ItemEnum.Magnet]);
        Assert.Equal(800, (int)Player.coin);
        Assert.Equal("LevelOn", Engine.Find("UIMainMenu/PanelPickups/Levels/Levels1").GetComponent<Image>().sprite.name);
        Assert.Equal(4.5f, PlayerPrefs.GetFloat("MagnetDuration"));
        Assert.Equal("400", TextOf("UIMainMenu/PanelPickups/BtnUpgrade/TxtPrice"));
    }

    [Fact]
    public void PaintShopSpawnsCarButtonsAndBuysTheChosenColour()
    {
        SetCoins(1500);
        Click(Menu + "BtnUpgrade");
        Click("UIMainMenu/Upgrade/BtnPaintShop");
        // The car buttons are spawned after the panel opens, not within the click, hence the short
        // wait before counting ten of them.
        Wait(0.1f);
        Assert.Equal(10, Engine.Find(Cars).transform.childCount);

        // Clone #1 is the red car, priced 1000. Buying it equips it at once, saves CurrentCar and
        // closes the shop after its 0.5 s animation.
        Click(Cars + "/ItemBuy(Clone)#1");
        Assert.Equal("UICarRed", Engine.Find("UIMainMenu/PanelPaintShop/Content/InfoCar").GetComponent<Image>().sprite.name);
        Assert.Equal("1000", TextOf("UIMainMenu/PanelPaintShop/Content/InfoCoin/TxtPrice"));
        Click("UIMainMenu/PanelPaintShop/Content/InfoCoin/BtnBuy");

        Assert.Equal(500, (int)Player.coin);
        Assert.Equal(CarColorEnum.Red, BattleManager.Instance.CurrentCarColor);
        Assert.Equal((int)CarColorEnum.Red, PlayerPrefs.GetInt("CurrentCar"));
        Wait(0.5f);
        Assert.False(Shown("UIMainMenu/PanelPaintShop"));
    }

    [Fact]
    public void RoadShopSpawnsRoadButtonsAndSelectsAndBuysARoad()
    {
        SetCoins(2500);
        Click(Menu + "BtnRoadShop");
        Wait(0.1f);
        Assert.Equal(7, Engine.Find(Roads).transform.childCount);
        // Equip is shown for the default road, which is owned, and it hides once an unowned road
        // is chosen.
        Assert.True(Shown("UIMainMenu/PanelRoadShop/Content/BtnEquip"));

        Click(Roads + "/ItemBuy(Clone)#" + (int)RoadEnum.Snow);
        Assert.Equal("UIRoadSnow", Engine.Find("UIMainMenu/PanelRoadShop/Content/InfoRoad").GetComponent<Image>().sprite.name);
        Assert.Equal("2000", TextOf("UIMainMenu/PanelRoadShop/Content/InfoCoin/TxtPrice"));
        Assert.False(Shown("UIMainMenu/PanelRoadShop/Content/BtnEquip"));
        // Snow costs 2000, leaving 500. Buying it marks Snow owned in memory and under the
        // RoadSnow key, equips it and saves CurrentRoad.
        Click("UIMainMenu/PanelRoadShop/Content/InfoCoin/BtnBuy");

        Assert.Equal(500, (int)Player.coin);
        Assert.True(Player.isBuyRoads[RoadEnum.Snow]);
        Assert.Equal(RoadEnum.Snow, BattleManager.Instance.CurrentRoadColor);
        Assert.Equal(1, PlayerPrefs.GetInt("RoadSnow"));
        Assert.Equal((int)RoadEnum.Snow, PlayerPrefs.GetInt("CurrentRoad"));
    }

    [Fact]
    public void CoinShopGoesThroughTheStoreWhichPaysOnlyWhenTheTestApproves()
    {
        // Without approval the store completes nothing, so Pack1 pays no coins. The click is still
        // logged to analytics under its Pack1/7000 label.
        Click(Menu + "BtnShop");
        Click("UIMainMenu/PanelShop/Content/BtnPack01");
        Assert.Equal(0, (int)Player.coin);
        Assert.Contains("Click/IAPShop/Pack1/7000", Engine.Find("UIMainMenu/GoogleAnalytics").GetComponent<GoogleAnalyticsV4>().Events);

        // ApproveNextPurchase covers one purchase only. Pack2 pays IAP_PACK2 and updates the coin
        // label to 18000, while the later Pack3 click pays nothing, as the restart confirms.
        UnityPurchasing.ApproveNextPurchase();
        Click("UIMainMenu/PanelShop/Content/BtnPack02");
        Assert.Equal(GameConfig.IAP_PACK2, (int)Player.coin);
        Assert.Equal("18000", TextOf("UIMainMenu/PanelShop/Content/TxtCoin"));

        Click("UIMainMenu/PanelShop/Content/BtnPack03");
        Restart();
        Assert.Equal(GameConfig.IAP_PACK2, (int)Player.coin);
    }

    [Fact]
    public void RewardedVideoPaysAHundredCoinsAndSaysSo()
    {
        // The video reward is paid within the click, shown in the notify panel and kept across a
        // restart.
        Click(Menu + "BtnVideo");
        Assert.Equal(100, (int)Player.coin);
        Assert.True(Shown("UIMainMenu/PanelNotifyInfo"));
        Assert.Equal("Congratulation!", TextOf("UIMainMenu/PanelNotifyInfo/Content/TxtTitle"));
        Restart();
        Assert.Equal(100, (int)Player.coin);
    }

    [Fact]
    public void LeaderboardAsksForLoginThenListsTheScoresWithMedals()
    {
        // 800 is reported before any login and must appear as this player's entry once the board
        // loads.
        Social.ReportScore(800, GPGS.leaderboard_high_score, ok => { });

        // Without a login, the first press shows the login panel instead of the board. Logging in
        // closes that panel, and a second press opens the board.
        Click(Menu + "BtnLeaderboard");
        Assert.True(Shown("UIMainMenu/Panel_Login"));
        Click("UIMainMenu/Panel_Login/BtnLogin");
        Assert.False(Shown("UIMainMenu/Panel_Login"));
        Click(Menu + "BtnLeaderboard");
        Wait(0.5f);
        // A lone player gets the gold medal only.
        Transform top = Engine.Find("UIMainMenu/LeaderBoard/Panel_LeaderBoard/ContentTopUser").transform;
        // ContentTopUser always holds one child more than there are entries, so the entries start
        // at child 1.
        Assert.Equal(2, top.childCount);
        Assert.Equal("MedalGold", top.GetChild(1).GetComponent<ItemLeaderBoard>().imgIconMedal.sprite.name);

        // With Ann at 900 and Bob at 700, the 800 score ranks 2. Ann gets gold and Bob, at child
        // 3, gets copper.
        PlayGamesPlatform.Instance.SubmitScore("a", "Ann", 900, GPGS.leaderboard_high_score);
        PlayGamesPlatform.Instance.SubmitScore("b", "Bob", 700, GPGS.leaderboard_high_score);
        Click(Menu + "BtnLeaderboard");
        Wait(0.5f);
        Assert.True(Shown("UIMainMenu/LeaderBoard/Panel_LeaderBoard"));
        // TxtLoading is hidden again once the scores have arrived.
        Assert.False(Shown("UIMainMenu/LeaderBoard/TxtLoading"));
        Assert.Equal(4, top.childCount);
        Assert.Equal("Ann", top.GetChild(1).GetComponent<ItemLeaderBoard>().txtName.text);
        Assert.Equal("MedalGold", top.GetChild(1).GetComponent<ItemLeaderBoard>().imgIconMedal.sprite.name);
        Assert.Equal("MedalCopper", top.GetChild(3).GetComponent<ItemLeaderBoard>().imgIconMedal.sprite.name);
        ItemLeaderBoard me = top.GetChild(2).GetComponent<ItemLeaderBoard>();
        Assert.Equal("800", me.txtScore.text);
        Assert.Equal("2", me.txtRankIndex.text);
        Assert.Equal(4, Engine.Find("UIMainMenu/LeaderBoard/Panel_LeaderBoard/Content").transform.childCount);
    }

    [Fact]
    public void FacebookLogsInWithPublishPermissionAndShares()
    {
        // The first press only logs in, asking for publish_actions, and shares nothing. The second
        // press shares the link, logs the success and shows the congratulation notice.
        Click(Menu + "BtnShareFB");
        Assert.True(FB.IsLoggedIn);
        Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);
        Assert.Empty(FB.Shared);

        Click(Menu + "BtnShareFB");
        Assert.Contains("https://developers.facebook.com/", FB.Shared);
        Assert.Contains("ShareLink success!", Engine.Logs);
        Assert.True(Shown("UIMainMenu/PanelNotifyInfo"));
        Assert.Equal("Congratulation!", TextOf("UIMainMenu/PanelNotifyInfo/Content/TxtTitle"));
        Assert.Equal("Share successfully", TextOf("UIMainMenu/PanelNotifyInfo/Content/TxtDescription"));
    }

    [Fact]
    public void AboutRateAndMoreGamesOpenTheirPanelAndUrls()
    {
        Click(Menu + "BtnAbout");
        Assert.True(Shown("UIMainMenu/PanelAbout"));
        // Rate opens the store page by package name through the market: scheme, and More Games
        // opens the developer page. OpenedUrls records both, in click order.
        Click(Menu + "BtnRate");
        Click(Menu + "BtnMoreGame");
        Assert.Equal(2, Engine.OpenedUrls.Count);
        Assert.Equal("market://details?id=" + GameConfig.PACKAGE_NAME, Engine.OpenedUrls[0]);
        Assert.StartsWith("https://play.google.com/store/apps/dev?id=", Engine.OpenedUrls[1]);

        // After About closes, Intro is still hidden, so closing the panel does not bring the intro
        // back.
        Click("UIMainMenu/PanelAbout/BtnClose");
        Wait(0.5f);
        Assert.False(Shown("UIMainMenu/PanelAbout"));
        Assert.False(Shown("UIMainMenu/Intro"));
    }

    [Fact]
    public void CrossPromotionOpensTheDownloadAndCloses()
    {
        // Download opens the promotion's Android link and logs an analytics event that starts with
        // Panel/ and ends with /1.
        Click("UIMainMenu/CrossPromotion/BtnDownload");
        Assert.Equal(Engine.Find("UIMainMenu/CrossPromotion").GetComponent<CrossPromotionController>().crossPromotion.LinkDownloadAndroid, Engine.OpenedUrls.Single());
        Assert.Contains(Engine.Find("UIMainMenu/GoogleAnalytics").GetComponent<GoogleAnalyticsV4>().Events, e => e.StartsWith("Panel/") && e.EndsWith("/1"));

        Click("UIMainMenu/CrossPromotion/BtnClose");
        Assert.False(Shown("UIMainMenu/CrossPromotion/BtnDownload"));
    }

    [Fact]
    public void EscapeClosesTheOpenPanel()
    {
        // The tutorial is skipped first so that the Escape below reaches the shop.
        Click("UIMainMenu/Tutorial/BtnSkip");
        Click(Menu + "BtnShop");
        Escape();
        Assert.False(Shown("UIMainMenu/PanelShop"));

        Click(Menu + "BtnUpgrade");
        Click("UIMainMenu/Upgrade/BtnArmor");
        // Escape closes only the innermost layer: the popup before Upgrade, then the paint shop
        // before Upgrade, which a further Escape closes.
        Escape();
        Assert.False(Shown("UIMainMenu/Upgrade/PopupUpgrade"));
        Assert.True(Shown("UIMainMenu/Upgrade"));

        Click("UIMainMenu/Upgrade/BtnPaintShop");
        Wait(0.5f);
        Escape();
        Assert.False(Shown("UIMainMenu/PanelPaintShop"));
        Assert.True(Shown("UIMainMenu/Upgrade"));
        Escape();
        Assert.False(Shown("UIMainMenu/Upgrade"));
    }

    [Fact]
    public void CheatDetectionShowsTheNoticeAndQuits()
    {
        // ObscuredInt is a struct, so it is boxed into an object before reflection changes its
        // private field, and the box is then cast back. Changing an unboxed copy would leave
        // Player.coin as it was.
        object coin = Player.coin;
        System.Reflection.FieldInfo hidden = typeof(ObscuredInt).GetField("m_Hidden", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        hidden.SetValue(coin, (int)hidden.GetValue(coin) ^ 0x55);
        Player.coin = (ObscuredInt)coin;

        // Opening Upgrade reads the coins and trips the detection. The Cheater Detected notice
        // shows at once, but quit is requested only after about 3 s.
        Click(Menu + "BtnUpgrade");
        Assert.True(Shown("UIMainMenu/PanelNotifyInfo"));
        Assert.Equal("Cheater Detected", TextOf("UIMainMenu/PanelNotifyInfo/Content/TxtTitle"));
        Assert.False(Engine.QuitRequested);
        Wait(3.1f);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void IntroCarSwitchesItsClipAndSprite()
    {
        Animator intro = Engine.Find("UIMainMenu/Intro").GetComponent<Animator>();
        SpriteRenderer car = intro.GetComponent<SpriteRenderer>();
        Assert.True(intro.GetCurrentAnimatorStateInfo(0).IsName("IntroGreenCar"));
        // The sprite and the played-sound list are cleared so that only the switch's own effects
        // are seen.
        car.sprite = null;
        AudioSource.Played.Clear();
        // One switch every 4 s, to the next clip.
        Wait(4.1f);
        Assert.True(intro.GetCurrentAnimatorStateInfo(0).IsName("IntroRedCar"));
        // The switch plays IntroGame exactly once and sets a sprite taken from
        // MainMenuScene.CarSprites.
        Assert.Equal(1, AudioSource.Played.Count(n => n == "IntroGame"));
        Assert.NotNull(car.sprite);
        Assert.Contains(car.sprite.name, MainMenuScene.CarSprites);
    }
}
