// Stand-in for the Google Play services Java bindings (Com.Google.Android.Gms) that come with the Google Play Games plugin: bare types, no Java behind them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class GoogleApiClient { }

    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }

    public class Stats_LoadPlayerStatsResultObject { }
}
