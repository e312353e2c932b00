// Stand-in for the Android binding of Google Play services (Com.Google.Android.Gms): the types that
// src/Com names, as empty declarations.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public interface PendingResult<R> where R : Result { }

    public abstract class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats { }
}
