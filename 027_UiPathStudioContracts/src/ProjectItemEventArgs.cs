/*
 * Describes a change to a project file or folder, with old, new or deleted paths and the kind of
 * change.
 */
using System;

namespace UiPath.Studio.Contracts;

public sealed class ProjectItemEventArgs : EventArgs
{
    public static readonly ProjectItemEventArgs Empty = new ProjectItemEventArgs();
    public string OldFilePath { get; set; }
    public string NewFilePath { get; set; }
    public string DeletedFilePath { get; set; }
    public bool IsFolder { get; set; }
    public ProjectItemChangeType ProjectItemChangeType { get; set; }
}
