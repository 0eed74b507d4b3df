/*
 * Serializable pairing of a SoundType with the AudioClip played for it.
 */
using UnityEngine;

[System.Serializable]
public struct Sound
{
    public SoundType type;
    public AudioClip clip;
}
