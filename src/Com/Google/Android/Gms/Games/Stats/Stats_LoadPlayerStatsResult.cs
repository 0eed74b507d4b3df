/*
 * Result of a player-stats load, adding the PlayerStats to the inherited Status.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
    {
        Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
    }
}
