/// <summary>
/// Pickup kinds: coins, magnet, score multipliers, repair, immortality, double shoot.
/// </summary>
public enum PickUpType {
    Coin,
    Coin10,
    Magnet,
    ScoreX2,
    ScoreX3,
    ScoreX4,
    ScoreX5,
    RepairHealth,
    Immortal,
    DoubleShoot,
}
