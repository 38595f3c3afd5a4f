using System;

using UiPath.Studio.Contracts.FileSystem;

namespace UiPath.Studio.Contracts;

public sealed class FileEventArgs : EventArgs
{
    /// <summary>
    /// Represents information about a file event
    /// </summary>
    public string Path { get; set; }
    public AccessMode AccessMode { get; set; }
}
