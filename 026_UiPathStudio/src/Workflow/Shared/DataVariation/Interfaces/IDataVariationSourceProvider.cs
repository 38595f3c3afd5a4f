using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Interfaces;

public interface IDataVariationSourceProvider
{
    Task<IEnumerable<DataVariationSource>> GetAllVariationSources();

    /// <summary>
    /// Gets the variation sources.
    /// </summary>
    /// <remarks>
    /// <paramref name="variationPaths"/> can be file paths or IDs for Orchestrator test data queues.
    /// </remarks>
    /// <param name="variationPaths">The data variations sources.</param>
    /// <returns>The variation sources.</returns>
    Task<IEnumerable<DataVariationSource>> GetVariationSources(IEnumerable<string> variationPaths);
}
