using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UiPath.Shared;

namespace UiPath.Models;

/// <summary>
/// Defines information for a processes available on the machine for the local user.
/// </summary>
public sealed class PublishedProcess
{
    /// <summary>
    /// Gets or sets the process name.
    /// </summary>
    public string ProcessName { get; set; }

    /// <summary>
    /// Gets or sets the process key. Unique identifier.
    /// </summary>
    public string ProcessKey { get; set; }

    /// <summary>
    /// Gets or sets the package identifier. Format is PACKAGE_ID;VERSION
    /// </summary>
    public string PackageId { get; set; }

    /// <summary>
    /// Gets or sets the package version.
    /// </summary>
    public string PackageVersion { get; set; }

    /// <summary>
    /// Gets or sets the classic folder's id. For cloud robots and personal package processes this will be <see langword="null"/>.
    /// </summary>
    public long? FolderId { get; set; }

    /// <summary>
    /// Gets or sets the classic folder's display name. Values are displayed in UI and in consoles. For cloud robots and personal package processes this will be <see langword="null"/>.
    /// </summary>
    public string FolderName { get; set; }

    /// <summary>
    /// Gets or sets the folder's fully qualified path that does not count default folder segments.
    /// Format is id1/id2/id3/.../  For cloud robots and personal package processes this will be <see langword="null"/>.
    /// </summary>
    [JsonProperty(PropertyName = "folderFullyQualifiedName")]
    public string FolderPath { get; set; }

    /// <summary>
    /// Gets or sets the fully qualified path, expressed in keys. Each segment contains either a key (guid) or a path (can be path for cloud or folderNames for on premise).
    /// Format is: key1/key2/key3/.../. It will be <see langword="null"/> for personal package processes.
    /// </summary>
    [JsonProperty(PropertyName = "folderPath")]
    public string FolderKeyPath { get; set; }

    /// <summary>
    /// Gets or sets the folder's key.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public Guid FolderKey { get; set; }

    /// <summary>
    /// Gets or sets the URL of the feed this package was downloaded from.
    /// </summary>
    public string FeedUrl { get; set; }

    /// <summary>
    /// Gets or sets the ID of the feed this package was downloaded from.
    /// </summary>
    public Guid? FeedId { get; set; }

    /// <summary>
    /// Gets or sets the settings for an attended process.
    /// </summary>
    public AttendedProcessSettings ProcessSettings { get; set; }

    /// <summary>
    /// Gets or sets the process description. Will be null on Cloud robot.
    /// </summary>
    public string ProcessDescription { get; set; }

    /// <summary>
    /// Gets or sets the default input arguments in JavaScript Object Notation (JSON).
    /// </summary>
    public string InputArguments { get; set; }

    /// <summary>
    /// Gets or sets the internal arguments in JavaScript Object Notation (JSON).
    /// </summary>
    public string InternalArguments { get; set; }

    /// <summary>
    /// Gets or sets the relative path to the entry point XAML file if any.
    /// </summary>
    public string EntryPointPath { get; set; }

    /// <summary>
    /// Gets or sets the .NET Framework that the code is compatible with.
    /// </summary>
    public TargetFramework TargetFramework { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to hide the process from attended user.
    /// </summary>
    public bool HiddenForAttendedUser { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the process requires user interaction.
    /// </summary>
    public bool RequiresUserInteraction { get; set; } = true;

    /// <summary>
    /// Gets or sets the extended metadata that was extracted from nuspec Metadata.FeedProperties node if present.
    /// May contain values that aren't provided by this API.
    /// </summary>
    public JObject ExtendedMetadata { get; set; }

    /// <summary>
    /// Gets or sets pom.xml file target runtime specification for isolated of managed java packages.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string TargetRuntimeSpecifier { get; set; }

    /// <summary>
    /// Gets or sets the process type.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public ProcessType ProcessType { get; set; } = ProcessType.Process;

    /// <summary>
    /// Gets or sets a value indicating whether the process is from the personal workspace or not.
    /// Can be null if the version is not available.
    /// </summary>
    public bool? IsFromPersonalWorkspace { get; set; }
}
