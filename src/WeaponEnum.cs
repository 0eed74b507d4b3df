/// <summary>
/// Weapon categories Main, Side, Armor and Turret, plus None at value zero.
/// </summary>
public enum WeaponEnum {
    None,
    Main,
    Side,
    Armor,
    Turret,
}
