using System;
using System.IO.Abstractions;

namespace UiPath.Studio.Contracts.FileSystem
{
    public interface IBeginAccessResult : IDisposable
    {
        /// <summary>
        /// The mode with which the file is accessed.
        /// </summary>
        AccessMode? AccessMode { get; }

        /// <summary>
        /// True if the access request was cancelled without granting access.
        /// </summary>
        bool IsCanceled { get; }

        /// <summary>
        /// True if the file was modified externally.
        /// </summary>
        bool IsFileModified { get; }
    }
}
