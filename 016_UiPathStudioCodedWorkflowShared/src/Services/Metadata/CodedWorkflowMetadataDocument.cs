/*
 * Immutable records that describe a project's coded-workflow metadata: a schema number, each
 * service's property, interface type and package with its methods and parameters, and enum names
 * mapped to their value lists.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Services.Metadata;

public sealed record CodedWorkflowMetadataDocument(
    int Schema,
    string ProjectName,
    IReadOnlyList<ServiceEntry> Services,
    IReadOnlyDictionary<string, IReadOnlyList<string>> Enums
)
{
    public const int CurrentSchemaVersion = 1;
}

public sealed record ServiceEntry(
    string PropertyName,
    string InterfaceType,
    string PackageId,
    string PackageVersion,
    IReadOnlyList<MethodEntry> Methods
);

/// <summary>
/// ReturnParameter is nullable, so a method may carry no return entry.
/// </summary>
public sealed record MethodEntry(
    string Name,
    string? Description,
    bool IsAsync,
    bool IsObsolete,
    ParameterEntry? ReturnParameter,
    IReadOnlyList<ParameterEntry> Parameters
);
