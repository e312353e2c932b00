namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Enumeration to indicate which to try reading game data from, if remote or local.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Indicates read from cache and fallback to network. 
        /// </summary>
        ReadCacheOrNetwork,
        /// <summary>
        /// Indicates read from network only.
        /// </summary>
        ReadNetworkOnly
    }
}
