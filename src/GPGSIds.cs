/// <summary>
/// Holds the string identifiers for six grade achievements and one leaderboard used with Google
/// Play Games; mainMenu submits its score to leaderboard_top_players.
/// </summary>
public static class GPGSIds {
	public const string achievement_2nd_grade = "YOUR_ACHIEVEMENT_2ND_GRADE_ID";
	public const string achievement_3rd_grade = "YOUR_ACHIEVEMENT_3RD_GRADE_ID";
	public const string achievement_4th_grade = "YOUR_ACHIEVEMENT_4TH_GRADE_ID";
	public const string achievement_5th_grade = "YOUR_ACHIEVEMENT_5TH_GRADE_ID";
	public const string achievement_6th_grade = "YOUR_ACHIEVEMENT_6TH_GRADE_ID";
	public const string leaderboard_top_players = "YOUR_LEADERBOARD_TOP_PLAYERS_ID";
	public const string achievement_1st_grade = "YOUR_ACHIEVEMENT_1ST_GRADE_ID";
}
