/*
 * Creates diff contexts for the given files and lists the file extensions it accepts.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IDiffFactory
    {
        IReadOnlyCollection<string> AcceptedFileExtensions { get; }

        IDiffContext CreateContext(params DiffFileInfo[] files);
    }
}
