/*
 * One metadata entry that ties a variation file path to its variation type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models
{
    /// <summary>
    /// As a record it compares by value, so two entries with the same path and type are equal.
    /// </summary>
    public record DataVariationFileInfo
    {
        public DataVariationFileInfo(string filePath, DataVariationType variationType)
        {
            FilePath = filePath;
            DataVariationType = variationType;
        }

        /// <summary>
        /// DataVariation Path
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The type is written to JSON by name, for example "TestDataQueue", rather than as a
        /// number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DataVariationType DataVariationType { get; set; }
    }
}
