// Stand-in for Google Play Games' GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata: an opened saved game.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
        string Filename { get; }
        string Description { get; }
    }
}
