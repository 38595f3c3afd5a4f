namespace UiPath.Studio.Contracts
{
    public interface IBeginAccessResult
    {
        /// <summary>
        /// Gets the mode in which the file system entry will be locked or unlocked.
        /// If the file system entry is to be unlocked, this will be null.
        /// </summary>
        AccessMode? AccessMode { get; }

        /// <summary>
        /// Gets whether the request was canceled by a handler of the BeginAccess event.
        /// </summary>
        bool IsCanceled { get; }

        /// <summary>
        /// Gets whether the file system entry has been modified before requesting unlock (BeginAccess).
        /// </summary>
        bool IsFileModified { get; }
    }
}
