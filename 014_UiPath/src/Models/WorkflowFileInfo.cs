/*
 * Identifies what a job runs, either a NuGet package by id and version or a single workflow file
 * whose extension decides its kind; each public constructor enforces one form, and JSON restores
 * any field combination unchecked.
 */
using System.IO;
using Newtonsoft.Json;
using UiPath.Service.Api.Properties;

namespace UiPath.Models;

public sealed class WorkflowFileInfo
{
    /// <summary>
    /// Used by Json.NET during deserialization; it skips the null and extension checks of the
    /// public constructors.
    /// </summary>
    [JsonConstructor]
    private WorkflowFileInfo(string packageId, string packageVersion, string filePath, string extension)
    {
        PackageId = packageId;
        PackageVersion = packageVersion;
        FilePath = filePath;
        Extension = extension;
    }
    public WorkflowFileInfo(string packageId, string packageVersion)
    {
        PackageId = packageId ?? throw new ArgumentNullException(nameof(packageId));
        PackageVersion = packageVersion ?? throw new ArgumentNullException(nameof(packageVersion));
    }

    public WorkflowFileInfo(string workflowFile)
    {
        FilePath = workflowFile ?? throw new ArgumentNullException(nameof(workflowFile));
        Extension = Path.GetExtension(workflowFile);
        // The extension check ignores case, so "Main.XAML" is accepted; a path with no extension
        // yields an empty string and throws.
        switch (Extension?.ToLowerInvariant())
        {
            case ".xaml" or ".json" or ".cs":
                return;
            default:
                throw new ArgumentOutOfRangeException(nameof(workflowFile), string.Format(Resources.InvalidJobFiletype, workflowFile));
        }
    }

    [JsonIgnore]
    public bool IsXaml => string.Equals(Extension, ".xaml", StringComparison.OrdinalIgnoreCase);

    [JsonIgnore]
    public bool IsJson => string.Equals(Extension, ".json", StringComparison.OrdinalIgnoreCase);

    [JsonIgnore]
    public bool IsCSharp => string.Equals(Extension, ".cs", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// JSON files are accepted by the file constructor but are not counted as workflows.
    /// </summary>
    [JsonIgnore]
    public bool IsWorkflow => IsXaml || IsCSharp;

    [JsonIgnore]
    public bool IsNugetPackage => PackageId is not null;

    public string FilePath { get; set; }

    public string Extension { get; }

    public string PackageId { get; }

    public string PackageVersion { get; }

    public override string ToString() => FilePath ?? Path.Combine($"{PackageId}.{PackageVersion}.nupkg");
}
