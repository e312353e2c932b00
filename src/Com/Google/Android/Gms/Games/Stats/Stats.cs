using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// The main entrypoint for Games player stats APIs.
    /// </summary>
    public interface Stats
    {
        /// <summary>
        /// Returns at once. The stats arrive later through the pending result.
        /// </summary>
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResult>
        loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1
                        , bool arg_bool_2);
    }
}
