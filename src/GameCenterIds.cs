/// <summary>
/// Fills the inherited leaderboard and achievement ID fields with fixed strings. The constructor
/// does nothing, so the IDs are set only when setLeaderboardIds is called.
/// </summary>
public class GameCenterIds : LeaderboardIds {

	public GameCenterIds()
	{}
	
	public override void setLeaderboardIds()
	{
		leaderboard_klondike_high_scores = "LEADERBOARD_KLONDIKE_HIGH_SCORES_ID";
		leaderboard_klondike_daily_game_high_scores = "LEADERBOARD_KLONDIKE_DAILY_GAME_HIGH_SCORES_ID";
		leaderboard_klondike_vegas_high_scores = "LEADERBOARD_KLONDIKE_VEGAS_HIGH_SCORES_ID";
		
		achievement_winner_chicken_dinner = "ACHIEVEMENT_WINNER_CHICKEN_DINNER_ID";
		achievement_vegas_baby = "ACHIEVEMENT_VEGAS_BABY_ID";
		achievement_hail_to_the_king = "ACHIEVEMENT_HAIL_TO_THE_KING_ID";
		achievement_all_day_long = "ACHIEVEMENT_ALL_DAY_LONG_ID";
		achievement_take_a_hint = "ACHIEVEMENT_TAKE_A_HINT_ID";
	}
}
