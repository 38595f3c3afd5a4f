/*
 * Shape of operate.json, filled by OperateFile from the project and serialized with
 * System.Text.Json. The schema URL is get-only, so every file carries the same value under
 * "$schema".
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using UiPath.Project;
using UiPath.Project.ProjectData;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Models;

internal class OperateFileDto
{
    [JsonPropertyName("$schema")]
    public string Schema { get; } = "https://cloud.example/draft/2024-12/operate";

    public ContentType? ContentType { get; init; }

    /// <summary>
    /// Maps dependency id to version. OperateFile builds it with ToDictionary, which throws on a
    /// duplicate id.
    /// </summary>
    public Dictionary<string, string> Dependencies { get; init; } = [];

    public string ProjectId { get; init; }

    public string Main { get; init; }

    public string TargetFramework { get; init; }

    public RuntimeOptionsDto RuntimeOptions { get; init; }

    public string AutomationHubIdeaUrl { get; init; }

    public DesignOptionsDto DesignOptions { get; init; }
}
