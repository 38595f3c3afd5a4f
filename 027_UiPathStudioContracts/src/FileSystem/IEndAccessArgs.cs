using System.IO.Abstractions;

namespace UiPath.Studio.Contracts.FileSystem
{
    public interface IEndAccessArgs
    {
        /// <summary>
        /// The path to the file or directory being released.
        /// </summary>
        FileSystemInfoBase Path { get; }

        /// <summary>
        /// The accessMode with which the file is being released.
        /// </summary>
        AccessMode? AccessMode { get; }

        /// <summary>
        /// Whether or not to refresh the consumer's status while releasing access.
        /// </summary>
        bool RefreshStatus { get; }

        /// <summary>
        /// A description to be passed to the access consumer with information about the release.
        /// </summary>
        string Description { get; }
    }
}
