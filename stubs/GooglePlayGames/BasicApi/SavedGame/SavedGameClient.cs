// Stand-in for Google Play Games' saved-game client (the SDK's ISavedGameClient): the signed-in local
// player's saved games are files in <the service's folder, GAME_CLOUD_DIR>/SavedGames/<player>/, shared
// by every save folder as the service's are by every device. Answers come through the callbacks a frame
// later; without a signed-in player, opening fails.
using System;
using System.IO;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public class SavedGameClient
    {
        readonly PlayGamesPlatform _Platform;

        internal SavedGameClient(PlayGamesPlatform platform)
        {
            _Platform = platform;
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var user = _Platform.localUser;
            if (!user.authenticated)
            {
                _Platform.Later(() => callback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            string path = Path.Combine(PlayGamesPlatform.CloudFolder, "SavedGames", user.userName, filename);
            var game = new Metadata(path, filename, null);
            _Platform.Later(() => callback(SavedGameRequestStatus.Success, game));
        }

        // A saved game never written reads as empty.
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            string path = ((Metadata)metadata).Path;
            byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            _Platform.Later(() => completedCallback(SavedGameRequestStatus.Success, data));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var game = (Metadata)metadata;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(game.Path));
            File.WriteAllBytes(game.Path, updatedBinaryData);
            var written = new Metadata(game.Path, game.Filename, updateForMetadata.UpdatedDescription ?? game.Description);
            _Platform.Later(() => callback(SavedGameRequestStatus.Success, written));
        }

        class Metadata : ISavedGameMetadata
        {
            public readonly string Path;

            public Metadata(string path, string filename, string description)
            {
                Path = path;
                Filename = filename;
                Description = description;
            }

            public string Filename { get; private set; }
            public string Description { get; private set; }
        }
    }
}
