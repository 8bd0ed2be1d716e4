/*
 * Keeps one platform's leaderboard and achievement identifiers in serializable string fields and
 * maps an identifier back to the name of the field that holds it. Subclasses fill the fields
 * through setLeaderboardIds, so any lookup result depends on which subclass ran.
 */
using UnityEngine;

[System.Serializable]
public abstract class LeaderboardIds
{

    public string leaderboard_klondike_high_scores;
    public string leaderboard_klondike_vegas_high_scores;

    public string achievement_hail_to_the_king;
    public string achievement_all_day_long;
    public string achievement_take_a_hint;
    public string achievement_vegas_baby;
    public string achievement_winner_chicken_dinner;

    public string leaderboard_klondike_daily_game_high_scores;




    public abstract void setLeaderboardIds();

    /// <summary>
    /// Checks idToFind against each field in a fixed order and returns the first matching field's
    /// name as text. For example, after GoogleIds runs, "GOOGLE_LEADERBOARD_VEGAS_HIGH_SCORES_ID"
    /// returns "leaderboard_klondike_vegas_high_scores". String == treats two nulls as equal, so a
    /// null idToFind returns the first field that is still null.
    /// </summary>
    public string getLeaderboardName(string idToFind)
    {
        if (leaderboard_klondike_high_scores == idToFind)
        {
            return "leaderboard_klondike_high_scores";
        }
        else if (leaderboard_klondike_vegas_high_scores == idToFind)
        {
            return "leaderboard_klondike_vegas_high_scores";
        }
        else if (achievement_hail_to_the_king == idToFind)
        {
            return "achievement_hail_to_the_king";
         }
        else if (achievement_all_day_long == idToFind)
        {
            return "achievement_all_day_long";
         }
        else if (achievement_take_a_hint == idToFind)
        {
            return "achievement_take_a_hint";
         }
        else if (achievement_vegas_baby == idToFind)
        {
            return "achievement_vegas_baby";
         }
        else if (achievement_winner_chicken_dinner == idToFind)
        {
            return "achievement_winner_chicken_dinner";
         }
        else if (leaderboard_klondike_daily_game_high_scores == idToFind)
        {
            return "leaderboard_klondike_daily_game_high_scores";
        }
        else
        {
            // Reached when no field holds the identifier, so callers must handle a null name.
            return null;
        }
    }
}
