/*
 * Base for storage settings, holding whether storage errors are traced and swallowed.
 */
namespace UiPath.Studio.App.Cache
{
    public abstract class CacheStorageSettings
    {
        public bool CatchAllExceptions { get; }

        protected CacheStorageSettings(bool catchAllExceptions)
        {
            this.CatchAllExceptions = catchAllExceptions;
        }
    }
}
