// Stands in for NuGet.Commands.RestoreResult of the NuGet.Commands package (not served here):
// the outcome of a restore, with the members the callers read.
using System.Collections.Generic;
using System.Linq;
using NuGet.LibraryModel;
using NuGet.ProjectModel;

namespace NuGet.Commands
{
    public class RestoreResult
    {
        private readonly ISet<LibraryRange> _unresolved;

        public RestoreResult(bool success, LockFile lockFile, IReadOnlyList<IAssetsLogMessage> logMessages, IEnumerable<LibraryRange> unresolved)
        {
            Success = success;
            LockFile = lockFile;
            LogMessages = logMessages;
            _unresolved = new HashSet<LibraryRange>(unresolved ?? Enumerable.Empty<LibraryRange>());
        }

        public bool Success { get; }

        public LockFile LockFile { get; }

        public IReadOnlyList<IAssetsLogMessage> LogMessages { get; }

        /// <summary>
        /// The dependencies for which no package was found.
        /// </summary>
        public ISet<LibraryRange> GetAllUnresolved() => _unresolved;
    }
}
