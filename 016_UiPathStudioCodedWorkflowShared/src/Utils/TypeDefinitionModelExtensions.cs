/*
 * Reads type declarations from C# files with Roslyn, derives full type names and namespaces from
 * syntax or reflection, groups and filters type models, and compares type infos by identifier and
 * type name.
 */
using System.Linq;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils;

public static class TypeDefinitionModelExtensions
{
    public static Dictionary<string, TypeDefinitionModel[]> GroupByNamespace(this IEnumerable<TypeDefinitionModel> models) =>
        models.GroupBy(val => val.Namespace)
            .ToDictionary(group => group.Key, group => group.ToArray());

    public static (string Keyword,string FullType) GetFullType(this TypeDeclarationSyntax typeDeclaration)
    {
        var typeName = typeDeclaration.Identifier.Text;

        var fileScopedNamespaceDeclarationSyntax = typeDeclaration
            .Ancestors()
            .OfType<NamespaceDeclarationSyntax>()
            .FirstOrDefault();

        // The nearest block namespace wins; the file-scoped one is only the fallback, and a type
        // with neither keeps its bare name.
        var @namespace = fileScopedNamespaceDeclarationSyntax?.Name?.ToString() ??
                         typeDeclaration.Ancestors()
                             .OfType<FileScopedNamespaceDeclarationSyntax>()
                             .FirstOrDefault()?.Name?.ToString();
        
        var fullType = string.IsNullOrEmpty(@namespace) ? typeName : $"{@namespace}.{typeName}";

        return (typeDeclaration.Keyword.Text, fullType);
    }
    
    public static IEnumerable<TypeDeclarationSyntax> GetTypeDeclarations(this string filePath)
    {
        // Any exception while opening or reading the file yields an empty sequence; nested types
        // are returned as well.
        try
        {
            string content = string.Empty;
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (StreamReader sr = new StreamReader(fs))
            {
                content = sr.ReadToEnd();
            }
            return CSharpSyntaxTree.ParseText(content, path: filePath).GetRoot().DescendantNodes().OfType<TypeDeclarationSyntax>();
        }
        catch
        {
            return [];
        }
    }

    public static TypeDefinitionModel PublicSnapshot(this TypeDefinitionModel model)
    {
        // Keeps every field but filters members down to public ones.
        return new TypeDefinitionModel(model.FilePath, model.Type, model.Keyword, model.BaseTypes, model.MemberTypes.Where(m => m.AccessModifier == AccessModifier.Public).ToList());
    }

    public static string GetGenericName(this Type type)
    {
        if (!type.IsGenericType)
            return type.FullName;

        var typeIdTail = type.GetGenericTypeDefinition().FullName ?? type.Name;
        var tickIndex = typeIdTail.IndexOf('`');
        var typeId = tickIndex == -1 ? typeIdTail : typeIdTail.Substring(0, tickIndex);

        // Recurses into each argument. Example: a list of string-to-int dictionaries gives
        // "System.Collections.Generic.List<System.Collections.Generic.Dictionary<System.String,System.Int32>>".
        var arguments = type.GetGenericArguments().Select(GetGenericName).ToList();

        return $"{typeId}<{string.Join(",", arguments)}>";
    }

    public static string GetNamespace(this string fullType)
    {
        // Cuts off any generic argument list, then drops the last dotted segment: "A.B.List<A.C>"
        // gives "A.B", and a dotless name gives an empty string.
        string[] firstSplit = fullType.Split(new[] { '<' }).First().Split(new[] { '.' });
        return string.Join(".", firstSplit.Take(firstSplit.Length - 1));
    }

    public static string RemoveNamespace(this string fullType, string namespaceToRemove)
        => string.IsNullOrEmpty(namespaceToRemove) ? fullType : Regex.Replace(fullType, $@"(?<![\w.]){Regex.Escape(namespaceToRemove)}\.", "");
}

/// <summary>
/// Treats two type infos as equal when identifier and type name both match, two nulls included; the
/// hash joins the same two fields so equal items hash alike.
/// </summary>
internal class TypeInfoComparer : IEqualityComparer<ITypeInfo>
{
    public bool Equals(ITypeInfo x, ITypeInfo y)
    {
        if (x == null && y == null)
            return true;
        if (x == null || y == null)
            return false;
        return x.IdentifierName == y.IdentifierName && x.TypeName == y.TypeName;
    }

    public int GetHashCode(ITypeInfo obj)
        => (obj.IdentifierName + "__" + obj.TypeName).GetHashCode();

}
