// Stand-in for Google Play Games' GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        AuthenticationError = -3
    }
}
