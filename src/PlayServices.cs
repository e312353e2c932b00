/*
 * Connects the game to Firebase Analytics and Google Play Games. Awake checks Firebase
 * dependencies asynchronously, activates the Play Games platform and starts sign-in. After each
 * round, MenuManager.GameOver calls the reporting methods, which turn PlayerPrefs counters
 * (HighScore, PlayedGames, PointsEarned, LastScore) into leaderboard scores and achievement
 * progress. The completion callbacks are left empty.
 */
using Firebase;
using Firebase.Analytics;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayServices : MonoBehaviour {
    private void Awake() {
        // The dependency check runs asynchronously and its result is only logged. Activate and
        // SignIn below run without waiting for it.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available) {
            } else {
                Debug.LogError(System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
        });
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        SignIn();
    }

    void SignIn() {
        // The authentication result is ignored. The later Social calls run under whatever sign-in
        // state the platform holds.
        Social.localUser.Authenticate((bool success) => { });
    }
    public void PostToLeaderBoard(int score) {
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID_HIGH_SCORES", (bool success) => { });

    }

    /// <summary>
    /// value is a fraction of completion. 1 reports 100 percent and unlocks the achievement; 0
    /// reports zero progress, which Play Games treats as revealing a hidden achievement.
    /// </summary>
    public void StateAchievement(string id, float value) {
        Social.ReportProgress(id, 100.0f * value, (bool success) => { });
    }
    public void IncrementAchievement(string id, int value) {
        PlayGamesPlatform.Instance.IncrementAchievement(id, value, success => { });
    }
    /// <summary>
    /// The tiers build on each other: each threshold reached unlocks its achievement and reveals
    /// the next one. For example, HighScore 22 passes 3, 10 and 20, unlocking three achievements
    /// and revealing a fourth. HighScore is persistent, so every call reports all earlier tiers
    /// again.
    /// </summary>
    public void GetNPoints() {
        int points = PlayerPrefs.GetInt("HighScore", 0);
        if (points >= 3) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_ADEPT_POINTIC", 1);
            StateAchievement("YOUR_ACHIEVEMENT_ID_CRAFTY_ALGORITHM", 0);
        }
        if (points >= 10) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_CRAFTY_ALGORITHM", 1);
            StateAchievement("YOUR_ACHIEVEMENT_ID_WISE_COMPETITOR", 0);

        }
        if (points >= 20) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_WISE_COMPETITOR", 1);
            StateAchievement("YOUR_ACHIEVEMENT_ID_LEGENDARY_PARTICIPANT", 0);

        }
        if (points >= 30) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_LEGENDARY_PARTICIPANT", 1);
            StateAchievement("YOUR_ACHIEVEMENT_ID_MYTHICAL_TOUCH", 0);

        }
        if (points >= 35) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_MYTHICAL_TOUCH", 1);
            StateAchievement("YOUR_ACHIEVEMENT_ID_GODLIKE_RECORD", 0);

        }
        if (points >= 40) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_GODLIKE_RECORD", 1);
            StateAchievement("YOUR_ACHIEVEMENT_ID_HIGH_EXPERIENCE", 0);

        }
        if (points >= 45) {

            StateAchievement("YOUR_ACHIEVEMENT_ID_HIGH_EXPERIENCE", 1);
            StateAchievement("YOUR_ACHIEVEMENT_ID_DAZZLING", 0);

        }
        if (points >= 50) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_DAZZLING", 1);

        }
        if (points >= 65) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_UNIVERSAL_MIND", 1);
        }

    }

    /// <summary>
    /// The first achievement is incremented every round. Once PlayedGames exceeds 20 or 50, each
    /// round also reveals the matching achievement and adds one step to it. For example,
    /// PlayedGames 21 gives TEAM_PLAYER its first step.
    /// </summary>
    public void GamesPlayed() {
        IncrementAchievement("YOUR_ACHIEVEMENT_ID_VERY_FIRST_RACE", 1);
        if (PlayerPrefs.GetInt("PlayedGames", 0) > 20) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_TEAM_PLAYER", 0);
            IncrementAchievement("YOUR_ACHIEVEMENT_ID_TEAM_PLAYER", 1);
        }
        if (PlayerPrefs.GetInt("PlayedGames", 0) > 50) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_SOLO_LEVELING", 0);
            IncrementAchievement("YOUR_ACHIEVEMENT_ID_SOLO_LEVELING", 1);
        }
    }

    /// <summary>
    /// Steps are added in the size of this round's score, and the thresholds test the running
    /// PointsEarned total. For example, with PointsEarned 160 and LastScore 12, the first three
    /// achievements each gain 12 steps.
    /// </summary>
    public void EconomyPoints() {
        IncrementAchievement("YOUR_ACHIEVEMENT_ID_HOMO_ECONOMIC", PlayerPrefs.GetInt("LastScore", 0));
        if (PlayerPrefs.GetInt("PointsEarned", 0) > 50) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_PENNY_PINCHER", 0);
            IncrementAchievement("YOUR_ACHIEVEMENT_ID_PENNY_PINCHER", PlayerPrefs.GetInt("LastScore", 0));
        }
        if (PlayerPrefs.GetInt("PointsEarned", 0) > 150) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_GAINING_GEARS", 0);
            IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAINING_GEARS", PlayerPrefs.GetInt("LastScore", 0));
        }
        if (PlayerPrefs.GetInt("PointsEarned", 0) > 300) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_RICH_EARNER", 0);
            IncrementAchievement("YOUR_ACHIEVEMENT_ID_RICH_EARNER", PlayerPrefs.GetInt("LastScore", 0));
        }
        if (PlayerPrefs.GetInt("PointsEarned", 0) > 500) {
            StateAchievement("YOUR_ACHIEVEMENT_ID_PHARAOH", 0);
            IncrementAchievement("YOUR_ACHIEVEMENT_ID_PHARAOH", PlayerPrefs.GetInt("LastScore", 0));
        }
    }

    /// <summary>
    /// Always called with 1, so this unlocks the achievement outright. The two methods below work
    /// the same way.
    /// </summary>
    public void BoughtShip() {
        StateAchievement("YOUR_ACHIEVEMENT_ID_SHAPE_PURCHASER", 1);
    }

    public void BoughtColor() {
        StateAchievement("YOUR_ACHIEVEMENT_ID_COLOR_PURCHASER", 1);
    }

    public void BoughtAll() {
        StateAchievement("YOUR_ACHIEVEMENT_ID_COMPLETE_CUSTOMER", 1);
    }


    public void LeaderBoard() {
        // Opens the same board that PostToLeaderBoard writes to.
        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_HIGH_SCORES");
    }

    public void Achievements() {
        Social.ShowAchievementsUI();
    }


    /// <summary>
    /// Logs Firebase's predefined post-score event, passing the round's score and, as the character
    /// parameter, the ship label GameOver builds, such as "Ship-2".
    /// </summary>
    public void FirebaseLog(int score, string ship) {
        FirebaseAnalytics.LogEvent(
                      FirebaseAnalytics.EventPostScore,
                      new Parameter(FirebaseAnalytics.ParameterScore, score),
                      new Parameter(FirebaseAnalytics.ParameterCharacter, ship));
    }
}
