/// <summary>
/// Car color variants and special cars, plus None, paired with sprites in StructCar.
/// </summary>
public enum CarColorEnum {
    Default,
    Green,
    Red,
    Orange,
    Blue,
    Pink,
    Brown,
    SpecialCar1,
    SpecialCar2,
    SpecialCar3,
    SpecialCar4,
    None,
}
