/*
 * Serves sprites, materials and object references by enum type from arrays filled in the Unity
 * inspector. Each getter walks its own array in order and returns the field of the first entry
 * whose type matches. When no entry matches it returns null, so callers must handle null for types
 * that have no entry. The three car getters key on CarColorEnum, the medal getter on MedalEnum,
 * and the rest on RoadEnum.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour
{
    /// <summary>
    /// The three car arrays are separate lists, so a car type needs an entry in every array whose
    /// getter is called. An entry only in m_SpriteCars still leaves GetCarUIByType and
    /// GetButtonCarByType returning null.
    /// </summary>
    [SerializeField] private StructCar[] m_SpriteUICars;
    [SerializeField] private StructCar[] m_SpriteCars;
    [SerializeField] private StructCar[] m_SpriteButtonCars;
    [SerializeField] private StructRoad[] m_SpriteRoads;
    [SerializeField] private StructRoad[] m_SpriteUIRoads;
    [SerializeField] private StructRoad[] m_SpriteButtonRoads;
    [SerializeField] private StructMaterialRoad[] m_MaterialRoads;
    [SerializeField] private structRoadObstacle[] m_RoadObstacles;
    [SerializeField] private structRoadObstacle[] m_Enemies;
    [SerializeField] private StructRoad[] m_Gates;
    [SerializeField] private StructMedal[] m_Medals;

    public GameObject itemBuyReference;

    /// <summary>
    /// With duplicate entries for one type, the earlier array element wins. With an empty array the
    /// loop never runs and the result is null.
    /// </summary>
    public Sprite GetMedalByType(MedalEnum type)
    {
        foreach (var rd in m_Medals)
        {
            if (rd.type == type)
            {
                return rd.sprite;
            }
        }
        return null;
    }

    public Sprite GetRoadByType(RoadEnum type)
    {
        foreach (var rd in m_SpriteRoads)
        {
            if (rd.type == type)
            {
                return rd.sprite;
            }
        }
        return null;
    }

    public Sprite GetUIRoadByType(RoadEnum type)
    {
        foreach (var rd in m_SpriteUIRoads)
        {
            if (rd.type == type)
            {
                return rd.sprite;
            }
        }
        return null;
    }

    public Sprite GetButtonRoadByType(RoadEnum type)
    {
        foreach (var rd in m_SpriteButtonRoads)
        {
            if (rd.type == type)
            {
                return rd.sprite;
            }
        }
        return null;
    }

    public Sprite GetCarByType(CarColorEnum type)
    {
        foreach (var rd in m_SpriteCars)
        {
            if (rd.type == type)
            {
                return rd.sprite;
            }
        }
        return null;
    }

    public Sprite GetButtonCarByType(CarColorEnum type)
    {
        foreach (var rd in m_SpriteButtonCars)
        {
            if (rd.type == type)
            {
                return rd.sprite;
            }
        }
        return null;
    }

    public Sprite GetCarUIByType(CarColorEnum type)
    {
        foreach (var rd in m_SpriteUICars)
        {
            if (rd.type == type)
            {
                return rd.sprite;
            }
        }
        return null;
    }

    public Material GetMaterialRoadByType(RoadEnum type)
    {
        foreach (var rd in m_MaterialRoads)
        {
            if (rd.type == type)
            {
                return rd.material;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the stored reference itself, not a new instance; a caller that needs its own copy
    /// must instantiate it.
    /// </summary>
    public GameObject GetRoadObstacleByType(RoadEnum type)
    {
        foreach (var rd in m_RoadObstacles)
        {
            if (rd.type == type)
            {
                return rd.obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Gates reuse the StructRoad layout, so a road's gate sprite is found with the same RoadEnum
    /// value as its road sprite.
    /// </summary>
    public Sprite GetGateByType(RoadEnum type)
    {
        foreach (var rd in m_Gates)
        {
            if (rd.type == type)
            {
                return rd.sprite;
            }
        }
        return null;
    }
}
