using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public abstract record TypeModel(
    string Type)
{
    public readonly string Type = Type;

    public string Namespace => TypeDefinitionModelExtensions.GetNamespace(Type);
}
/// <param name="FilePath"></param>
/// <param name="Type">
/// For class and interfaces, without the 'using's, but with namespace if the case
/// </param>
/// <param name="BaseTypes">
/// Both classes and interfaces
/// </param>
/// <param name="MemberTypes">
/// Only methods or properties
/// </param>
public record TypeDefinitionModel(
    string FilePath, 
    string Type,
    string Keyword = null,
    string[] BaseTypes = null,
    List<MemberTypeModel> MemberTypes = null) : TypeModel(Type)
{
    public readonly string FilePath = FilePath;
    public readonly string[] BaseTypes = BaseTypes ?? Array.Empty<string>();
    public readonly List<MemberTypeModel> MemberTypes = MemberTypes ?? new List<MemberTypeModel>();
    public readonly string Keyword = Keyword;

    public override string ToString()
    {
        return $"{Keyword} {Type.RemoveNamespace(Namespace)} {{ {string.Join("; ", MemberTypes.Select(member => member.ToString().RemoveNamespace(Namespace)))} }}";
    }
}

public record MemberTypeModel(string Name, string Type, AccessModifier AccessModifier) : TypeModel(Type)
{
    public readonly string Name = Name;
    public readonly AccessModifier AccessModifier = AccessModifier;

    public override string ToString() => Type + " " + Name;
}
