/*
 * Holds the player's in-memory progress: coins, high score, owned cars and roads, and upgrade
 * levels, all loaded from Profile.Instance by Init. AddCoin and SetHighScore change these values
 * and, by default, write them back through Profile immediately. Init must run before the
 * dictionaries are read, since they stay null until then. NameState is a separate component that
 * only carries a State value.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class NameState : MonoBehaviour
{
    public State state;
}

public class PlayerInfo
{
    public long killScore { get; set; }
    public long enemyKilled { get; set; }
    public float score { get; set; }
    public long experience { get; set; }

    /// <summary>
    /// Coin and high score are ObscuredInt rather than int. Their implicit int conversions let
    /// AddCoin add plain ints and let SetHighScore cast back to int for saving.
    /// </summary>
    public ObscuredInt coin { get; set; }
    public ObscuredInt highScore { get; set; }

    public Dictionary<CarColorEnum, bool> isBuyCars;
    public Dictionary<RoadEnum, bool> isBuyRoads;
    public Dictionary<WeaponEnum, UpgradeInfo> upgradeWeaponsInfo;
    public Dictionary<ItemEnum, UpgradeItemInfo> upgradeItemsInfo;
    public Dictionary<WeaponEnum, int> levelWeapons;
    public Dictionary<ItemEnum, int> levelItems;

    public void AddCoin(int coin, bool isSave = true)
    {
        // Example: with 120 coins, AddCoin(30) stores and saves 150, and a negative amount lowers
        // the total. With isSave false only the in-memory value changes.
        this.coin = this.coin + coin;
        if (isSave)
        {
            Profile.Instance.SaveCoin(this.coin);
        }
    }

    public void SetHighScore(int highScore, bool isSave = true)
    {
        // The value is replaced without comparing it to the old one, so the caller must check that
        // the new score is higher. It is saved under the HighScore key.
        this.highScore = highScore;
        if (isSave)
        {
            Profile.Instance.Save("HighScore", (int)this.highScore);
        }
    }

    public void Init()
    {
        // Coin and high score are read first, then each dictionary is rebuilt from scratch, so
        // calling Init again discards any unsaved in-memory changes.
        coin = Profile.Instance.Coin;
        highScore = Profile.Instance.HighScore;

        InitBuyCars();
        InitBuyRoads();
        InitUpgradeWeapons();
        InitUpgradeItems();
        InitLevelWeapons();
        InitLevelItems();
    }

    private void InitBuyCars()
    {
        isBuyCars = new Dictionary<CarColorEnum, bool>();
        // Default and Green are always owned; every other color takes its flag from Profile.
        isBuyCars.Add(CarColorEnum.Default, true);
        isBuyCars.Add(CarColorEnum.Red, Profile.Instance.IsBuyRedCar);
        isBuyCars.Add(CarColorEnum.Orange, Profile.Instance.IsBuyOrangeCar);
        isBuyCars.Add(CarColorEnum.Blue, Profile.Instance.IsBuyBlueCar);
        isBuyCars.Add(CarColorEnum.Pink, Profile.Instance.IsBuyPinkCar);
        isBuyCars.Add(CarColorEnum.Brown, Profile.Instance.IsBuyBrownCar);
        isBuyCars.Add(CarColorEnum.SpecialCar1, Profile.Instance.IsBuySpecialCar1);
        isBuyCars.Add(CarColorEnum.SpecialCar2, Profile.Instance.IsBuySpecialCar2);
        isBuyCars.Add(CarColorEnum.SpecialCar3, Profile.Instance.IsBuySpecialCar3);
        isBuyCars.Add(CarColorEnum.SpecialCar4, Profile.Instance.IsBuySpecialCar4);
        isBuyCars.Add(CarColorEnum.Green, true);
    }

    private void InitBuyRoads()
    {
        isBuyRoads = new Dictionary<RoadEnum, bool>();
        // The default road is always owned; the others take their flags from Profile.
        isBuyRoads.Add(RoadEnum.Default, true);
        isBuyRoads.Add(RoadEnum.Snow, Profile.Instance.IsBuyRoadSnow);
        isBuyRoads.Add(RoadEnum.Dark, Profile.Instance.IsBuyRoadDark);
        isBuyRoads.Add(RoadEnum.Desert, Profile.Instance.IsBuyRoadDesert);
        isBuyRoads.Add(RoadEnum.Sunset, Profile.Instance.IsBuyRoadSunset);
        isBuyRoads.Add(RoadEnum.Jungle, Profile.Instance.IsBuyRoadJungle);
        isBuyRoads.Add(RoadEnum.City, Profile.Instance.IsBuyRoadCity);
    }

    private void InitUpgradeWeapons()
    {
        upgradeWeaponsInfo = new Dictionary<WeaponEnum, UpgradeInfo>();
        upgradeWeaponsInfo.Clear();
        // Every weapon slot starts with null upgrade info, so the key exists but readers must
        // handle a null value until something assigns it.
        upgradeWeaponsInfo.Add(WeaponEnum.Main, null);
        upgradeWeaponsInfo.Add(WeaponEnum.Side, null);
        upgradeWeaponsInfo.Add(WeaponEnum.Turret, null);
        upgradeWeaponsInfo.Add(WeaponEnum.Armor, null);
    }

    private void InitUpgradeItems()
    {
        upgradeItemsInfo = new Dictionary<ItemEnum, UpgradeItemInfo>();
        upgradeItemsInfo.Clear();
        // As with weapons, each item key is present but holds null info.
        upgradeItemsInfo.Add(ItemEnum.Boost, null);
        upgradeItemsInfo.Add(ItemEnum.Hp, null);
        upgradeItemsInfo.Add(ItemEnum.Magnet, null);
        upgradeItemsInfo.Add(ItemEnum.Mulfactor, null);
        upgradeItemsInfo.Add(ItemEnum.DoubleShoot, null);
    }

    private void InitLevelWeapons()
    {
        levelWeapons = new Dictionary<WeaponEnum, int>();
        levelWeapons.Clear();
        // Each weapon level is read from Profile, so it reflects only what was last saved there.
        levelWeapons.Add(WeaponEnum.Main, Profile.Instance.MainWeaponLevel);
        levelWeapons.Add(WeaponEnum.Side, Profile.Instance.SideWeaponLevel);
        levelWeapons.Add(WeaponEnum.Armor, Profile.Instance.ArmorLevel);
        levelWeapons.Add(WeaponEnum.Turret, Profile.Instance.TurretWeaponLevel);
    }

    private void InitLevelItems()
    {
        // Item levels are taken from Profile as one whole dictionary rather than built key by key.
        levelItems = Profile.Instance.ListLevel;
    }
}
