namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection. Used with <para>
    /// PlayGamesPlatform.ShowLeaderboardUI(string, LeaderboardTimeSpan, LeaderboardCollection) </para>
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The public leaderboards.
        /// </summary>
        Public = 1,

        /// <summary>
        /// The leaderboard designed for social gaming.
        /// </summary>
        Social = 2
    }
}
