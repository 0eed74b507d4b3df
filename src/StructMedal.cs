/*
 * Serializable pairing of a medal sprite with the MedalEnum kind it shows.
 */
using UnityEngine;

[System.Serializable]
public struct StructMedal
{
    public Sprite sprite;
    public MedalEnum type;

}
