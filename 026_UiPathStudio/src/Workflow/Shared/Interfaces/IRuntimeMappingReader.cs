/*
 * Contract that reads the list of package mappings at a path.
 */
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Workflow.Shared.Interfaces
{
    public interface IRuntimeMappingReader
    {
        IList<Mapping> GetMappings(string path);
    }
}
