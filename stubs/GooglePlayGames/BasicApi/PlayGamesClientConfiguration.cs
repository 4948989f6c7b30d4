// Stand-in for Google Play Games' GooglePlayGames.BasicApi.PlayGamesClientConfiguration and its Builder
// (saved games are always available here).
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
