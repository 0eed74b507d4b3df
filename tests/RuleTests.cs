/*
 * Checks the rules beneath the game's features directly. These cover data-table lookups and their
 * null answers, first-run defaults, price and level caps, speed and boost arithmetic, enemy
 * levels, drop weights, health-bar colours, volume clamping and revival pricing. Most tests set
 * Player fields or call game methods directly and read the results back. They click through the
 * menu only where a rule is reached that way. Run tests call StartRun, PointerUp and Armor, then
 * wait for traffic to spawn before checking anything.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths the game's features rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void DataTablesAnswerLevelsOneToTenAndNullOtherwise()
    {
        DataManager data = Singleton<DataManager>.Instance;
        // The tables answer only levels 1 to 10 for names they know. Level 0, level 11, Turret or
        // Dualie all give null.
        Assert.Null(data.GetUpgradeInfoValue("MainWeapon", 0));
        Assert.Null(data.GetUpgradeInfoValue("MainWeapon", 11));
        Assert.Null(data.GetUpgradeInfoValue("Turret", 1));
        // The level-10 main weapon deals 65, and Boost's description joins its name and text with
        // a newline.
        Assert.Equal(65, data.GetUpgradeInfoValue("MainWeapon", 10).Damage);
        Assert.Null(data.GetObjectUpgradeItem("Boost", 0));
        Assert.Equal("Boost\nSeconds of unstoppable speed.", data.GetObjectUpgradeItem("Boost", 1).Description);
        Assert.Null(data.GetEnemyInfoValue("Dualie", 1));
        Assert.Equal(5, data.GetEnemyInfoValue("Chopper", 5).Level);
    }

    [Fact]
    public void FirstRunProfileDefaults()
    {
        // A fresh profile has no coins, Main and Armor at level 1, and Side at 0 with no upgrade
        // info. Every item is at 1, the pickup durations are 3, 4, 20, 5 and 5 s, music is full,
        // and the green car, the only one owned, sits on the default road.
        Assert.Equal(0, (int)Player.coin);
        Assert.Equal(1, Player.levelWeapons[WeaponEnum.Main]);
        Assert.Equal(0, Player.levelWeapons[WeaponEnum.Side]);
        Assert.Null(Player.upgradeWeaponsInfo[WeaponEnum.Side]);
        Assert.Equal(1, Player.levelWeapons[WeaponEnum.Armor]);
        Assert.All(Player.levelItems.Values, level => Assert.Equal(1, level));
        Profile profile = Profile.Instance;
        Assert.Equal(new[] { 3f, 4f, 20f, 5f, 5f }, new[] { profile.BoostDuration, profile.MagnetDuration, profile.HpDuration, profile.MulfactorDuration, profile.DoubleShootDuration });
        Assert.Equal(1f, profile.ValueMusic);
        Assert.Equal(CarColorEnum.Green, BattleManager.Instance.CurrentCarColor);
        Assert.Equal(RoadEnum.Default, BattleManager.Instance.CurrentRoadColor);
        Assert.True(Player.isBuyCars[CarColorEnum.Green]);
        Assert.False(Player.isBuyCars[CarColorEnum.Red]);
    }

    [Fact]
    public void NextItemLevelStopsAtTheCap()
    {
        Player.levelItems[ItemEnum.Magnet] = 4;
        Player.levelItems[ItemEnum.Boost] = 10;
        // GetListItemNext gives each item's next level but stops at 10: Magnet 4 gives 5, while
        // Boost 10 stays 10. It fills and returns Player.upgradeItemsInfo itself rather than a new
        // dictionary.
        var next = BattleManager.Instance.GetListItemNext();
        Assert.Equal(5, next[ItemEnum.Magnet].Level);
        Assert.Equal(10, next[ItemEnum.Boost].Level);
        Assert.Same(Player.upgradeItemsInfo, next);
    }

    [Fact]
    public void PickupUpgradeNeedsCoinsUpToThePriceAndStopsAtLevelTen()
    {
        Click(Menu + "BtnPickups");
        Click("UIMainMenu/PanelPickups/BtnMagnet");
        // The coin check is inclusive. price − 1 fails with AniNotEnough and leaves the level
        // unchanged, while exactly the price buys the level and leaves 0.
        int price = int.Parse(TextOf("UIMainMenu/PanelPickups/BtnUpgrade/TxtPrice"));
        SetCoins(price - 1);
        Click("UIMainMenu/PanelPickups/BtnUpgrade");
        Assert.True(Shown("UIMainMenu/AniNotEnough"));
        Assert.Equal(1, Player.levelItems[ItemEnum.Magnet]);
        SetCoins(price);
        Click("UIMainMenu/PanelPickups/BtnUpgrade");
        Assert.Equal(2, Player.levelItems[ItemEnum.Magnet]);
        Assert.Equal(0, (int)Player.coin);

        // At level 10 the upgrade button is hidden and one ShowPriceToUI error is logged. Calling
        // the handler directly then changes neither the level nor the coins.
        SetCoins(100000);
        Player.levelItems[ItemEnum.Hp] = 10;
        Click("UIMainMenu/PanelPickups/BtnHp");
        Assert.False(Shown("UIMainMenu/PanelPickups/BtnUpgrade"));
        // The hidden button's price text is not found: the engine looks only at active children.
        Assert.Contains("ShowPriceToUI", Engine.Errors.Single());
        Engine.Errors.Clear();
        Engine.Find("UIMainMenu/PanelPickups").GetComponent<PickupUpgrade>().Event_Button_Upgrade();
        Assert.Equal(10, Player.levelItems[ItemEnum.Hp]);
        Assert.Equal(100000, (int)Player.coin);
    }

    [Fact]
    public void PaintShopPricesSpecialCarsHigherAndOffersEquipForOwnedColours()
    {
        Click(Menu + "BtnUpgrade");
        Click("UIMainMenu/Upgrade/BtnPaintShop");
        Wait(0.1f);
        // The owned green car shows Equip in place of a price.
        Assert.True(Shown("UIMainMenu/PanelPaintShop/Content/BtnEquip"));
        Assert.False(Shown("UIMainMenu/PanelPaintShop/Content/InfoCoin"));

        // Clone #6 is priced 1500, above red's 1000. With no coins, buying it shows AniNotEnough
        // and keeps the green car.
        Click("UIMainMenu/PanelPaintShop/Content/ContentCar/ItemBuy(Clone)#6");
        Assert.Equal("1500", TextOf("UIMainMenu/PanelPaintShop/Content/InfoCoin/TxtPrice"));
        Assert.False(Shown("UIMainMenu/PanelPaintShop/Content/BtnEquip"));

        Click("UIMainMenu/PanelPaintShop/Content/InfoCoin/BtnBuy");
        Assert.True(Shown("UIMainMenu/AniNotEnough"));
        Assert.Equal(CarColorEnum.Green, BattleManager.Instance.CurrentCarColor);
    }

    [Fact]
    public void RoadShopPriceIsZeroForARoadUnlockedByItsAchievement()
    {
        // Snow is saved as the current road but is not owned, so the shop opens on it at 2000. The
        // failed purchase sets the back-button state to PopupNotEnoughMoney.
        Profile.Instance.Save("CurrentRoad", (int)RoadEnum.Snow);
        Restart();
        Click(Menu + "BtnRoadShop");
        Wait(0.1f);
        Assert.Equal("2000", TextOf("UIMainMenu/PanelRoadShop/Content/InfoCoin/TxtPrice"));
        Click("UIMainMenu/PanelRoadShop/Content/InfoCoin/BtnBuy");
        Assert.True(Shown("UIMainMenu/AniNotEnough"));
        Assert.Equal(State.PopupNotEnoughMoney, FunctionButtonBack.Instance.state);
        Assert.False(Player.isBuyRoads[RoadEnum.Snow]);
        Assert.Equal(0, (int)Player.coin);

        Social.ReportProgress("achievement_other", 100, ok => { });
        // Reporting the achievement at index 4 of lstAchievementID, then logging in, marks
        // RoadSnow unlocked. After a restart the shop prices Snow at 0 and offers Equip.
        Social.ReportProgress(Plugin.GameServiceController.instance.googlePlayService.lstAchievementID[4], 100, ok => { });
        Click(Menu + "BtnLeaderboard");
        Click("UIMainMenu/Panel_Login/BtnLogin");
        Assert.True(Global_Utils.GetUnlockRoad("RoadSnow"));
        Restart();
        Click(Menu + "BtnRoadShop");
        Wait(0.1f);
        Assert.Equal("0", TextOf("UIMainMenu/PanelRoadShop/Content/InfoCoin/TxtPrice"));
        Assert.True(Shown("UIMainMenu/PanelRoadShop/Content/BtnEquip"));
    }

    [Fact]
    public void SpeedStepsStopAfterFourAndABoostRaisesSpeedsOnlyWhileItLasts()
    {
        StartRun();
        Engine.PointerUp();
        Armor();
        Wait(2.5f);
        BattleManager battle = BattleManager.Instance;
        // Six steps are asked for but the count stops at 4. At that point the background plus
        // reads 1.4 and the hazard plus 4.84.
        for (int i = 0; i < 6; i++)
        {
            battle.SetSpeedLevelGame();
        }
        Assert.Equal(4, battle.CountSpeedLevel);
        Assert.Equal(1.4f, battle.BackgroundSpeedPlus, 3);
        Assert.Equal(4.84f, battle.SpeedHazardPlus, 3);

        // Immortal mode changes a live enemy's speed, and stopping it restores the exact earlier
        // value.
        Enemy enemy = Traffic().First().GetComponent<Enemy>();
        float speed = enemy.Speed;
        Car.StartImmortalMode();
        Assert.NotEqual(speed, enemy.Speed);
        Car.StopImmortalMode();
        Assert.Equal(speed, enemy.Speed);

        // After Init resets the steps, a speed step taken during a boost leaves the current
        // background speed at 0.95 while the plus reads 1.5. Once the boost ends within 3.5 s, the
        // plus falls back to the current 0.95.
        battle.Init();
        Car.StartImmortalMode();
        battle.SetSpeedLevelGame();
        Assert.Equal(0.95f, battle.BackgroundSpeedCurrent, 3);
        Assert.Equal(1.5f, battle.BackgroundSpeedPlus, 3);
        Wait(3.5f);
        Assert.Equal(0.95f, battle.BackgroundSpeedPlus, 3);
    }

    /// <summary>
    /// True when some spawned traffic car carries the Point value that its own type's table row
    /// gives at this level.
    /// </summary>
    static bool EnemyAtLevel(int level)
    {
        return Traffic().Select(go => go.GetComponent<Enemy>())
            .Any(e => e.Score == DataManager.Instance.GetEnemyInfoValue(e.Type.ToString(), level).Point);
    }

    [Fact]
    public void EnemyLevelFollowsTheScore()
    {
        StartRun();
        Engine.PointerUp();
        Armor();
        // A score of 2500 spawns level-2 enemies and none at level 1, and 12000 spawns level 5.
        Player.score = 2500f;
        Wait(2.5f);
        Assert.True(EnemyAtLevel(2));
        Assert.False(EnemyAtLevel(1));

        Player.score = 12000f;
        Wait(2.5f);
        Assert.True(EnemyAtLevel(5));
    }

    [Fact]
    public void DropsFollowTheirWeights()
    {
        StartRun();
        Enemy enemy = PoolManager.Instance.GetFreeObject("WeakCar", new Vector3(0, 8, 0)).GetComponent<Enemy>();
        enemy.Init(1);
        // Sized for PickUpType values up to 9. 20000 draws keep the sampling spread inside the
        // ranges below: coin 80–85 %, magnet 2–4 % and double shoot 1.2–3 %.
        int[] counts = new int[10];
        for (int i = 0; i < 20000; i++)
        {
            counts[(int)enemy.RandomPickUpWithRatio()]++;
        }
        Assert.InRange(counts[(int)PickUpType.Coin] / 20000f, 0.80f, 0.85f);
        Assert.InRange(counts[(int)PickUpType.Magnet] / 20000f, 0.02f, 0.04f);
        Assert.InRange(counts[(int)PickUpType.DoubleShoot] / 20000f, 0.012f, 0.03f);
    }

    [Fact]
    public void HealthBarColoursFollowTheThresholds()
    {
        StartRun();
        HealthBar bar = PoolManager.Instance.GetFreeObject("WeakCar", new Vector3(0, 8, 0)).GetComponentInChildren<HealthBar>();
        SpriteRenderer sprite = bar.SprHp;
        Color green, orange, red;
        ColorUtility.TryParseHtmlString(Profile.Color3, out green);
        ColorUtility.TryParseHtmlString(Profile.Color2, out orange);
        ColorUtility.TryParseHtmlString(Profile.Color1, out red);

        // Full health hides the bar. 0.65 gives Color3, 0.25 Color2, and 0.1 or even −1 Color1.
        // NaN shrinks the fill to zero width.
        bar.SetCurrentPercent(1f);
        Assert.Equal(Color.clear, sprite.color);
        bar.SetCurrentPercent(0.65f);
        Assert.Equal(green, sprite.color);
        bar.SetCurrentPercent(0.25f);
        Assert.Equal(orange, sprite.color);
        bar.SetCurrentPercent(0.1f);
        Assert.Equal(red, sprite.color);
        bar.SetCurrentPercent(-1f);
        Assert.Equal(red, sprite.color);
        bar.SetCurrentPercent(float.NaN);
        Assert.Equal(0f, bar.PercentHealth.localScale.x);
    }

    [Fact]
    public void SoundVolumesAreClampedToZeroAndOne()
    {
        SoundManager sound = Singleton<SoundManager>.Instance;
        // The private AudioSource fields are read by reflection. 1.3 is stored as 1 and −0.2 as 0.
        FieldInfo sfx = typeof(SoundManager).GetField("m_SfxSource", BindingFlags.Instance | BindingFlags.NonPublic);
        FieldInfo music = typeof(SoundManager).GetField("m_BgMusic", BindingFlags.Instance | BindingFlags.NonPublic);
        sound.SetSoundVolume(1.3f);
        Assert.Equal(1f, ((AudioSource)sfx.GetValue(sound)).volume);
        sound.SetMusicVolume(-0.2f);
        Assert.Equal(0f, ((AudioSource)music.GetValue(sound)).volume);
    }

    [Fact]
    public void SaveMePriceRisesWithEachRevivalUpToItsLastTier()
    {
        SetCoins(100000);
        StartRun();
        // At Index 3 a revival costs 1000, and declining with Escape leads to game over and leaves
        // Index at 1. Index 12 still costs 5000, the last tier, once the panel is enabled again.
        SaveMe.Index = 3;
        Car.DamageHurt(1000);
        Wait(2f);
        Assert.Equal("1000", TextOf("InGameManager/PanelSaveMe/TxtCoin"));
        Escape();
        Assert.True(Shown("InGameManager/PanelGameOver"));
        Assert.Equal(1, SaveMe.Index);

        SaveMe.Index = 12;
        Engine.Find("InGameManager/PanelSaveMe").SetActive(true);
        Assert.Equal("5000", TextOf("InGameManager/PanelSaveMe/TxtCoin"));
    }

    [Fact]
    public void ObstaclesKillTheCarUnlessBoostedWhenTheyBurstIntoCoins()
    {
        StartRun();
        Engine.PointerUp();
        // While boosted, touching a road obstacle leaves health full and bursts the obstacle into
        // at least three coins. After the boost wears off, a rocket takes health to zero.
        Car.StartImmortalMode();
        PoolManager.Instance.GetFreeObject(Prefabs.RoadObstacle(RoadEnum.Default), Car.transform.position).GetComponent<Obstacle>().Init();
        Wait(0.1f);
        Assert.Equal(1f, Car.CurrentPercentHealth);
        Assert.True(PoolManager.Instance.GetCount("PickupCoin") >= 3);

        Wait(3.5f);
        PoolManager.Instance.GetFreeObject("Rocket", Car.transform.position).GetComponent<Obstacle>().Init();
        Wait(0.1f);
        Assert.Equal(0f, Car.CurrentPercentHealth);
    }
}
