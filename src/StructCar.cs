/*
 * Serializable pair linking a car sprite to its CarColorEnum value.
 */
using UnityEngine;
[System.Serializable]
public struct StructCar {
    public Sprite sprite;
    public CarColorEnum type;
}
