/*
 * Root package-descriptor document: a fixed schema URL serialized under "$schema", and a file map
 * that stays empty unless it is set at initialization.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor;

internal class PackageDescriptorDto
{
    [JsonPropertyName("$schema")]
    public string Schema { get; } = "https://cloud.example/draft/2024-12/package-descriptor";

    public Dictionary<string, string> Files { get; init; } = [];
}
