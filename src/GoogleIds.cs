/*
 * Supplies the second set of identifiers for the same eight base-class fields. It assigns them in
 * a different order from GameCenterFreeIds, which changes nothing because each assignment stands
 * alone. The lookup works only after this method has run.
 */
using UnityEngine.UI;

public class GoogleIds : LeaderboardIds
{
    public override void setLeaderboardIds()
    {
        // Only the three leaderboard strings differ from the other subclass; each achievement
        // string matches its counterpart there.
        leaderboard_klondike_high_scores = "GOOGLE_LEADERBOARD_HIGH_SCORES_ID";
        leaderboard_klondike_vegas_high_scores = "GOOGLE_LEADERBOARD_VEGAS_HIGH_SCORES_ID";

        achievement_hail_to_the_king = "ACHIEVEMENT_HAIL_TO_THE_KING_ID";
        achievement_all_day_long = "ACHIEVEMENT_ALL_DAY_LONG_ID";
        leaderboard_klondike_daily_game_high_scores = "GOOGLE_LEADERBOARD_DAILY_GAME_HIGH_SCORES_ID";
        achievement_take_a_hint = "ACHIEVEMENT_TAKE_A_HINT_ID";
        achievement_vegas_baby = "ACHIEVEMENT_VEGAS_BABY_ID";
        achievement_winner_chicken_dinner = "ACHIEVEMENT_WINNER_CHICKEN_DINNER_ID";
    }
}
