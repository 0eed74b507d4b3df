/*
 * Lists enemy vehicle kinds, plus a serializable struct that pairs an enemy GameObject with its
 * kind.
 */
using UnityEngine;

public enum EnemyEnum
{
    AmbulanceCar, ArmoredTruck, ChopperLeft, ChopperRight, Crane,
    Dualie, FuelTruck, MediumCar, PoliceCar, RedCar, StrongCar, Taxi, TrainCar, WeakCar, YellowCar
}

[System.Serializable]
public struct structEnemy
{
    public GameObject obj;
    public EnemyEnum type;
}
