/// <summary>
/// Pairs a road name with whether its achievement is completed, for the road unlock cache.
/// </summary>
public class RoadAchievementDTO
{
    public bool UnLock;
    public string Name = string.Empty;

    public RoadAchievementDTO()
    {
    }

    public RoadAchievementDTO(string _name, bool _unlock)
    {
        this.Name = _name;
        this.UnLock = _unlock;
    }
}
