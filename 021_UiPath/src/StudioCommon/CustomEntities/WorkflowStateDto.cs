namespace UiPath.StudioCommon.CustomEntities;

using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;
using UiPath.StudioWeb.StudioCommon.Serialization;

/// <summary>
/// Workflow JIT state info.
/// </summary>
[ExcludeFromCodeCoverage]
public class WorkflowStateJitInfo
{
    /// <summary>
    /// Gets or sets the moment this jit state node was created.
    /// </summary>
    public DateTimeOffset CreatedAt { get; set; }

    /// <summary>
    /// Gets or sets the name of the custom type provider.
    /// </summary>
    public string ProviderName { get; set; }

    /// <summary>
    /// Gets or sets the root namespace of the assembly.
    /// </summary>
    public string RootNamespace { get; set; }

    /// <summary>
    /// Gets or sets a list of type full names.
    /// </summary>
    public List<string> TypeNames { get; set; }

    /// <summary>
    /// Gets or sets the associative array of custom metadata info.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
    public Dictionary<string, string> Metadata { get; set; }
}

/// <summary>
/// Represents a state of a wide variety of objects.
/// For instance, it contains information about code generation, timestamps etc.
/// </summary>
[ExcludeFromCodeCoverage]
public class WorkflowState : IJsonOnDeserializing, IJsonOnDeserialized
{
    private const int V3 = 3;
    private const int V4 = 4;

    private static readonly JsonSerializerOptions StateSerializationOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = true,
    };

    private Version _version = new(V3, 0, 0, 0);
    private List<string> _discardedAssemblyNames = [];
    private Dictionary<string, string> _discardedAssemblyReplacements = [];
    private Dictionary<string, WorkflowStateJitInfo> _assembliesJitInfos = [];
    private List<string> _addedAssemblyNames = [];
    private bool _deserializing;

    /// <summary>
    /// Gets or sets the jit state version.
    /// </summary>
    public Version Version
    {
        get => _version;
        set => _version = value ?? new Version(2, 0, 0, 0);
    }

    /// <summary>
    /// Gets or sets the hash of the bundle that lead to the generated assemblies.
    /// </summary>
    public string BundleHash { get; set; }

    /// <summary>
    /// Gets or sets the assemblies that have been inserted explicitly (addAssemblies).
    /// </summary>
    public List<string> AddedAssemblyNames
    {
        get => _addedAssemblyNames;
        set
        {
            ValidateAddedAssemblyNames(value);
            _addedAssemblyNames = value ?? [];
        }
    }

    /// <summary>
    /// Gets or sets a list of the assembly names of discarded facades.
    /// </summary>
    public List<string> DiscardedAssemblyNames
    {
        get => _discardedAssemblyNames;
        set => _discardedAssemblyNames = value ?? [];
    }

    /// <summary>
    /// Gets or sets a list of discarded assemblies and their replacement designer version.
    /// </summary>
    public Dictionary<string, string> DiscardedAssemblyReplacements
    {
        get => _discardedAssemblyReplacements;
        set => _discardedAssemblyReplacements = value ?? [];
    }

    /// <summary>
    /// Gets or sets the dictionary of custom entities assemblies jit states.
    /// The key of each entry is the assembly name.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [JsonConverter(typeof(WorkflowStateJitInfoDictConverter))]
    public Dictionary<string, WorkflowStateJitInfo> AssembliesJitInfo
    {
        get => _assembliesJitInfos;
        set => _assembliesJitInfos = value ?? [];
    }

    private int GetCurrentMajorVersion()
    {
        return Version?.Major ?? V3;
    }

    private void ValidateAddedAssemblyNames(List<string> addedAssemblyNames)
    {
        if (_deserializing)
        {
            return;
        }

        if (addedAssemblyNames == null || addedAssemblyNames.Count == 0)
        {
            return;
        }

        if (GetCurrentMajorVersion() < V4)
        {
            throw new InvalidOperationException($"{nameof(AddedAssemblyNames)} requires jit state version {V4} or greater");
        }
    }

    /// <summary>
    /// Gets invoked before JSON deserialization.
    /// </summary>
    public void OnDeserializing()
    {
        _deserializing = true;
    }

    /// <summary>
    /// Gets invoked after JSON deserialization is finished.
    /// </summary>
    public void OnDeserialized()
    {
        _deserializing = false;
        ValidateAddedAssemblyNames(AddedAssemblyNames);
        AddedAssemblyNames ??= [];
        DiscardedAssemblyNames ??= [];
        DiscardedAssemblyReplacements ??= [];
        AssembliesJitInfo ??= [];
    }

    /// <summary>
    /// Serializes the workflow state as a JSON payload.
    /// </summary>
    public string Serialize() => System.Text.Json.JsonSerializer.Serialize(this, StateSerializationOptions);

    /// <summary>
    /// Deserializes a workflow state from a state json payload.
    /// </summary>
    public static WorkflowState Deserialize(string json) => System.Text.Json.JsonSerializer.Deserialize<WorkflowState>(json, StateSerializationOptions);
}
