/*
 * Base model for a test data variation: JSON carries the name and the type as a string, defaulting
 * to Excel, while the file path stays out of JSON and its presence decides HasDataVariation.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Studio.Plugin.Workflow.Contracts.DataVariation.Models;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;

namespace UiPath.Studio.Plugin.Workflow.Testing.DataVariation
{
    public class DataVariationModel
    {
        [JsonIgnore]
        public string FilePath { get; set; }

        [JsonIgnore]
        public virtual bool HasDataVariation => !String.IsNullOrEmpty(FilePath);

        public virtual string Name { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public virtual DataVariationType DataVariationType { get; set; } = DataVariationType.Excel;
    }
}
