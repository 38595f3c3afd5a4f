/*
 * Describes one identifier and its type name, with an optional fully qualified name, source
 * location and assembly name. Each constructor that takes arguments sets the identifier and type
 * name plus at most one extra field, and leaves the rest null.
 */
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class TypeInfo : ITypeInfo
{
    public string? IdentifierName { get; set; }
    public string? TypeName { get; set; }
    public ReferenceLocation? Location { get; set; }
    public string? FullyQualifiedName { get; set; }
    public string? AssemblyName { get; set; }

    public TypeInfo()
    {
    }

    public TypeInfo(string identifierName, string typeName)
    {
        IdentifierName = identifierName;
        TypeName = typeName;
    }

    public TypeInfo(string identifierName, string typeName, string fullyQualifiedName) : this(identifierName, typeName)
    {
        FullyQualifiedName = fullyQualifiedName;
    }

    public TypeInfo(string identifierName, string typeName, ReferenceLocation referenceLocation) : this(identifierName,
        typeName)
    {
        Location = referenceLocation;
    }
}
