// Stand-in for Google Play Games' saved-game enums (GooglePlayGames.BasicApi.SavedGame): request and picker statuses, conflict policy.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success,
        AuthenticationError,
        BadInputError
    }

    public enum SelectUIStatus
    {
        SavedGameSelected,
        UserClosedUI,
        AuthenticationError
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal
    }
}
