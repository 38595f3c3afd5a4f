/*
 * Holds the data variation file infos; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Plugin.Workflow.Testing.DataVariation.Metadata
{
    public sealed class DataVariationMetadata
    {
        public List<DataVariationFileInfo> DataVariationFileInfo { get; set; } = new();
    }
}
