/// <summary>
/// Names three medal grades; Gold has value 0 and Copper value 2.
/// </summary>
public enum MedalEnum {
    Gold,
    Silver,
    Copper,
}
