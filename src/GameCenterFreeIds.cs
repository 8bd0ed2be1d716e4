/// <summary>
/// Gives all eight identifier fields of the base class a fixed value. setLeaderboardIds must run
/// before getLeaderboardName can match any of them. Each field gets its own distinct value, so the
/// reverse lookup never hits two fields at once.
/// </summary>
public class GameCenterFreeIds : LeaderboardIds
{
    public override void setLeaderboardIds()
    {
        // The three leaderboard values here differ from those in GoogleIds, while the five
        // achievement values are the same.
        leaderboard_klondike_high_scores = "GAMECENTER_LEADERBOARD_HIGH_SCORES_ID";
        leaderboard_klondike_daily_game_high_scores = "GAMECENTER_LEADERBOARD_DAILY_GAME_HIGH_SCORES_ID";
        leaderboard_klondike_vegas_high_scores = "GAMECENTER_LEADERBOARD_VEGAS_HIGH_SCORES_ID";

        achievement_winner_chicken_dinner = "ACHIEVEMENT_WINNER_CHICKEN_DINNER_ID";
        achievement_vegas_baby = "ACHIEVEMENT_VEGAS_BABY_ID";
        achievement_hail_to_the_king = "ACHIEVEMENT_HAIL_TO_THE_KING_ID";
        achievement_all_day_long = "ACHIEVEMENT_ALL_DAY_LONG_ID";
        achievement_take_a_hint = "ACHIEVEMENT_TAKE_A_HINT_ID";
    }
}
