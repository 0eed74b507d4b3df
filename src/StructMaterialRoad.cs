/*
 * Serializable pair linking a road Material to the RoadEnum theme it serves.
 */
using UnityEngine;
[System.Serializable]
public struct StructMaterialRoad {
    public Material material;
    public RoadEnum type;
}
