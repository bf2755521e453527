namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard time span used with <para>
    /// PlayGamesPlatform.ShowLeaderboardUI(string, LeaderboardTimeSpan, LeaderboardCollection) </para>
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Daily high scores.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Weekly high scores.
        /// </summary>
        Weekly,

        /// <summary>
        /// All time high scores.
        /// </summary>
        AllTime
    }
}
