// Stand-in for Google Play Games' GooglePlayGames.BasicApi.DataSource (one local copy: both read it).
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }
}
