using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from the game's own start with a fresh saves file: the main menu, loaded
/// through the engine stand-in's host API.
/// </summary>
public abstract class GameTest : IDisposable
{
    static bool s_Registered;
    protected readonly string SavesPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        if (!s_Registered)
        {
            GameStart.Register();
            s_Registered = true;
        }
        Global_Utils.lstRoadServices.Clear();
        FacebookManager.IsNeedCancelMessage = false;
        GameConfig.DistanceShowBoss = 1500;
        Launch();
    }

    /// <summary>Quits and starts the game again on the same saves.</summary>
    protected void Restart()
    {
        Engine.Quit();
        Launch();
    }

    void Launch()
    {
        Engine.Reset(SavesPath);
        Engine.LoadScene(GameStart.FirstScene);
        Engine.Run(0.1f);
    }

    public void Dispose()
    {
        File.Delete(SavesPath);
        Assert.Empty(Engine.Errors);
    }

    protected static PlayerInfo Player { get { return BattleManager.Instance.playerInfo; } }

    protected static PlayerController Car { get { return PlayerController.Instance; } }

    /// <summary>Keeps the car alive through hits, for the tests that need a long run.</summary>
    protected static void Armor()
    {
        Car.m_Health = Car.m_CurrentHealth = 100000;
    }

    /// <summary>The traffic cars on the road.</summary>
    protected static IEnumerable<GameObject> Traffic()
    {
        return Prefabs.Enemies.SelectMany(n => Engine.FindActive(n + "(Clone)"));
    }

    protected static void Wait(float seconds) { Engine.Run(seconds); }

    protected static void Click(string path)
    {
        Assert.True(Engine.Click(path), "cannot click " + path);
        Engine.Run(Engine.FrameTime);
    }

    protected static void Escape()
    {
        Engine.KeyUp(KeyCode.Escape);
        Engine.Run(0.5f);
    }

    protected static bool Shown(string path)
    {
        GameObject go = Engine.Find(path);
        return go != null && go.activeInHierarchy;
    }

    protected static string TextOf(string path) { return Engine.Find(path).GetComponent<Text>().text; }

    protected static void SetCoins(int coins)
    {
        Player.coin = coins;
        Profile.Instance.SaveCoin(coins);
    }

    protected const string Menu = "UIMainMenu/PanelMainMenu/";

    /// <summary>Skips the first-run tutorial, plays, and skips the in-game tutorial.</summary>
    protected static void StartRun()
    {
        if (Shown("UIMainMenu/Tutorial"))
        {
            Click("UIMainMenu/Tutorial/BtnSkip");
        }
        Click(Menu + "BtnPlay");
        Wait(0.5f);
        Click("InGameManager/Tutorial/BtnPlay");
    }
}
