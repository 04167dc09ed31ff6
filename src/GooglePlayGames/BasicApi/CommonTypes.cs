using System;
using System.Collections.Generic;

#if ((UNITY_ANDROID || UNITY_IPHONE) && !(UNITY_EDITOR || UNITY_WEBGL))
using GooglePlayGames.BasicApi;
#endif

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(
        Multiplayer.Invitation invitation,
        bool shouldAutoAccept);

    /// <summary>
    /// Data source used by either leaderboards or achievements
    /// when loading data.
    /// </summary>
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }

    /// <summary>
    /// Type of leaderboard where the score is shown to the user.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start from the first element of the leaderboard, which is the element
        /// with the highest score.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start from the highest rank player of the leaderboard, which may not be
        /// the 1st element of the leaderboard.
        /// </summary>
        PlayerCentered = 2
    }

    /// <summary>
    /// Time span of leaderboard.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Leaderboard data from the last day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Leaderboard data from the last week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Leaderboard data from all time.
        /// </summary>
        AllTime = 3
    }

    /// <summary>
    /// Type of leaderboard
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public leaderboard, where all scores of all users are shown.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social leaderboard, where only scores of friends are shown.
        /// </summary>
        Social = 2
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a message is received on the connection this listener was
        /// registered with.
        /// </summary>
        /// <param name='remoteEndpointId'>
        /// The identifier for the endpoint the data was received from.
        /// </param>
        /// <param name='data'>
        /// The message data received, which must be less than
        /// {@link Nearby.Connection.MAX_RELIABLE_MESSAGE_LEN} if
        /// <paramref name="isReliableMessage"/> is true or
        /// {@link Nearby.Connection.MAX_UNRELIABLE_MESSAGE_LEN} otherwise.
        /// </param>
        /// <param name='isReliableMessage'>
        /// Whether the message is sent as a reliably or unreliably (e.g., UDP).
        /// </param>
        void OnMessageReceived(
            string remoteEndpointId,
            byte[] data,
            bool isReliableMessage);

        /// <summary>
        /// Called when a remote endpoint is connected to or disconnected from.
        /// </summary>
        /// <param name='remoteEndpointId'>
        /// The identifier for the newly connected remote endpoint.
        /// </param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }

    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when a remote endpoint is discovered.
        /// </summary>
        /// <param name='discoveredEndpoint'>
        /// Endpoint details of the discovered endpoint.
        /// </param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when a remote endpoint is no longer discoverable.
        /// </summary>
        /// <param name='lostEndpointId'>
        /// Identifier for the remote endpoint that is no longer discoverable.
        /// </param>
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// Result of calling <code>Nearby.InitializeOnStartup</code> with
    /// a client ID.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Initialization succeded, can begin using API calls.
        /// </summary>
        Success,

        /// <summary>
        /// The Google Play Services version is no up to date with the current
        /// version. The player should be prompted to install a newer version
        /// from Google Play Store to continue using the app.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// An Internal error occurred during the initializtion, and it was not
        /// successful.
        /// </summary>
        InternalError
    }
}

namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Enumeration representing all possible milestone states. Comments are written
    /// with respect to client-side APIs.
    /// </summary>
    public enum MilestoneState
    {
        /// <summary>
        /// The milestone's completion criterion has not yet been reached and the quest
        /// associated with this milestone has not yet been accepted by the player.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// The milestone's completion criterion has not yet been reached but the quest
        /// associated with this milestone has been accepted by the player.
        /// </summary>
        NotCompleted = 2,

        /// <summary>
        /// The milestone's completion criterion has been reached, but the player has not
        /// yet acquired the reward associated with this milestone.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary>
        /// The milestone's completion criterion has been reached and the reward associated with
        /// reward has been claimed by the player.
        /// </summary>
        Claimed = 4
    };
}

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Visibility of the event in any UI rendering the events.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event will not show up in any UI showing events.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event will show up in any UI rendering events.
        /// </summary>
        Revealed = 2,
    }

    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
