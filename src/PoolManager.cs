using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Names of pooled prefabs that callers pass through ToString.
/// </summary>
public enum PoolType
{
    BigExplosion,
    CarExplosion,
    PickupCoin
}

/// <summary>
/// Hands out pooled copies of the prefabs loaded by name, so effects, bullets and enemies are
/// reused instead of created each time. Pooled copies belong to the scene and go with it.
/// </summary>
[Prefab("PoolManager", false)]
public class PoolManager : Singleton<PoolManager>
{
    private Dictionary<string, List<GameObject>> m_Pools = new Dictionary<string, List<GameObject>>();

    private List<GameObject> GetPool(string name)
    {
        List<GameObject> pool;
        if (!m_Pools.TryGetValue(name, out pool))
        {
            pool = new List<GameObject>();
            m_Pools[name] = pool;
        }
        // Copies destroyed with their scene or parent are dropped.
        pool.RemoveAll(obj => obj == null);
        return pool;
    }

    private GameObject CreateObject(string name)
    {
        GameObject prefab = Resources.Load(name) as GameObject;
        GameObject obj = Instantiate(prefab);
        obj.SetActive(false);
        GetPool(name).Add(obj);
        return obj;
    }

    /// <summary>
    /// An inactive copy of the named prefab, a new one when none is free, placed at the position
    /// and activated when asked.
    /// </summary>
    public GameObject GetFreeObject(string name, Vector3 position = default(Vector3), bool active = true)
    {
        GameObject free = null;
        foreach (GameObject obj in GetPool(name))
        {
            if (!obj.activeSelf)
            {
                free = obj;
                break;
            }
        }
        if (free == null)
        {
            free = CreateObject(name);
        }
        free.transform.parent = null;
        free.transform.position = position;
        free.SetActive(active);
        return free;
    }

    /// <summary>
    /// Creates count inactive copies ahead of use; nothing when count is zero or less.
    /// </summary>
    public void Spawn(string name, int count)
    {
        for (int i = 0; i < count; i++)
        {
            CreateObject(name);
        }
    }

    public int GetCount(string name)
    {
        return GetPool(name).Count;
    }

    /// <summary>
    /// Sets the active copies of the named prefab to the given state; false takes them back.
    /// </summary>
    public void DesSpawn(string name, bool active)
    {
        foreach (GameObject obj in GetPool(name))
        {
            if (obj.activeSelf)
            {
                obj.SetActive(active);
            }
        }
    }

    public void ResetAll()
    {
        foreach (string name in new List<string>(m_Pools.Keys))
        {
            DesSpawn(name, false);
        }
    }
}
