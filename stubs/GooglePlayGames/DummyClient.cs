// Stand-in for the Google Play Games sign-in service: the client that PlayGamesClientFactory
// gives in the editor. It signs the local user in and keeps what it is sent; it shows it in the log.
namespace GooglePlayGames.BasicApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GooglePlayGames.OurUtils;

    public class DummyClient : IPlayGamesClient
    {
        bool signedIn;
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Logger.d("Signed in the local user.");
            callback(true);
        }

        /// <summary>Keeps the best score for each leaderboard; answers false before sign-in.</summary>
        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            if (signedIn && (!bestScores.TryGetValue(leaderboardId, out long best) || score > best))
            {
                bestScores[leaderboardId] = score;
            }
            callback(signedIn);
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (signedIn)
            {
                this.progress[achievementId] = progress;
            }
            callback(signedIn);
        }

        public void ShowLeaderboardUI() =>
            Logger.d("Leaderboards: " + string.Join(", ", bestScores.Select(s => s.Key + " = " + s.Value).DefaultIfEmpty("none")));

        public void ShowAchievementsUI() =>
            Logger.d("Achievements: " + string.Join(", ", progress.Select(p => p.Key + " = " + p.Value + "%").DefaultIfEmpty("none")));
    }
}
