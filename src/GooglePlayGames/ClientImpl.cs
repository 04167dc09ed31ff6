/*
 * Internal client contracts. IClientImpl creates token clients for a player id, fetches player
 * stats through a callback with a status code, and builds the platform configuration. TokenClient
 * returns an email, an access token or an ID token, and records a rationale string.
 */
using System;
using GooglePlayGames.Native.Cwrapper;
using Types = GooglePlayGames.Native.Cwrapper.Types;
using C = GooglePlayGames.Native.Cwrapper.NativeClient;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    /// <summary>
    /// The callback receives a single bool after progress for the given id has been reported.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress,
        Action<bool> callback);

    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(string playerId, bool reset);

        void GetPlayerStats(IntPtr apiClientPtr,
            Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
    }


    internal interface TokenClient
    {
        string GetEmail();

        /// <summary>
        /// Unlike the parameterless overload, this one delivers the email through a callback
        /// together with a status code.
        /// </summary>
        void GetEmail(Action<GooglePlayGames.BasicApi.CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
