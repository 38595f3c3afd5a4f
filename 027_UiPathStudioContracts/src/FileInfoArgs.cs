using System;

using System.IO.Abstractions;

namespace UiPath.Studio.Contracts;

public class FileInfoArgs : EventArgs
{
    /// <summary>
    /// The associated IFileInfo that triggered the event
    /// </summary>
    public FileInfoBase File { get; set; }
}
