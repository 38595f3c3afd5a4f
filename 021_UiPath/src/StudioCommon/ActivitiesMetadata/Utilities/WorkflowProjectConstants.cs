#nullable enable

namespace UiPath.StudioCommon.ActivitiesMetadata.Utilities;

/// <summary>
/// Recurent constants of a workflow project.
/// </summary>
public static class WorkflowProjectConstants
{
    /// <summary>c-sharp extension for workflow files.</summary>
    public const string CSharpFileExtension = ".cs";

    /// <summary>JSON extension for files.</summary>
    public const string JsonFileExtension = ".json";

    /// <summary>Activity metadata file name.</summary>
    public const string ActivitiesMetadataFileName = "ActivitiesMetadata.json";
}
