using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models
{
    public class DataVariationModel
    {
        /// <summary>
        /// File path of the data variation
        /// </summary>
        [JsonIgnore]
        public string FilePath { get; set; }

        /// <summary>
        /// Check if there is a data variation
        /// </summary>
        [JsonIgnore]
        public virtual bool HasDataVariation => !string.IsNullOrEmpty(FilePath);

        public virtual string Name { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public virtual DataVariationType DataVariationType { get; set; } = DataVariationType.File;
    }
}
