/*
 * Holds the player's saved progress and settings as one lazily created shared object. Coins, gems
 * and experience are stored in ObscuredPrefs and everything else in PlayerPrefs. Load must be
 * called before the properties are read: it copies each stored value, or its default, into a
 * property and rebuilds the lookup dictionaries. Writes go the other way, through SaveCoin,
 * SaveExperience or the Save overloads, which take one of the KEY_ constants. Setting a property
 * persists nothing, and saving does not update the property.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using System.Collections.Generic;
using UnityEngine;

public class Profile
{
    public static string Color3 = "#68E800FF";
    public static string Color2 = "#E88100FF";
    public static string Color1 = "#D50000FF";
    public static string MyColor = "#5DC634FF";

    public const string KEY_LAUNCHED_GAME = "LaunchedGame";


    // Score
    public const string KEY_SCORE = "Score";

    public const string KEY_HIGHSCORE = "HighScore";
    public const string KEY_EXPERIENCE = "Experience";

    // Currency
    public const string KEY_COIN = "Coin";

    public const string KEY_GEM = "Gem";



    public const string KEY_REMOVED_ADS = "RemovedAds";

    // Setting
    public const string KEY_SOUND_SETTING = "SoundSetting";

    public const string KEY_MUSIC_SETTING = "MusicSetting";

    //Weapon Upgrade
    public const string KEY_MAIN_WEAPON_LEVEL = "MainWeapon";

    public const string KEY_SIDE_WEAPON_LEVEL = "SideWeapon";
    public const string KEY_TURRET_WEAPON_LEVEL = "TurretWeapon";
    public const string KEY_ARMOR_WEAPON_LEVEL = "ArmorWeapon";


    //LEVEL ITEMS BOOST
    public const string KEY_BOOST_LEVEL = "Boost";
    public const string KEY_MAGNET_LEVEL = "Magnet";
    public const string KEY_HP_LEVEL = "Hp";
    public const string KEY_MULFACTOR_LEVEL = "Mulfactor";
    public const string KEY_DOUBLESHOOT_LEVEL = "DoubleShoot";

    //DURATION ITEMS BOOST
    public const string KEY_BOOST_DURATION = "BoostDuration";
    public const string KEY_MAGNET_DURATION = "MagnetDuration";
    public const string KEY_HP_DURATION = "HpDuration";
    public const string KEY_MULFACTOR_DURATION = "MulfactorDuration";
    public const string KEY_DOUBLESHOOT_DURATION = "DoubleShootDuration";

    // Unlock Cars
    public const string KEY_DEFAULT_CAR = "DefaultCar";

    public const string KEY_RED_CAR = "RedCar";
    public const string KEY_ORANGE_CAR = "OrangeCar";

    public const string KEY_GREEN_CAR = "GreenCar";
    public const string KEY_PINK_CAR = "PinkCar";

    public const string KEY_BROWN_CAR = "BrownCar";
    public const string KEY_BLUE_CAR = "BlueCar";

    public const string KEY_CURRENT_CAR = "CurrentCar";

    // Unlock SpecialCar
    public const string KEY_SPECIAL_CAR_1 = "SpecialCar1";

    public const string KEY_SPECIAL_CAR_2 = "SpecialCar2";
    public const string KEY_SPECIAL_CAR_3 = "SpecialCar3";
    public const string KEY_SPECIAL_CAR_4 = "SpecialCar4";

    //Unlock Road
    public const string KEY_CURRENT_ROAD = "CurrentRoad";

    public const string KEY_ROAD_DEFAULT = "RoadDefault";
    public const string KEY_ROAD_SNOW = "RoadSnow";
    public const string KEY_ROAD_DARK = "RoadDark";
    public const string KEY_ROAD_SUNSET = "RoadSunset";
    public const string KEY_ROAD_DESERT = "RoadDesert";
    public const string KEY_ROAD_JUNGLE = "RoadJungle";
    public const string KEY_ROAD_CITY = "RoadCity";

    # region COUNT SPAWN BOSS
    public const string KEY_COUNT_BOSS = "CountBoss";
    public const string KEY_BOSS_LEVEL = "BossLevel";
    public const string KEY_DISTANCE_SHOW_BOSS = "DistanceBoss";
    #endregion


    /// <summary>
    /// Assigned only inside Instance, so the whole process shares one Profile.
    /// </summary>
    private static Profile m_Instance;


    /// <summary>
    /// Creating the object reads no storage: until Load runs, the plain numeric properties are
    /// zero, the flags are false, and ListLevel, roadNames and carNames are null.
    /// </summary>
    public static Profile Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new Profile();
            }
            return m_Instance;
        }
    }

    //counts boss
    public float CountBoss { get; set; }
    public int BossLevel { get; set; }
    public float DistanceShowBoss { get; set; }

    //Setting
    public float ValueSound { get; private set; }

    public float ValueMusic { get; private set; }

    //Currency
    public ObscuredInt Coin { get; private set; }

    public ObscuredInt Gem { get; private set; }


    //weapon Levels
    public int MainWeaponLevel { get; private set; }

    public int SideWeaponLevel { get; private set; }
    public int TurretWeaponLevel { get; private set; }
    public int ArmorLevel { get; private set; }

    // item Levels
    public int BoostLevel { get; set; }

    public int MagnetLevel { get; set; }
    public int HpLevel { get; set; }
    public int MulfactorLevel { get; set; }
    public int DoubleShootLevel { get; set; }

    //item Duration
    public float BoostDuration { get; set; }

    public float MagnetDuration { get; set; }
    public float HpDuration { get; set; }
    public float MulfactorDuration { get; set; }
    public float DoubleShootDuration { get; set; }


    public int HighScore { get; private set; }
    /// <summary>
    /// SaveExperience stores a value under KEY_EXPERIENCE through ObscuredPrefs but leaves this
    /// property as it is, so callers that change experience have to set it here as well.
    /// </summary>
    public long Experience { get; set; }

    /// <summary>
    /// Built by InitItemsLevel as a copy of the five item levels. The values are ints copied at
    /// that moment, so later changes to BoostLevel and the others do not appear here until Load
    /// runs again.
    /// </summary>
    public Dictionary<ItemEnum, int> ListLevel;


    //Removed Ads
    public bool IsRemoveAds { get; private set; }

    //Unlock Car

    public bool IsBuyRedCar { get; private set; }
    public bool IsBuyOrangeCar { get; private set; }

    public bool IsBuyBlueCar { get; private set; }
    public bool IsBuyGreenCar { get; private set; }
    public bool IsBuyPinkCar { get; private set; }
    public bool IsBuyBrownCar { get; private set; }

    //Unlock SpecialCar

    public bool IsBuySpecialCar1 { get; private set; }

    public bool IsBuySpecialCar2 { get; private set; }

    public bool IsBuySpecialCar3 { get; private set; }
    public bool IsBuySpecialCar4 { get; private set; }


    /// <summary>
    /// Falls back to -1 when KEY_CURRENT_CAR was never stored, whereas CurrentRoadColor falls back
    /// to 0.
    /// </summary>
    public int CurrentCarColor { get; private set; }

    // Unlock Road

    public bool IsBuyRoadSnow { get; set; }

    public bool IsBuyRoadDark { get; set; }

    public bool IsBuyRoadDesert { get; set; }

    public bool IsBuyRoadSunset { get; set; }

    public bool IsBuyRoadJungle { get; set; }
    public bool IsBuyRoadCity { get; set; }

    public bool IsBuyRoadDefault { get; set; }

    public int CurrentRoadColor { get; private set; }

    /// <summary>
    /// Maps each of the seven RoadEnum values listed in InitRoadNames to its KEY_ROAD_ constant, so
    /// an enum value can be turned into the key that Save and Load use.
    /// </summary>
    public Dictionary<RoadEnum, string> roadNames;
    /// <summary>
    /// Holds eleven entries, the seven colour cars plus four special cars, each mapped to its KEY_
    /// constant.
    /// </summary>
    public Dictionary<CarColorEnum, string> carNames;

    /// <summary>
    /// Allocates a new dictionary on every call, so a repeated Load replaces the old map rather
    /// than adding to it.
    /// </summary>
    private void InitRoadNames()
    {
        roadNames = new Dictionary<RoadEnum, string>();
        roadNames.Clear();

        roadNames[RoadEnum.Default] = KEY_ROAD_DEFAULT;
        roadNames[RoadEnum.Snow] = KEY_ROAD_SNOW;
        roadNames[RoadEnum.Dark] = KEY_ROAD_DARK;
        roadNames[RoadEnum.Sunset] = KEY_ROAD_SUNSET;
        roadNames[RoadEnum.Desert] = KEY_ROAD_DESERT;
        roadNames[RoadEnum.Jungle] = KEY_ROAD_JUNGLE;
        roadNames[RoadEnum.City] = KEY_ROAD_CITY;
    }

    private void InitCarNames()
    {
        carNames = new Dictionary<CarColorEnum, string>();
        carNames.Clear();

        carNames[CarColorEnum.Default] = KEY_DEFAULT_CAR;
        carNames[CarColorEnum.Blue] = KEY_BLUE_CAR;
        carNames[CarColorEnum.Brown] = KEY_BROWN_CAR;
        carNames[CarColorEnum.Green] = KEY_GREEN_CAR;
        carNames[CarColorEnum.Orange] = KEY_ORANGE_CAR;
        carNames[CarColorEnum.Pink] = KEY_PINK_CAR;
        carNames[CarColorEnum.Red] = KEY_RED_CAR;
        carNames[CarColorEnum.SpecialCar1] = KEY_SPECIAL_CAR_1;
        carNames[CarColorEnum.SpecialCar2] = KEY_SPECIAL_CAR_2;
        carNames[CarColorEnum.SpecialCar3] = KEY_SPECIAL_CAR_3;
        carNames[CarColorEnum.SpecialCar4] = KEY_SPECIAL_CAR_4;
    }

    /// <summary>
    /// Like the other Init methods, this replaces ListLevel with a new dictionary each time it
    /// runs.
    /// </summary>
    private void InitItemsLevel()
    {
        ListLevel = new Dictionary<ItemEnum, int>();
        ListLevel.Clear();
        ListLevel[ItemEnum.Boost] = BoostLevel;
        ListLevel[ItemEnum.Magnet] = MagnetLevel;
        ListLevel[ItemEnum.Mulfactor] = MulfactorLevel;
        ListLevel[ItemEnum.Hp] = HpLevel;
        ListLevel[ItemEnum.DoubleShoot] = DoubleShootLevel;
    }

    /// <summary>
    /// Each Get call names the default used when the key is absent. For example, a fresh install
    /// starts with MainWeaponLevel and ArmorLevel at 1, SideWeaponLevel and TurretWeaponLevel at 0,
    /// and every item level at 1.
    /// </summary>
    public void Load()
    {
        // These values use ObscuredPrefs, so they must be written with SaveCoin or SaveExperience;
        // writing them through the PlayerPrefs-based Save overloads would not be read back here.
        Coin = ObscuredPrefs.GetInt(KEY_COIN, 0);
        Gem = ObscuredPrefs.GetInt(KEY_GEM, 0);

        Experience = ObscuredPrefs.GetLong(KEY_EXPERIENCE, 0L);

        CountBoss = PlayerPrefs.GetFloat(KEY_COUNT_BOSS, 0f);
        BossLevel = PlayerPrefs.GetInt(KEY_BOSS_LEVEL, 0);
        // With nothing stored, DistanceShowBoss starts at 1500 while CountBoss and BossLevel start
        // at 0.
        DistanceShowBoss = PlayerPrefs.GetFloat(KEY_DISTANCE_SHOW_BOSS, 1500);

        HighScore = PlayerPrefs.GetInt(KEY_HIGHSCORE, 0);

        // Flags are stored as ints and any nonzero value reads as true, so Save(KEY_REMOVED_ADS,
        // 1) makes IsRemoveAds true on the next Load.
        IsRemoveAds = PlayerPrefs.GetInt(KEY_REMOVED_ADS, 0) != 0;

        // Both volumes default to 1.0 when nothing has been saved yet.
        ValueSound = PlayerPrefs.GetFloat(KEY_SOUND_SETTING, 1.0f);
        ValueMusic = PlayerPrefs.GetFloat(KEY_MUSIC_SETTING, 1.0f);

        MainWeaponLevel = PlayerPrefs.GetInt(KEY_MAIN_WEAPON_LEVEL, 1);
        SideWeaponLevel = PlayerPrefs.GetInt(KEY_SIDE_WEAPON_LEVEL, 0);
        TurretWeaponLevel = PlayerPrefs.GetInt(KEY_TURRET_WEAPON_LEVEL, 0);
        ArmorLevel = PlayerPrefs.GetInt(KEY_ARMOR_WEAPON_LEVEL, 1);

        BoostLevel = PlayerPrefs.GetInt(KEY_BOOST_LEVEL, 1);
        MagnetLevel = PlayerPrefs.GetInt(KEY_MAGNET_LEVEL, 1);
        HpLevel = PlayerPrefs.GetInt(KEY_HP_LEVEL, 1);
        MulfactorLevel = PlayerPrefs.GetInt(KEY_MULFACTOR_LEVEL, 1);
        DoubleShootLevel = PlayerPrefs.GetInt(KEY_DOUBLESHOOT_LEVEL, 1);

        // This runs only after the five item levels above have been read, so ListLevel gets the
        // loaded values and not zeros.
        InitItemsLevel();
        InitRoadNames();
        InitCarNames();

        // The durations have their own public method, so a caller can reload just these five
        // values without a full Load.
        Load_Duration_Item();

        IsBuyRedCar = PlayerPrefs.GetInt(KEY_RED_CAR, 0) != 0;
        IsBuyOrangeCar = PlayerPrefs.GetInt(KEY_ORANGE_CAR, 0) != 0;
        // The green car counts as bought on every load, and KEY_GREEN_CAR is not read.
        IsBuyGreenCar = true;
        IsBuyPinkCar = PlayerPrefs.GetInt(KEY_PINK_CAR, 0) != 0;
        IsBuyBrownCar = PlayerPrefs.GetInt(KEY_BROWN_CAR, 0) != 0;
        IsBuyBlueCar = PlayerPrefs.GetInt(KEY_BLUE_CAR, 0) != 0;

        IsBuySpecialCar1 = PlayerPrefs.GetInt(KEY_SPECIAL_CAR_1, 0) != 0;
        IsBuySpecialCar2 = PlayerPrefs.GetInt(KEY_SPECIAL_CAR_2, 0) != 0;
        IsBuySpecialCar3 = PlayerPrefs.GetInt(KEY_SPECIAL_CAR_3, 0) != 0;
        IsBuySpecialCar4 = PlayerPrefs.GetInt(KEY_SPECIAL_CAR_4, 0) != 0;

        CurrentCarColor = PlayerPrefs.GetInt(KEY_CURRENT_CAR, -1);

        IsBuyRoadSnow = PlayerPrefs.GetInt(KEY_ROAD_SNOW, 0) != 0;
        IsBuyRoadDark = PlayerPrefs.GetInt(KEY_ROAD_DARK, 0) != 0;
        IsBuyRoadDesert = PlayerPrefs.GetInt(KEY_ROAD_DESERT, 0) != 0;
        IsBuyRoadSunset = PlayerPrefs.GetInt(KEY_ROAD_SUNSET, 0) != 0;
        IsBuyRoadJungle = PlayerPrefs.GetInt(KEY_ROAD_JUNGLE, 0) != 0;
        IsBuyRoadCity = PlayerPrefs.GetInt(KEY_ROAD_CITY, 0) != 0;
        CurrentRoadColor = PlayerPrefs.GetInt(KEY_CURRENT_ROAD, 0);
    }

    /// <summary>
    /// Stores the amount as given, replacing the saved total rather than adding to it, then flushes
    /// ObscuredPrefs.
    /// </summary>
    public void SaveCoin(int coin)
    {
        ObscuredPrefs.SetInt(KEY_COIN, coin);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Each overload writes one PlayerPrefs entry under the caller's key and flushes at once. The
    /// value type must match the Get call Load uses for that key, for example a float for
    /// KEY_COUNT_BOSS or KEY_DISTANCE_SHOW_BOSS and an int for level and flag keys.
    /// </summary>
    public void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public void Save(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    public void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public void SaveExperience(long ValueIn)
    {
        ObscuredPrefs.SetLong(KEY_EXPERIENCE, ValueIn);
    }


    // ITEM DURATION
    public void Load_Duration_Item()
    {
        // Defaults when unset are boost 3, magnet 4, hp 20, mulfactor 5 and double shoot 5. No
        // method in this class writes these keys, so they change only through Save with the
        // matching duration constant.
        BoostDuration = PlayerPrefs.GetFloat(KEY_BOOST_DURATION, 3.0f);
        MagnetDuration = PlayerPrefs.GetFloat(KEY_MAGNET_DURATION, 4.0f);
        HpDuration = PlayerPrefs.GetFloat(KEY_HP_DURATION, 20);
        MulfactorDuration = PlayerPrefs.GetFloat(KEY_MULFACTOR_DURATION, 5.0f);
        DoubleShootDuration = PlayerPrefs.GetFloat(KEY_DOUBLESHOOT_DURATION, 5.0f);
    }

}
