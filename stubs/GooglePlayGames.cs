// Stand-in for Google Play Games for Unity (GooglePlayGames and its BasicApi): no sign-in service is
// reached; sign-in succeeds at once, and every score, achievement report and UI call is kept per id
// and printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance { get; private set; }

        /// <summary>Each leaderboard's scores, in the order reported.</summary>
        public readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
        /// <summary>Each achievement's last reported progress, in percent.</summary>
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        /// <summary>Each incremental achievement's steps, added up.</summary>
        public readonly Dictionary<string, int> steps = new Dictionary<string, int>();

        /// <summary>Installs a new platform as Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            Print("signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.ContainsKey(board)) scores[board] = new List<long>();
            scores[board].Add(score);
            Print($"score {score} to {board}");
            callback(true);
        }

        public void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            progress[achievementID] = percent;
            Print($"achievement {achievementID} at {percent}%");
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int added, Action<bool> callback)
        {
            steps[achievementID] = (steps.TryGetValue(achievementID, out int sum) ? sum : 0) + added;
            Print($"achievement {achievementID} +{added} steps, {steps[achievementID]} in all");
            callback(true);
        }

        public void ShowLeaderboardUI(string board) => Print($"leaderboard {board} shown");

        public void ShowAchievementsUI() => Print("achievements shown");

        private static void Print(string what) => Console.WriteLine("[play games] " + what);
    }

    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }

    public enum CommonStatusCodes { }

    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Multiplayer { }
namespace GooglePlayGames.BasicApi.SavedGame { }
namespace GooglePlayGames.BasicApi.Video { }
namespace GooglePlayGames.Native { public class PlatformConfiguration { } }
namespace GooglePlayGames.Native.PInvoke { }
