namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard start to use with 
    /// <para>
    /// PlayGamesPlatform.ShowLeaderboardUI(string, LeaderboardTimeSpan, LeaderboardCollection, LeaderboardStart) </para>
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// The top scores.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// The player centered.
        /// </summary>
        PlayerCentered = 2,
    }
}
