/*
 * Carries a request to begin access to a file-system item: the item, an optional desired access
 * mode, display names, child paths to skip, and an editing-scope flag.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.FileSystem
{
    public sealed class BeginAccessArgs : IBeginAccessArgs
    {
        public BeginAccessArgs(System.IO.Abstractions.FileSystemInfoBase path, AccessMode? desiredAccess = null)
        {
            // A null item throws at once, before any other property is set. This keeps Path
            // non-null and lets the display names below read from it.
            Path = path ?? throw new ArgumentNullException(nameof(path));
            DesiredAccess = desiredAccess;
            // The display names start as the item's Name and FullName, and callers can override
            // them afterwards.
            DisplayName = path.Name;
            FullDisplayName = path.FullName;
        }

        public AccessMode? DesiredAccess { get; set; }

        public string DisplayName { get; set; }

        public ISet<string> ExcludedChildren { get; set; }

        public string FullDisplayName { get; set; }

        public System.IO.Abstractions.FileSystemInfoBase Path { get; }

        public bool IsEditingScope { get; set; }
    }
}
