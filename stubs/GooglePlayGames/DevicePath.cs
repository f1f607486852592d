// Stand-in for the Google Play Games plug-in's device path and the types that src/GooglePlayGames
// and src/Com name. This host is the editor, so the factory never takes the device path; it only
// says that Play Games needs the device.
namespace GooglePlayGames.Native
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;

    internal class NativeClient : IPlayGamesClient
    {
        internal NativeClient(PlayGamesClientConfiguration configuration, IClientImpl clientImpl)
        {
        }

        /// <summary>
        /// Sign-in always fails with false and makes no Play Games call, where the plug-in's native
        /// client signs in through Play Games services on the device.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Logger.d("Play Games needs the device.");
            callback(false);
        }

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback) => callback(false);

        public void ReportProgress(string achievementId, double progress, Action<bool> callback) => callback(false);

        public void ShowLeaderboardUI() => Logger.d("Play Games needs the device.");

        public void ShowAchievementsUI() => Logger.d("Play Games needs the device.");
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    internal class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.Android
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    internal class AndroidClient : IClientImpl
    {
        public PlatformConfiguration CreatePlatformConfiguration() => new PlatformConfiguration();

        public TokenClient CreateTokenClient(string playerId, bool reset) => null;

        /// <summary>
        /// Always answers ApiNotConnected with empty stats, where the plug-in's Android client
        /// loads the player's stats on the device.
        /// </summary>
        public void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback) =>
            callback(CommonStatusCodes.ApiNotConnected, new PlayerStats());
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        ApiNotConnected = 17,
    }

    public enum ResponseStatus
    {
        NotAuthorized = -3,
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public class PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
