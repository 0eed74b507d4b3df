/*
 * Serializable pair linking an obstacle GameObject to the RoadEnum theme it belongs to.
 */
using UnityEngine;
[System.Serializable]
public struct structRoadObstacle {
    public GameObject obj;
    public RoadEnum type;
}
