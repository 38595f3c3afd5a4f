/*
 * Settings for file storage: the path of the JSON file, with errors swallowed by default.
 */
namespace UiPath.Studio.App.Cache
{
    public sealed class FileStorageSettings : CacheStorageSettings
    {
        public string FileLocation { get; }

        public FileStorageSettings(string fileLocation, bool catchAllExceptions = true) :base (catchAllExceptions)
        {
            this.FileLocation = fileLocation;
        }
    }
}
