/*
 * Contract for writing generated entry-point sources and returning their paths.
 */
using UiPath.Studio.ProjectCompiler.Models;

namespace UiPath.Studio.ProjectCompiler.Interfaces;
public interface IEntryPointEnricherService
{
    IEnumerable<string> GenerateEnrichedEntryPoints(EntrypointEnricherMode mode);
}
