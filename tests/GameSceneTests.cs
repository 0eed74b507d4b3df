using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

/// <summary>
/// What a player does in the game scene, played from the main menu's play button with a held pointer.
/// </summary>
public class GameSceneTests : GameTest
{
    const string Hud = "InGameManager/GameHud/";

    /// <summary>
    /// Pooled instances are named after their prefab with the (Clone) suffix, and only active ones
    /// are found, so this counts what is live at the moment.
    /// </summary>
    static int Count(string prefab) { return Engine.FindActive(prefab + "(Clone)").Count; }

    static GameObject Spawn(string prefab, Vector3 position)
    {
        return PoolManager.Instance.GetFreeObject(prefab, position, true);
    }

    static Enemy SpawnEnemy(string prefab, Vector3 position)
    {
        Enemy enemy = Spawn(prefab, position).GetComponent<Enemy>();
        enemy.Init(1);
        return enemy;
    }

    /// <summary>Keeps the car boosted, so hazards and bullets can't end the run.</summary>
    static void Boosted(float seconds)
    {
        // Steps of 2.5 seconds from zero renew the boost at t = 0, 2.5, 5 and so on while t <
        // seconds, so Boosted(4f) waits 5 seconds and Boosted(15f) waits 15.
        for (float t = 0; t < seconds; t += 2.5f)
        {
            Car.StartImmortalMode();
            Wait(2.5f);
        }
    }

    [Fact]
    public void PlayLoadsTheGameSceneAndTheRunStartsAfterTheTutorial()
    {
        // The click shows the fill panel and loading animation at once; one second later the menu
        // is gone and the tutorial waits with the score still at 0.
        Assert.True(Engine.Click(Menu + "BtnPlay"));
        Assert.True(Shown("UIMainMenu/PanelFill"));
        Assert.True(Shown("Loading/AnimLoading"));
        Wait(1f);
        Assert.Null(Engine.Find("UIMainMenu"));
        Assert.False(Shown("Loading/AnimLoading"));
        Assert.True(Shown("InGameManager/Tutorial"));
        Assert.Equal(0f, Player.score);

        Click("InGameManager/Tutorial/BtnPlay");
        Wait(2f);
        Assert.False(Shown("InGameManager/Tutorial"));
        // Two seconds of running give a score between 15 and 17, and the HUD shows its integer
        // part.
        Assert.InRange(Player.score, 15f, 17f);
        Assert.Equal(((int)Player.score).ToString(), TextOf(Hud + "TxtScore"));
    }

    [Fact]
    public void HeldPointerMovesTheCarAndFiresMainAndSideBullets()
    {
        Profile.Instance.Save("SideWeapon", 1);
        Restart();
        StartRun();
        // After a release, the first press at 200 leaves the car where it was; only the drag from
        // it to 260 moves the car.
        Engine.PointerUp();
        Wait(0.1f);
        float x = Car.transform.position.x;
        Engine.PointerDown(200, 100);
        Wait(0.1f);
        Assert.Equal(x, Car.transform.position.x, 3);
        Engine.PointerDown(260, 100);
        Wait(0.2f);

        // At the stub camera's default orthographic size of 5 and aspect 540/960 = 0.5625, a
        // 60-pixel drag maps to 60/540 × 2 × 5 × 0.5625 = 0.625 world units, inside this range.
        Assert.InRange(Car.transform.position.x - x, 0.6f, 0.75f);
        Assert.True(Count("BulletMain") > 0);
        Assert.True(Count("BulletSideWeapon") > 0);

        // With the pointer up, no new main bullets may appear, and 2 seconds must be enough for
        // those in flight to be gone.
        Engine.PointerUp();
        Wait(2f);
        Assert.Equal(0, Count("BulletMain"));
    }

    [Fact]
    public void EnemyWavesComeDownAndDieIntoScoreAndDrops()
    {
        StartRun();
        Wait(9f);
        // Nine seconds of play must bring kills worth at least 10 points each, with score texts,
        // explosions and coins made in their pools.
        Assert.True(Player.enemyKilled > 0);
        Assert.True(Player.killScore >= 10 * Player.enemyKilled);
        Assert.True(PoolManager.Instance.GetCount("TextScore") > 0);
        Assert.True(PoolManager.Instance.GetCount("CarExplosion") > 0);
        Assert.True(PoolManager.Instance.GetCount("PickupCoin") + PoolManager.Instance.GetCount("PickupCoin10") > 0);
    }

    [Fact]
    public void BulletsDamageEnemiesByWeaponLevel()
    {
        Profile.Instance.Save("SideWeapon", 2);
        Restart();
        StartRun();
        Engine.PointerUp();
        Wait(0.1f);
        DataManager data = DataManager.Instance;
        float health = data.GetEnemyInfoValue("WeakCar", 1).Health;
        int main = data.GetUpgradeInfoValue("MainWeapon", 1).Damage;
        int side = data.GetUpgradeInfoValue("SideWeapon", 2).Damage;
        Enemy enemy = SpawnEnemy("WeakCar", new Vector3(0, 2, 0));
        HealthBar bar = enemy.GetComponentInChildren<HealthBar>();
        // Taken inactive, so its Direction can be set before it becomes active and starts to move.
        GameObject bullet = PoolManager.Instance.GetFreeObject("BulletMain", new Vector3(0, 1.5f, 0), false);
        bullet.GetComponent<Bullet>().Direction = DirectionBullet.Up;
        bullet.SetActive(true);
        Wait(0.1f);
        // One main hit takes main/health off the bar: with health 100 and main damage 10 the bar
        // reads 0.9.
        Assert.Equal(1 - main / health, bar.GetPercent(), 3);
        Assert.False(bullet.activeSelf);

        GameObject sideBullet = PoolManager.Instance.GetFreeObject("BulletSideWeapon", new Vector3(0, 1.5f, 0), false);
        sideBullet.GetComponent<Bullet>().Direction = DirectionBullet.Left30;
        sideBullet.SetActive(true);
        Wait(0.1f);
        // The side bullet, fired up-left from the same point, must also hit and add its level-2
        // damage: with side damage 5 the bar from the example above reads 0.85.
        Assert.Equal(1 - (main + side) / health, bar.GetPercent(), 3);
    }

    [Fact]
    public void FuelTruckBlastKillsItsNeighboursInAChain()
    {
        StartRun();
        Engine.PointerUp();
        Wait(0.1f);
        Enemy truck = SpawnEnemy("FuelTruck", new Vector3(0, 3, 0));
        SpawnEnemy("FuelTruck", new Vector3(2, 3, 0));
        // In reach of both blasts, it dies once.
        SpawnEnemy("WeakCar", new Vector3(1, 3, 0));
        Enemy far = SpawnEnemy("WeakCar", new Vector3(4.5f, 3, 0));
        long killed = Player.enemyKilled;

        truck.Die();
        // Four kills: the first truck, the second truck 2 away, the WeakCar between them counted
        // once, and the far WeakCar, 4.5 from the first truck but only 2.5 from the second, so
        // reached only by the chain.
        Assert.Equal(killed + 4, Player.enemyKilled);
        Assert.False(far.gameObject.activeSelf);
        Assert.True(PoolManager.Instance.GetCount("BigExplosion") > 0);
    }

    [Fact]
    public void RammingAnEnemyHeadOnKillsItAndHurtsTheCar()
    {
        StartRun();
        Engine.PointerUp();
        Wait(0.1f);
        // Placed on the car itself so the two overlap on the next physics step; the ram must cost
        // the car a tenth of its health.
        Enemy enemy = SpawnEnemy("WeakCar", Car.transform.position);
        Wait(0.1f);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(0.9f, Car.CurrentPercentHealth, 3);
        Assert.Equal(0.9f, Engine.Find(Hud + "HealthBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
    }

    [Fact]
    public void PickUpsGiveCoinsAndPowers()
    {
        StartRun();
        Engine.PointerUp();
        Wait(0.1f);
        Vector3 at = Car.transform.position;
        Spawn("PickupCoin", at);
        Spawn("PickupCoin10", at);
        Wait(0.1f);
        // The two coin pickups together must give 6 coins, shown as text on the HUD.
        Assert.Equal(6, (int)Player.coin);
        Assert.Equal("6", TextOf(Hud + "TxtCoin"));

        Spawn("PickUpMagnet", at);
        Spawn("PickUpScoreX3", at);
        Wait(0.1f);
        Assert.True(Car.IsUseMagnet);
        Assert.Equal(3, Car.MulFactor);

        // Health is lowered first so the repair pickup has something to restore.
        Car.DamageHurt(50);
        Spawn("PickUpRepairHealth", Car.transform.position);
        Wait(0.1f);
        Assert.Equal(0.7f, Car.CurrentPercentHealth, 3);

        Spawn("PickUpDoubleShoot", Car.transform.position);
        Wait(0.1f);
        // A press at x = 270, the middle of the 540-pixel stub screen, and a single frame give one
        // volley, whose two main bullets sit 0.2 either side of the car.
        Engine.PointerDown(270, 100);
        Engine.Run(Engine.FrameTime);
        float carX = Car.transform.position.x;
        Assert.Equal(2, Engine.FindActive("BulletMain(Clone)").Count(b => Mathf.Abs(Mathf.Abs(b.transform.position.x - carX) - 0.2f) < 0.01f));

        Spawn("PickUpImmortal", Car.transform.position);
        Wait(0.1f);
        Assert.True(Car.IsImmortalMode());
        Assert.True(Count("EffectBoost") == 1);
        // Three seconds later the immortal mode is over and has left one DestroyAllEnemies behind.
        Wait(3f);
        Assert.False(Car.IsImmortalMode());
        Assert.Equal(1, Count("DestroyAllEnemies"));

        // The collected coins must survive a Restart.
        Restart();
        Assert.Equal(6, (int)Player.coin);
    }

    [Fact]
    public void RocketsAndHazardsComeAfterTheirWarnings()
    {
        StartRun();
        Armor();
        Wait(0.1f);
        for (int i = 0; i < 6; i++)
        {
            // ShowWarning is invoked by name six times, 0.1 seconds apart, then 2.5 seconds more
            // pass so that the rockets and hazards that follow their warnings have appeared.
            EnemyGenerator.Instance.Invoke("ShowWarning", 0);
            Wait(0.1f);
        }
        Wait(2.5f);
        Assert.True(PoolManager.Instance.GetCount("Warning") > 0);
        Assert.True(PoolManager.Instance.GetCount("Rocket") > 0);
        Assert.True(Count(Prefabs.RoadObstacle(RoadEnum.Default)) > 0);
        Assert.Contains("Warning", AudioSource.Played);
        Assert.Contains("Rocket", AudioSource.Played);
    }

    [Fact]
    public void HomingWarningFollowsTheCarBeforeItsRocket()
    {
        StartRun();
        Engine.PointerUp();
        Wait(0.1f);
        // RocketTarget is not public, so it is fetched by reflection and the enumerator it returns
        // is run as a coroutine.
        System.Reflection.MethodInfo homing = typeof(EnemyGenerator).GetMethod("RocketTarget", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        EnemyGenerator.Instance.StartCoroutine((System.Collections.IEnumerator)homing.Invoke(EnemyGenerator.Instance, null));
        // Single throws unless exactly one warning is active.
        GameObject warning = Engine.FindActive("Warning(Clone)").Single();
        float x = warning.transform.position.x;
        // The press at 270 starts the hold and the one at 400 drags the car right, so a warning
        // that follows the car must move to a larger x.
        Engine.PointerDown(270, 100);
        Engine.PointerDown(400, 100);
        Wait(0.5f);
        Assert.True(warning.transform.position.x > x);
        Wait(2.5f);
        Assert.True(Count("Rocket") == 1);
    }

    [Fact]
    public void PlaneRunsDropBombsThatBlowUp()
    {
        StartRun();
        Armor();
        Wait(3.1f);
        for (int i = 0; i < 4; i++)
        {
            // After 3.1 seconds of play, four plane runs are invoked 0.1 seconds apart, and 7
            // seconds are left for their bombs to fall and explode.
            EnemyGenerator.Instance.Invoke("SpawnPlane", 0);
            Wait(0.1f);
        }
        Wait(7f);
        Assert.True(PoolManager.Instance.GetCount("PlaneShadow") > 0);
        Assert.True(PoolManager.Instance.GetCount("BombPlane") > 1);
        Assert.Contains("BombFall", AudioSource.Played);
        Assert.Contains("Bomb_explosion", AudioSource.Played);
        Assert.True(PoolManager.Instance.GetCount("BigExplosion") > 0);
    }

    [Fact]
    public void ChoppersFlyInAndTheirGunsShootTheCar()
    {
        StartRun();
        Engine.PointerUp();
        Armor();
        // No traffic, rockets, hazards or bombs: only the chopper's bullets can reach the car.
        EnemyGenerator.Instance.RestartAll();
        foreach (GameObject traffic in Traffic())
        {
            traffic.SetActive(false);
        }
        EnemyGenerator.Instance.SpawnChopperEnemies();
        // Exactly one chopper must appear, from one side or the other, with its sound.
        Assert.Equal(1, Count("ChopperLeft") + Count("ChopperRight"));
        Assert.Contains("Chopper", AudioSource.Played);
        // Four seconds for at least three enemy bullets to be made, then three more for them to
        // hurt the car.
        Wait(4f);
        Assert.True(PoolManager.Instance.GetCount("BulletEnemy") >= 3);
        Wait(3f);
        Assert.True(Car.m_CurrentHealth < Car.m_Health);
    }

    [Fact]
    public void TankBossThenPlaneBossFightAndDieIntoCoinsAndReward()
    {
        // Lowered to 20 so the tank boss shows within the first seconds of boosted driving.
        GameConfig.DistanceShowBoss = 20;
        StartRun();
        Armor();
        Wait(3f);
        Boosted(15f);
        Boss tank = Engine.FindActive("Boss(Clone)").Single().GetComponent<Boss>();
        Assert.True(EnemyGenerator.Instance.IsBossVisible);
        Assert.True(PoolManager.Instance.GetCount("TankBossWarning") == 1);
        Assert.True(PoolManager.Instance.GetCount("TankBullet") > 0);

        long kills = Player.killScore;
        // With main damage 5000 the tank must die within the 5 seconds Boosted(4f) waits, adding
        // at least 500 kill score and at least 10 coins.
        Player.upgradeWeaponsInfo[WeaponEnum.Main] = new UpgradeInfo { Damage = 5000 };
        Boosted(4f);
        Assert.False(tank.gameObject.activeSelf);
        Assert.False(EnemyGenerator.Instance.IsBossVisible);
        Assert.True(Player.killScore >= kills + 500);
        Assert.True(PoolManager.Instance.GetCount("PickupCoin") + PoolManager.Instance.GetCount("PickupCoin10") >= 10);

        // Damage 1 keeps the plane boss alive long enough to fire its bullets and rockets; its
        // holder must sit at y = 3.6.
        Player.upgradeWeaponsInfo[WeaponEnum.Main] = new UpgradeInfo { Damage = 1 };
        Wait(3f);
        Boosted(15f);
        BossPlane plane = Engine.FindActive("Plane").Single().GetComponent<BossPlane>();
        Assert.Equal(3.6f, plane.transform.parent.position.y, 3);
        Assert.True(PoolManager.Instance.GetCount("PlaneBullet") > 0);
        Assert.True(PoolManager.Instance.GetCount("RocketPlane") > 0);

        kills = Player.killScore;
        // With damage 9000 the plane boss must die within Boosted(5f), which again waits 5
        // seconds, adding at least 1000 kill score.
        Player.upgradeWeaponsInfo[WeaponEnum.Main] = new UpgradeInfo { Damage = 9000 };
        Boosted(5f);
        Assert.False(plane.transform.parent.gameObject.activeSelf);
        Assert.True(Player.killScore >= kills + 1000);
    }

    [Fact]
    public void DistanceStepsRaiseSpeedOpenGatesAndBringChoppers()
    {
        StartRun();
        Armor();
        // Half a point below 200, so the 0.2-second wait crosses 200 and must bring the first
        // speed step, one gate and the speed-up sound.
        Player.score = 199.5f;
        Wait(0.2f);
        Assert.Equal(1, BattleManager.Instance.CountSpeedLevel);
        Assert.Equal(0.95f, BattleManager.Instance.BackgroundSpeedPlus, 3);
        Assert.Equal(0.6f, BattleManager.Instance.SpeedEnemyPlus, 3);
        Assert.Equal(3, EnemyGenerator.Instance.StyleEnemy);
        Assert.Equal(1, Count("Gate"));
        Assert.Contains("SpeedUp", AudioSource.Played);

        // Likewise half a point below 800, which must switch chopper spawning on and bring one
        // chopper.
        Player.score = 799.5f;
        Wait(0.2f);
        Assert.True(EnemyGenerator.Instance.Is_Spawn_Chopper);
        Assert.Equal(1, Count("ChopperLeft") + Count("ChopperRight"));
    }

    [Fact]
    public void RoadScrollsWithTheBackgroundSpeed()
    {
        StartRun();
        // material returns the renderer's own copy, and its y offset must grow by 0.8 per second:
        // 0.4 after the 0.5-second wait.
        Material road = Engine.Find("Road").GetComponent<Renderer>().material;
        float offset = road.mainTextureOffset.y;
        Wait(0.5f);
        Assert.Equal(offset + 0.5f * 0.8f, road.mainTextureOffset.y, 2);
        Assert.Equal("RoadDefault", road.name);
    }

    [Fact]
    public void HudShowsTheBoostOnTheSpeedNeedle()
    {
        StartRun();
        Animator needle = Engine.Find(Hud + "Needle").GetComponent<Animator>();
        // The needle must switch to the fast state while the boost lasts and be back to normal 3.5
        // seconds after it starts.
        Assert.True(needle.GetCurrentAnimatorStateInfo(0).IsName("VelocityNormal"));
        Car.StartImmortalMode();
        Wait(0.5f);
        Assert.True(needle.GetCurrentAnimatorStateInfo(0).IsName("VelocityFast"));
        Assert.True(Engine.Find(Hud + "TxtScore").GetComponent<Animator>().enabled);
        Wait(3f);
        Assert.True(needle.GetCurrentAnimatorStateInfo(0).IsName("VelocityNormal"));
    }

    [Fact]
    public void PauseResumeAndVolumeFromThePausePanel()
    {
        StartRun();
        Click(Hud + "BtnPause");
        Assert.True(Shown("InGameManager/PauseRoot"));
        // With timeScale at 0, Time.Advance makes deltaTime 0, so the one-second wait must leave
        // the score unchanged.
        Assert.Equal(0f, Time.timeScale);
        float score = Player.score;
        Engine.Find("InGameManager/PauseRoot/PanelGamePause/SliderMusic").GetComponent<UnityEngine.UI.Slider>().value = 0.3f;
        Wait(1f);
        Assert.Equal(score, Player.score);
        // The slider must store its value as the MusicSetting float, which GetFloat reads back.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicSetting"));

        Click("InGameManager/PauseRoot/PanelGamePause/BtnResume");
        Wait(0.5f);
        Assert.False(Shown("InGameManager/PauseRoot"));
        Assert.Equal(1f, Time.timeScale);
        Wait(0.5f);
        Assert.True(Player.score > score);

        // Escape must open the pause panel when it is closed and close it when it is open.
        Escape();
        Assert.True(Shown("InGameManager/PauseRoot"));
        Escape();
        Assert.False(Shown("InGameManager/PauseRoot"));

        // Losing focus must pause the run and show the pause panel.
        Engine.ApplicationPause(true);
        Assert.True(BattleManager.Instance.IsPause);
        Assert.True(Shown("InGameManager/PauseRoot"));
    }

    [Fact]
    public void RestartAndHomeFromThePausePanel()
    {
        StartRun();
        Wait(3f);
        Click(Hud + "BtnPause");
        Click("InGameManager/PauseRoot/PanelGamePause/BtnRestart");
        // Restart must reset the score and timeScale and bring back the tutorial.
        Assert.Equal(0f, Player.score);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("InGameManager/Tutorial"));
        Assert.False(Shown("InGameManager/PauseRoot"));

        Click("InGameManager/Tutorial/BtnPlay");
        Wait(0.5f);
        // The new run begins like a first one: no speed step, gate or chopper at distance 0.
        Assert.Equal(0, BattleManager.Instance.CountSpeedLevel);
        Assert.Equal(0, Count("Gate"));
        Assert.Equal(0, Count("ChopperLeft") + Count("ChopperRight"));
        Click(Hud + "BtnPause");
        Click("InGameManager/PauseRoot/PanelGamePause/BtnHome");
        Wait(0.2f);
        Assert.True(Shown("UIMainMenu/PanelMainMenu"));
        Assert.Null(Engine.Find("InGameManager"));
    }

    [Fact]
    public void DeathOffersSaveMeAndARevivalForCoins()
    {
        // 500 coins cover the 200 the revive costs, leaving 300.
        SetCoins(500);
        StartRun();
        Car.DamageHurt(1000);
        Wait(2f);
        Assert.True(Shown("InGameManager/PanelSaveMe"));
        Assert.Equal("200", TextOf("InGameManager/PanelSaveMe/TxtCoin"));

        Click("InGameManager/PanelSaveMe/BtnSave");
        Assert.Equal(300, (int)Player.coin);
        Wait(1.2f);
        Assert.False(BattleManager.Instance.IsPause);
        // The revived car must be back at full health, immortal and above y = -5.
        Assert.Equal(1f, Car.CurrentPercentHealth);
        Assert.True(Car.IsImmortalMode());
        Assert.True(Car.transform.position.y > -5f);
        Assert.False(Shown("InGameManager/PanelGameOver"));
    }

    [Fact]
    public void DeathWithoutCoinsEndsTheRunAndKeepsTheHighScore()
    {
        StartRun();
        Wait(5f);
        // A hit that takes health to exactly zero kills the car.
        Car.DamageHurt((int)Car.m_CurrentHealth);
        Wait(2f);
        Assert.False(Shown("InGameManager/PanelSaveMe"));
        Assert.True(Shown("InGameManager/PanelGameOver"));
        int score = (int)Player.score;
        Assert.InRange(score, 40, 60);
        Assert.Equal(score, (int)Player.highScore);
        long reported = 0;
        // The assertion that follows relies on the callback having run before LoadScores returns;
        // otherwise reported stays 0.
        PlayGamesPlatform.Instance.LoadScores(GPGS.leaderboard_high_score, LeaderboardStart.TopScores, 1,
            LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data => reported = data.Scores[0].value);
        Assert.Equal(score, reported);

        Click("InGameManager/PanelGameOver/BtnHome");
        Wait(0.2f);
        Assert.True(Shown("UIMainMenu/PanelMainMenu"));
        Assert.Null(Engine.Find("InGameManager"));
        // The high score must survive a Restart.
        Restart();
        Assert.Equal(score, (int)Player.highScore);
    }
}
