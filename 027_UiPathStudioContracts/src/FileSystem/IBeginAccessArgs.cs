using System.Collections.Generic;
using System.IO.Abstractions;

namespace UiPath.Studio.Contracts.FileSystem
{
    public enum AccessMode
    {
        /// <summary>
        /// ReadWrite access mode
        /// </summary>
        ReadWrite,

        /// <summary>
        /// ReadOnly access mode
        /// </summary>
        ReadOnly
    }

    public interface IBeginAccessArgs
    {

        /// <summary>
        /// Determines if the accessed item will be edited within the current scope
        /// </summary>
        bool IsEditingScope { get; set; }

        /// <summary>
        /// The path to the file or directory being accessed.
        /// </summary>
        FileSystemInfoBase Path { get; }

        /// <summary>
        /// The desired access to the file being accessed.
        /// Defaults on <see cref="AccessMode.ReadWrite"/>
        /// </summary>
        AccessMode? DesiredAccess { get; }

        /// <summary>
        /// The display name of the file being accessed.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// A full, more readable path to the file being accessed.
        /// </summary>
        string FullDisplayName { get; set; }

        /// <summary>
        /// A list containing the relative paths of sub-items that are excluded from access.
        /// </summary>
        ISet<string> ExcludedChildren { get; }

    }
}
