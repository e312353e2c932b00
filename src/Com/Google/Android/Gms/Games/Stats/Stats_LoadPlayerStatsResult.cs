using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Results delivered from a `loadPlayerStats()` call.
    /// </summary>

    public interface Stats_LoadPlayerStatsResult : Result
    {
        /// @return The player's Stats.
        PlayerStats getPlayerStats();
    }
}
