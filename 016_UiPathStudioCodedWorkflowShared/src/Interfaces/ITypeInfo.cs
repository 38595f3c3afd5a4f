/*
 * Describes a referenced type by its identifier, type name, fully qualified name, location and
 * assembly.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ITypeInfo
{
    public string IdentifierName { get; }

    public string TypeName { get; }

    public string FullyQualifiedName { get; }

    public ReferenceLocation Location { get; }

    public string AssemblyName { get; }
}
