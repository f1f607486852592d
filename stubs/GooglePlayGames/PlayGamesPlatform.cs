// Stand-in for the Google Play Games plug-in's platform: the social platform that the game's
// reports go through, signing in with the client that PlayGamesClientFactory gives.
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly PlayGamesLocalUser user;
        IPlayGamesClient client;

        PlayGamesPlatform()
        {
            user = new PlayGamesLocalUser(this);
        }

        /// <summary>Makes the platform once and sets it as Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser => user;

        IPlayGamesClient Client => client ??= PlayGamesClientFactory.GetPlatformPlayGamesClient(PlayGamesClientConfiguration.DefaultConfiguration);

        internal void Authenticate(Action<bool> callback) => Client.Authenticate(callback);

        /// <summary>
        /// Forwards straight to the client without a sign-in check, where the plug-in's platform
        /// answers false at once when the user has not signed in.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback) => Client.SubmitScore(board, score, callback);

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => Client.ReportProgress(achievementID, progress, callback);

        public void ShowLeaderboardUI() => Client.ShowLeaderboardUI();

        public void ShowAchievementsUI() => Client.ShowAchievementsUI();
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform) => this.platform = platform;

        public void Authenticate(Action<bool> callback) => platform.Authenticate(callback);
    }
}

namespace GooglePlayGames.BasicApi
{
    using System;

    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
    }

    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        void SubmitScore(string leaderboardId, long score, Action<bool> callback);
        void ReportProgress(string achievementId, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        /// <summary>
        /// Always logs, where the plug-in's Logger.d writes only while its debug logging is on.
        /// </summary>
        public static void d(string msg) => UnityEngine.Debug.Log("[Play Games] " + msg);
    }
}
