// Stand-in for Google Play Games' GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate and its
// Builder: only the description is kept (the played time is not).
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription;

        public class Builder
        {
            SavedGameMetadataUpdate _Update;

            public Builder WithUpdatedDescription(string description)
            {
                _Update.UpdatedDescription = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan playedTime)
            {
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return _Update;
            }
        }
    }
}
