using System.Collections.Generic;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Interfaces;

public interface IDataVariationMetadataReader
{
    /// <summary>
    /// Initializes this instance with metadata for a specific project
    /// </summary>
    /// <param name="projectDirectory">Project on which data variation metadata should be read</param>
    void InitializeForProject(string projectDirectory);

    IEnumerable<DataVariationFileInfo> Metadata { get; }

    DataVariationType GetDataVariationType(string dataVariationPath);
}
