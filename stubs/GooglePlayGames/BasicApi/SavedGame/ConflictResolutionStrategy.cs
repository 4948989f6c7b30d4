// Stand-in for Google Play Games' GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy (one
// local copy never conflicts).
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }
}
