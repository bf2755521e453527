namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where to read data from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from cache, if local copy too old or missing refresh.
        /// </summary>
        ReadCacheOrNetwork, 

        /// <summary>
        /// Always load data from network.
        /// </summary>
        ReadNetworkOnly
    }
}
