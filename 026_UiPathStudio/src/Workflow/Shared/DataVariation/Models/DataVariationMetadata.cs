/*
 * Root object of the variation metadata JSON.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models
{
    public sealed class DataVariationMetadata
    {
        /// <summary>
        /// Starts as an empty list, so new metadata can be added to at once.
        /// </summary>
        public List<DataVariationFileInfo> DataVariationFileInfo { get; set; } = new List<DataVariationFileInfo>();
    }
}
