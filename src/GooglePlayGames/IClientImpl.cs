/*
 * Declares the platform operations the games client relies on. They build a platform configuration
 * from client settings and create a token client, optionally reset. They load player stats through
 * a native API client pointer, with a callback that receives a status code and the stats. They
 * also align popups by Gravity.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.BasicApi.SavedGame;
    using GooglePlayGames.BasicApi.Video;
    using GooglePlayGames.Native;
    using GooglePlayGames.Native.PInvoke;
    using UnityEngine;

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// The result arrives only through the callback, paired with a CommonStatusCodes value; the
        /// caller checks that value before trusting the stats.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);
    }
}
