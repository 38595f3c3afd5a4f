/*
 * Registers generated-file handlers and lists the registered handlers and the generated project
 * files.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IGeneratedFilesRegistry
    {
        IEnumerable<GeneratedProjectFile> GetFiles();
        IReadOnlyCollection<IGeneratedProjectFileHandler> GetHandlers();

        void Register(IGeneratedProjectFileHandler handler);
    }
}
