// Stand-in for the engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): no platform signs the player in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    class SignedOutUser : ILocalUser
    {
        public string id => "0";
        public bool authenticated => false;

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: sign-in refused");
            // Fails at once with no sign-in screen, whereas a platform answers after the player's
            // choice.
            callback(false);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new SignedOutUser();

        public static void ShowAchievementsUI() { Debug.Log("Social: ShowAchievementsUI"); }

        public static void ShowLeaderboardUI() { Debug.Log("Social: ShowLeaderboardUI"); }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: ReportScore " + score + " to " + board + " refused");
            // Nothing reaches a leaderboard, and the callback always gets false.
            callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: ReportProgress " + achievementID + " " + progress + " refused");
            callback(false);
        }
    }
}
