/*
 * Loads three JSON text assets from Resources into dictionaries keyed by entry name, each holding
 * a per-level list, and answers lookups by name and 1-based level. Init must run before any
 * lookup. Until a table is loaded, or when its top-level field is missing, its dictionary stays
 * null and lookups return null. Each loader copies an entry's Name, and Description where present,
 * into every level record of that entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One level of a weapon upgrade from the UpgradeInfo asset; Damage is read from that asset's Damge
/// field.
/// </summary>
public class UpgradeInfo
{
    public string Name {get;set;}
    public string Description {get;set;}
    public int Level {get;set;}
    public int Damage {get;set;}
    public int UpgradeCoin {get;set;}
}

public class EnemyInfo
{
    public string Name {get;set;}
    public int Level {get;set;}
    public int Damage {get;set;}
    public int Health {get;set;}
    public int Point {get;set;}
}

/// <summary>
/// One level of a purchasable item from the UpgradeItem asset; Duration is its only fractional
/// value.
/// </summary>
public class UpgradeItemInfo
{
    public string Name {get;set;}
    public string Description {get;set;}
    public int Level {get;set;}
    public float Duration {get;set;}
    public int Price {get;set;}
}

[Prefab("DataManager", true)]
public class DataManager : Singleton<DataManager> {

	private Dictionary<string, List<UpgradeInfo>> m_DicUpgradeInfo;
    private Dictionary<string, List<EnemyInfo>> m_DicEnemiesInfo;
    private Dictionary<string, List<UpgradeItemInfo>> m_DicUpgradeItemInfo;

    /// <summary>
    /// Level N returns element N - 1 of the list in file order, not the record whose Level field
    /// equals N. A level inside 1..MAX_LEVEL but past the list's end throws
    /// ArgumentOutOfRangeException, and an unknown key returns null.
    /// </summary>
    public UpgradeInfo GetUpgradeInfoValue(string key, int level)
    {
        if (level <= 0 || level > GameConfig.MAX_LEVEL) return null;

        if (m_DicUpgradeInfo != null)
        {
            // Linear scan comparing each key with ordinal string equality.
            foreach (KeyValuePair<string, List<UpgradeInfo>> kv in m_DicUpgradeInfo)
            {
                if (kv.Key == key)
                {
                    if (kv.Value != null)
                        return kv.Value[level - 1];
                }
            }
        }
        return null;
    }

    public void Init()
    {
        LoadUpgradeInfo();
        LoadEnemiesInfo();
        LoadUpgradeItemInfo();
    }

    private void LoadUpgradeInfo()
    {
        TextAsset textAsset = Resources.Load("UpgradeInfo") as TextAsset;
        JSONObject o_Json = new JSONObject(textAsset.text);

        JSONObject o_Objective = o_Json.GetField("UpgradeInfo");
        if (o_Objective)
        {
            m_DicUpgradeInfo = new Dictionary<string, List<UpgradeInfo>>();
            for (int i = 0; i < o_Objective.Count; i++)
            {
                string name = o_Objective[i].GetField("Name").str;
                string des = o_Objective[i].GetField("Description").str;
                  
                JSONObject o_Data = o_Objective.list[i].GetField("Data");

                List<UpgradeInfo> lstUpgrade = new List<UpgradeInfo>();
                for (int j = 0; j < o_Data.Count; j++)
                {
                    UpgradeInfo u_Info = new UpgradeInfo();
                    u_Info.Name = name;
                    u_Info.Description = des;
                    u_Info.Level = (int)o_Data[j].GetField("Level").i;
                    u_Info.Damage = (int)o_Data[j].GetField("Damge").i;
                    u_Info.UpgradeCoin = (int)o_Data[j].GetField("UpgradeCoin").i;

                    lstUpgrade.Add(u_Info);
                }
                // Dictionary.Add throws on a repeated Name, so names must be unique within the
                // asset.
                m_DicUpgradeInfo.Add(name, lstUpgrade);
            }
        }
    }

    private void LoadUpgradeItemInfo()
    {
        TextAsset textAsset = Resources.Load("UpgradeItem") as TextAsset;
        JSONObject o_Json = new JSONObject(textAsset.text);

        JSONObject o_Objective = o_Json.GetField("UpgradeItem");
        if (o_Objective)
        {
            m_DicUpgradeItemInfo = new Dictionary<string, List<UpgradeItemInfo>>();
            for (int i = 0; i < o_Objective.Count; i++)
            {
                string name = o_Objective[i].GetField("Name").str;
                string des = o_Objective[i].GetField("Description").str;
                // Turns the two-character sequence backslash-n in the text into a real line break.
                des = des.Replace("\\n", "\n");
                JSONObject o_Data = o_Objective.list[i].GetField("Data");

                List<UpgradeItemInfo> lstUpgrade = new List<UpgradeItemInfo>();
                for (int j = 0; j < o_Data.Count; j++)
                {
                    UpgradeItemInfo u_Info = new UpgradeItemInfo();
                    u_Info.Name = name;
                    u_Info.Description = des;
                    u_Info.Level = (int)o_Data[j].GetField("Level").i;
                    u_Info.Duration = o_Data[j].GetField("Duration").f;
                    u_Info.Price = (int)o_Data[j].GetField("Price").i;

                    lstUpgrade.Add(u_Info);
                }
                m_DicUpgradeItemInfo.Add(name, lstUpgrade);
            }
        }
    }

    void PrintResult()
    {
        // Throws KeyNotFoundException when no entry is named Mulfactor.
        List<UpgradeItemInfo> lstUpgr = m_DicUpgradeItemInfo["Mulfactor"];
        foreach (UpgradeItemInfo info in lstUpgr)
        {
            Debug.Log(info.Level + " - " + info.Price);
        }
    }

    public UpgradeItemInfo GetObjectUpgradeItem(string key, int level)
    {
        if (level <= 0 || level > GameConfig.MAX_LEVEL) return null;

        if (m_DicUpgradeItemInfo != null)
        {
            foreach (KeyValuePair<string, List<UpgradeItemInfo>> kv in m_DicUpgradeItemInfo)
            {
                if (kv.Key == key)
                {
                    if (kv.Value != null)
                        return kv.Value[level - 1];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same level and key rules as GetUpgradeInfoValue, applied to enemy records.
    /// </summary>
    public EnemyInfo GetEnemyInfoValue(string key, int level)
    {
        if (level <= 0 || level > GameConfig.MAX_LEVEL) return null;

        if (m_DicEnemiesInfo != null)
        {
            foreach (KeyValuePair<string, List<EnemyInfo>> kv in m_DicEnemiesInfo)
            {
                if (kv.Key == key)
                {
                    if (kv.Value != null)
                        return kv.Value[level - 1];
                }
            }
        }
        return null;
    }

    private void LoadEnemiesInfo()
    {
        TextAsset textAsset = Resources.Load("Enemies") as TextAsset;
        JSONObject o_Json = new JSONObject(textAsset.text);

        JSONObject o_Enemies = o_Json.GetField("Enemies");
        if (o_Enemies)
        {
            m_DicEnemiesInfo = new Dictionary<string, List<EnemyInfo>>();
            for (int i = 0; i < o_Enemies.Count; i++)
            {
                string name = o_Enemies[i].GetField("Name").str;

                JSONObject o_Data = o_Enemies.list[i].GetField("Data");

                List<EnemyInfo> lstEnemy = new List<EnemyInfo>();
                for (int j = 0; j < o_Data.Count; j++)
                {
                    EnemyInfo u_Info = new EnemyInfo();
                    u_Info.Name = name;
                    u_Info.Level = (int)o_Data[j].GetField("Level").i;
                    u_Info.Damage = (int)o_Data[j].GetField("Damage").i;
                    u_Info.Health = (int)o_Data[j].GetField("Health").i;
                    u_Info.Point = (int)o_Data[j].GetField("Point").i;

                    lstEnemy.Add(u_Info);
                }
                m_DicEnemiesInfo.Add(name, lstEnemy);
            }
        }
    }
}
