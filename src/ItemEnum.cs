/// <summary>
/// Inspector fields store these as integers; keep the order and append items.
/// </summary>
public enum ItemEnum {
    Boost, //SPEED UP
    Magnet, //COLLECT COINS
    Mulfactor, //COIN MUL
    Hp, //HP
    DoubleShoot //BULLET
}
