// ReSharper disable once CheckNamespace

using System;
using System.Collections.Generic;

namespace UiPath.Studio.App.FileSystem
{
    /// <summary>
    /// Event data carrying four read-only collections of file paths. The setters are public and
    /// nothing here assigns them, so each stays null until a caller sets it.
    /// </summary>
    public sealed class FilesChangedEventArgs : EventArgs
    {
        public IReadOnlyCollection<string> AllFiles { get; set; }
        public IReadOnlyCollection<string> NewFiles { get; set; }
        public IReadOnlyCollection<string> DeletedFiles { get; set; }
        public IReadOnlyCollection<string> ModifiedFiles { get; set; }
    }
}
