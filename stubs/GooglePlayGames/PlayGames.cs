// Stand-in for the Google Play Games plugin (GooglePlayGames and its BasicApi, SavedGame, Native and OurUtils parts): sign-in is refused, saved-game calls fail.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public static bool DebugLogEnabled
        {
            get { return OurUtils.Logger.DebugLogEnabled; }
            set { OurUtils.Logger.DebugLogEnabled = value; }
        }

        /// <summary>
        /// The configuration is dropped in this stub, while the plugin keeps it for Activate.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public static PlayGamesPlatform Activate() { OurUtils.Logger.d("Activate"); return Instance; }

        public ISavedGameClient SavedGame { get; } = new SignedOutSavedGameClient();

        public void SignOut() { OurUtils.Logger.d("SignOut"); }

        // No player is signed in, so every saved-game request answers with an authentication error.
        class SignedOutSavedGameClient : ISavedGameClient
        {
            const SavedGameRequestStatus Refused = SavedGameRequestStatus.AuthenticationError;

            public void OpenWithAutomaticConflictResolution(string filename, Enum source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) { callback(Refused, null); }

            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) { callback(Refused, null); }

            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback) { completedCallback(Refused, null); }
        }
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static bool DebugLogEnabled;

        public static void d(string msg) { if (DebugLogEnabled) Debug.Log("PlayGames: " + msg); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// Saved games are not switched on here and Build gives a default configuration, while
            /// the plugin records each option.
            /// </summary>
            public Builder EnableSavedGames() => this;

            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public enum ResponseStatus { }

    public enum CommonStatusCodes { }

    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy { UseUnmerged = 2 }

    public enum SavedGameRequestStatus { Success = 1, AuthenticationError = -3 }

    public interface ISavedGameMetadata { }

    public struct SavedGameMetadataUpdate
    {
        public struct Builder
        {
            /// <summary>
            /// The played time and the description are dropped here, and Build gives an empty
            /// update.
            /// </summary>
            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) => this;

            public Builder WithUpdatedDescription(string description) => this;

            public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate();
        }
    }

    // DataSource is declared among the plugin sources kept in the game's own project, out of this library's reach.
    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, Enum source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }

    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.Native.Cwrapper
{
    public static class Types { }

    public static class NativeClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}
