/*
 * Keeps the game session state in one object that survives scene loads. Awake loads the saved
 * profile and the data tables, then builds playerInfo and the speed values. Gameplay raises those
 * speed values step by step during a run. Init must run before any upgrade lookup, because
 * UpgradeUpdate and GetListItemNext read the playerInfo and DataManager tables that it prepares.
 * Both methods write into the same upgradeItemsInfo dictionary: UpgradeUpdate stores current-level
 * rows and GetListItemNext stores next-level rows, so whichever ran last decides what the
 * dictionary holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleManager : MonoBehaviour
{
    public PlayerInfo playerInfo;

    public ResourceManager resources;

    [HideInInspector]
    public int CountRateGame = 0;

    public CarColorEnum CurrentCarColor
    {
        get;
        set;
    }

    public RoadEnum CurrentRoadColor
    {
        get;
        set;
    }

    /// <summary>
    /// Speed steps taken so far in this run.
    /// </summary>
    public int CountSpeedLevel
    {
        get;
        set;
    }
    /// <summary>
    /// The base background speed, which only normal speed steps raise. BackgroundSpeedCurrent
    /// follows it, except during immortal mode. Example: with base B, an immortal step makes the
    /// current speed B+0.15 while the base stays B. A later normal step sets both to B+0.15.
    /// </summary>
    public float BackgroundSpeedPlus
    {
        get;
        set;
    }

    public float BackgroundSpeedCurrent
    {
        get;
        set;
    }

    public float SpeedEnemyPlus
    {
        get;
        set;
    }

    public float SpeedHazardPlus
    {
        get;
        set;
    }

    public float SpeedHazardCurrent
    {
        get;
        set;
    }

    public float SpeedRocketPlus
    {
        get;
        set;
    }

    private bool m_IsPause = false;

    public bool IsPause
    {
        get
        {
            return m_IsPause;
        }
        set
        {
            m_IsPause = value;

            // A time scale of 0 stops time-scaled movement, physics and animation. A scale of 1
            // restores normal speed.
            if (value)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
    }

    /// <summary>
    /// Falls back to searching the scene when Awake has not yet stored an instance. The found
    /// object is then kept across scene loads, like the one Awake keeps.
    /// </summary>
    public static BattleManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<BattleManager>();
                DontDestroyOnLoad(m_Instance.gameObject);
            }

            return m_Instance;
        }
    }

    float m_ValueSound, m_ValueMusic;
    public float GetValueSound()
    {
        return m_ValueSound;
    }

    /// <summary>
    /// With isSave false, only the in-memory value changes and the profile keeps its old setting.
    /// The music setter below works the same way.
    /// </summary>
    public void SetValueSound( float value, bool isSave)
    {
        m_ValueSound = value;
        if (isSave)
        {
            Profile.Instance.Save("SoundSetting", m_ValueSound);
        }
    }

    public float GetValueMusic()
    {
        return m_ValueMusic;
    }

    public void SetValueMusic(float value, bool isSave)
    {
        m_ValueMusic = value;
        if (isSave)
        {
            Profile.Instance.Save("MusicSetting", m_ValueMusic);
        }
    }

    private static BattleManager m_Instance;
    [HideInInspector]
    public string KeyNameItem;

    /// <summary>
    /// The first instance is kept across scene loads. Any later copy destroys its own GameObject
    /// and returns before Init, so the profile and player data are not loaded a second time.
    /// </summary>
    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != m_Instance)
            {
                Destroy(this.gameObject);
                return;
            }
        }

        Init();
    }

    public void Init()
    {
        // The profile and the data tables are loaded first, because the player data, the volumes,
        // the colors and UpgradeUpdate below all read from them.
        Profile.Instance.Load();
        Singleton<DataManager>.Instance.Init();

        SaveMe.Index = 1;

        playerInfo = new PlayerInfo();
        playerInfo.Init();

        m_ValueMusic = Profile.Instance.ValueMusic;
        m_ValueSound = Profile.Instance.ValueSound;
        // Going through the property also resets Time.timeScale to 1.
        IsPause = false;

        CountSpeedLevel = 0;
        BackgroundSpeedPlus = GameConfig.BG_DEFAULT_SPEED;
        BackgroundSpeedCurrent = BackgroundSpeedPlus;
        SpeedEnemyPlus = 0;
        SpeedHazardPlus = 0;
        SpeedRocketPlus = 0;

        // Needs playerInfo to exist, so it must come after playerInfo.Init.
        UpgradeUpdate();

        // A negative stored color falls back to Green. Any other value is cast directly to the
        // enum, and the road color below is cast the same way.
        if (Profile.Instance.CurrentCarColor < 0)
        {
            CurrentCarColor = CarColorEnum.Green;
        }
        else
        { 
            CurrentCarColor = (CarColorEnum)Profile.Instance.CurrentCarColor;
        }

        CurrentRoadColor = (RoadEnum)Profile.Instance.CurrentRoadColor;

        CountRateGame++;
    }

    public void UpgradeUpdate()
    {
        // Fills the weapon and item info with the rows for each one's current level. The string
        // keys select the rows in the data tables.
        playerInfo.upgradeWeaponsInfo[WeaponEnum.Main] = Singleton<DataManager>.Instance.GetUpgradeInfoValue("MainWeapon", playerInfo.levelWeapons[WeaponEnum.Main]);
        playerInfo.upgradeWeaponsInfo[WeaponEnum.Side] = Singleton<DataManager>.Instance.GetUpgradeInfoValue("SideWeapon", playerInfo.levelWeapons[WeaponEnum.Side]);
        playerInfo.upgradeWeaponsInfo[WeaponEnum.Armor] = Singleton<DataManager>.Instance.GetUpgradeInfoValue("Armor", playerInfo.levelWeapons[WeaponEnum.Armor]);

        playerInfo.upgradeItemsInfo[ItemEnum.Boost] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Boost", playerInfo.levelItems[ItemEnum.Boost]);
        playerInfo.upgradeItemsInfo[ItemEnum.Magnet] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Magnet", playerInfo.levelItems[ItemEnum.Magnet]);
        playerInfo.upgradeItemsInfo[ItemEnum.Mulfactor] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Mulfactor", playerInfo.levelItems[ItemEnum.Mulfactor]);
        playerInfo.upgradeItemsInfo[ItemEnum.Hp] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Hp", playerInfo.levelItems[ItemEnum.Hp]);
        playerInfo.upgradeItemsInfo[ItemEnum.DoubleShoot] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("DoubleShoot", playerInfo.levelItems[ItemEnum.DoubleShoot]);
    }

    /// <summary>
    /// For each of the five items, stores the row for the next level. At MAX_LEVEL it stores the
    /// current level's row instead, so the lookup never goes past the top level. Example: Magnet at
    /// level 2 gets the level 3 row. The method returns playerInfo's own dictionary, so callers and
    /// playerInfo share the same entries.
    /// </summary>
    public Dictionary<ItemEnum, UpgradeItemInfo> GetListItemNext()
    {
        if (playerInfo.levelItems[ItemEnum.Boost] >= GameConfig.MAX_LEVEL)
        {
            playerInfo.upgradeItemsInfo[ItemEnum.Boost] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Boost", playerInfo.levelItems[ItemEnum.Boost]);
        }
        else
        {
            playerInfo.upgradeItemsInfo[ItemEnum.Boost] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Boost", playerInfo.levelItems[ItemEnum.Boost] + 1);
        }

        if (playerInfo.levelItems[ItemEnum.Magnet] >= GameConfig.MAX_LEVEL)
        {
            playerInfo.upgradeItemsInfo[ItemEnum.Magnet] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Magnet", playerInfo.levelItems[ItemEnum.Magnet]);
        }
        else
        {
            playerInfo.upgradeItemsInfo[ItemEnum.Magnet] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Magnet", playerInfo.levelItems[ItemEnum.Magnet] + 1);
        }

        if (playerInfo.levelItems[ItemEnum.Mulfactor] >= GameConfig.MAX_LEVEL)
        {
            playerInfo.upgradeItemsInfo[ItemEnum.Mulfactor] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Mulfactor", playerInfo.levelItems[ItemEnum.Mulfactor]);
        }
        else
        {
            playerInfo.upgradeItemsInfo[ItemEnum.Mulfactor] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Mulfactor", playerInfo.levelItems[ItemEnum.Mulfactor] + 1);
        }

        if (playerInfo.levelItems[ItemEnum.Hp] >= GameConfig.MAX_LEVEL)
        {
            playerInfo.upgradeItemsInfo[ItemEnum.Hp] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Hp", playerInfo.levelItems[ItemEnum.Hp]);
        }
        else
        {
            playerInfo.upgradeItemsInfo[ItemEnum.Hp] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("Hp", playerInfo.levelItems[ItemEnum.Hp] + 1);
        }

        if (playerInfo.levelItems[ItemEnum.DoubleShoot] >= GameConfig.MAX_LEVEL)
        {
            playerInfo.upgradeItemsInfo[ItemEnum.DoubleShoot] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("DoubleShoot", playerInfo.levelItems[ItemEnum.DoubleShoot]);
        }
        else
        {
            playerInfo.upgradeItemsInfo[ItemEnum.DoubleShoot] = Singleton<DataManager>.Instance.GetObjectUpgradeItem("DoubleShoot", playerInfo.levelItems[ItemEnum.DoubleShoot] + 1);
        }

        return playerInfo.upgradeItemsInfo;
    }

    public void ResetAll()
    {
        // Resets the pools before restarting the enemy generator.
        Singleton<PoolManager>.Instance.ResetAll();
        EnemyGenerator.Instance.RestartAll();
    }

    public void SetSpeedLevelGame()
    {
        // The sound plays even when the step cap has already been reached.
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.SpeedUp);

        // Starting from 0, four calls raise the count to 4. From then on, every call returns here,
        // so at most four speed steps apply.
        if (CountSpeedLevel > 3)
        {
            return;
        }
        CountSpeedLevel += 1;

        SpeedHazardPlus += 1.21f;
        SpeedRocketPlus += 0.8f;

        // In immortal mode, only the current background speed rises and the base is left as it
        // was.
        if (PlayerController.Instance.IsImmortalMode())
        {
            BackgroundSpeedCurrent += 0.15f;
        }
        else
        {
            BackgroundSpeedPlus += 0.15f;
            BackgroundSpeedCurrent = BackgroundSpeedPlus;
        }

    }

    public void SetSpeedEnemies()
    {
        // After 0.6 raises have brought the enemy speed bonus to the threshold, further calls
        // switch on dangerous enemies instead of adding more speed.
        if (SpeedEnemyPlus >= 3.6000001f)
        {
            EnemyGenerator.Instance.IsInitDangerousEnemy = true;
        }
        else
        {
            SpeedEnemyPlus += 0.6f;
            EnemyGenerator.Instance.UpSpeedInitEnemies();
        }
    }
}
