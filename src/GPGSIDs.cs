/// <summary>
/// Holds string constants for achievement and leaderboard identifiers, so code can refer to them by
/// field name rather than repeating literals. Because they are const, C# copies each value into
/// every call site at compile time. A changed value therefore reaches code in another assembly only
/// after that code is recompiled. The names follow the game's goals, such as point totals, game
/// counts and purchases.
/// </summary>
public static class GPGSIds
{
    public const string achievement_buy_everything = "ACHIEVEMENT_BUY_EVERYTHING_ID";
    public const string achievement_beat_the_beta_tester = "ACHIEVEMENT_BEAT_THE_BETA_TESTER_ID";
    public const string achievement_play_20_games = "ACHIEVEMENT_PLAY_20_GAMES_ID";
    /// <summary>
    /// This is the one leaderboard entry; every other field names an achievement.
    /// </summary>
    public const string leaderboard_highscore = "LEADERBOARD_HIGHSCORE_ID";
    public const string achievement_earn_1000_points = "ACHIEVEMENT_EARN_1000_POINTS_ID";
    public const string achievement_get_45_points = "ACHIEVEMENT_GET_45_POINTS_ID";
    public const string achievement_get_35_points = "ACHIEVEMENT_GET_35_POINTS_ID";
    public const string achievement_earn_150_points = "ACHIEVEMENT_EARN_150_POINTS_ID";
    public const string achievement_get_50_points = "ACHIEVEMENT_GET_50_POINTS_ID";
    public const string achievement_get_40_points = "ACHIEVEMENT_GET_40_POINTS_ID";
    public const string achievement_get_30_points = "ACHIEVEMENT_GET_30_POINTS_ID";
    public const string achievement_get_20_points = "ACHIEVEMENT_GET_20_POINTS_ID";
    public const string achievement_get_10_points = "ACHIEVEMENT_GET_10_POINTS_ID";
    public const string achievement_so_many_colors = "ACHIEVEMENT_SO_MANY_COLORS_ID";
    public const string achievement_play_100_games = "ACHIEVEMENT_PLAY_100_GAMES_ID";
    public const string achievement_got_a_new_ride = "ACHIEVEMENT_GOT_A_NEW_RIDE_ID";
    public const string achievement_earn_50_points = "ACHIEVEMENT_EARN_50_POINTS_ID";
    public const string achievement_start_playing = "ACHIEVEMENT_START_PLAYING_ID";
    public const string achievement_earn_300_points = "ACHIEVEMENT_EARN_300_POINTS_ID";
    public const string achievement_earn_500_points = "ACHIEVEMENT_EARN_500_POINTS_ID";
    public const string achievement_play_50_games = "ACHIEVEMENT_PLAY_50_GAMES_ID";
}
