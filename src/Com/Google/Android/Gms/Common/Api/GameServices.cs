/*
 * Interfaces for asynchronous operations. A Result exposes its Status through getStatus, and a
 * ResultCallback receives one finished result. In the stats namespace, a player-stats result
 * extends Result with getPlayerStats. Stats.loadPlayerStats takes an API client and a flag and
 * returns a pending result of the stats result type.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// An object representing the result of an operation.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Retrieves the status.
        /// </summary>
        /// <returns>
        /// A Status representing success or failure.
        /// </returns>
        Status getStatus();
    }

    /// <summary>
    /// The R : Result constraint means every callback argument can report its Status.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Provides the Result of an operation
        /// </summary>
        /// <param name='arg_Result_1'>
        /// Either a Result or subclass
        /// </param>
        void onResult(R arg_Result_1);
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }

    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(
            Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1,
            bool arg_bool_2);
    }
}
