using System;
using System.IO.Abstractions;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Argument of BeginAccess event.
    /// </summary>
    public class BeginAccessEventArgs : EventArgs
    {
        public BeginAccessEventArgs(FileSystemInfoBase item, BeginAccessResult result)
        {
            Result = result;
            Item = item;
        }

        public FileSystemInfoBase Item { get; }

        /// <summary>
        /// Gets the result of the access request.
        /// It would have default values and would allow them to be modified by the EndAccess handlers.
        /// </summary>
        public BeginAccessResult Result { get; }
    }

    /// <summary>
    /// Represents the result of a BeginAccess request.
    /// </summary>
    public class BeginAccessResult : IBeginAccessResult
    {
        /// <summary>
        /// Gets the mode in which the file system entry will be locked or unlocked.
        /// If the file system entry is to be unlocked, this will be null.
        /// </summary>
        public AccessMode? AccessMode { get; set; }

        /// <summary>
        /// Gets whether the request was canceled by a handler of the BeginAccess event.
        /// </summary>
        public bool IsCanceled { get; set; }

        /// <summary>
        /// Gets whether the file system entry has been modified before requesting unlock (BeginAccess).
        /// </summary>
        public bool IsFileModified { get; set; }

        public void Cancel()
        {
            IsCanceled = true;
            AccessMode = null;
        }
    }

    /// <summary>
    /// Argument of EndAccess event.
    /// </summary>
    public class EndAccessArgs : IEndAccessArgs
    {
        /// <summary>
        /// Gets or sets the mode in which the file system entry is still locked or unlocked. 
        /// If the file system entry is (still) unlocked, this should be null.
        /// </summary>
        public AccessMode? AccessMode { get; set; }

        /// <summary>
        /// This is used to tell Core Designer keep project credentials.
        /// </summary>
        public bool RefreshStatus { get; set; } = true;

        /// <summary>
        /// Description 
        /// </summary>
        public string Description { get; set; }
    }
}
