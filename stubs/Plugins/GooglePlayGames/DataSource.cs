// Stand-in for Google Play Games' DataSource (GooglePlayGames.BasicApi): where saved-game data is read from.
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
