/// <summary>
/// Seven road themes that key the sprite, material and obstacle pair structs.
/// </summary>
public enum RoadEnum {
    Default,
    Snow,
    Dark,
    Desert,
    Sunset,
    Jungle,
    City
}
