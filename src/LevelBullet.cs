/// <summary>
/// Five bullet levels, Level1 through Level5, in ascending declared order.
/// </summary>
public enum LevelBullet
{
    Level1, Level2, Level3, Level4, Level5
}
