/*
 * Root fields shared by library and process test-case metadata; each subclass fixes ProjectType
 * and adds its own package fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

internal abstract class TestCasesModelBase
{
    [JsonProperty("ProjectId")]
    internal string? ProjectId { get; set; }

    /// <summary>
    /// Abstract and getter-only: the subclass decides the value, and it is written as the enum
    /// name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("Type")]
    internal abstract ProjectType ProjectType { get; }

    [JsonProperty("Workflows")]
    internal List<InvokedWorkflow> InvokedWorkflows { get; set; } = new();

    [JsonProperty("PackageName")]
    internal string PackageName { get; set; } = string.Empty;

    [JsonProperty("PackageVersion")]
    internal string PackageVersion { get; set; } = string.Empty;
}
