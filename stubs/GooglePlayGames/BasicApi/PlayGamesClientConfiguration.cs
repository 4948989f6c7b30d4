// Stand-in for Google Play Games' GooglePlayGames.BasicApi.PlayGamesClientConfiguration and its Builder.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public readonly bool EnableSavedGames;

        PlayGamesClientConfiguration(bool enableSavedGames)
        {
            EnableSavedGames = enableSavedGames;
        }

        public class Builder
        {
            bool _EnableSavedGames;

            public Builder EnableSavedGames()
            {
                _EnableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(_EnableSavedGames);
            }
        }
    }
}
