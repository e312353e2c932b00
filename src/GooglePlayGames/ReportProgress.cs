/*
 * Delegate shape for reporting progress on an id, with a boolean completion callback.
 */
namespace GooglePlayGames
{
    using System;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
