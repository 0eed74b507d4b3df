/*
 * Serializable pair linking a road sprite to its RoadEnum theme.
 */
using UnityEngine;
[System.Serializable]
public struct StructRoad {
    public Sprite sprite;
    public RoadEnum type;
}
