using System;
using System.Activities;
using System.Collections.Generic;
using System.Linq;
using System.Xaml;
using System.Xaml.Schema;

namespace UiPath.WorkflowProcessor.Common.Preprocessing;

/// <summary>
/// Resolves the XAML type of a workflow argument, for example "InArgument(scg:List(x:String))",
/// with the prefixes the workflow document declares. An argument type gives its value type
/// (List&lt;string&gt; here); null when a name or prefix is unknown.
/// </summary>
public static class WorkflowTypeParser
{
    public static Type ResolveType(string xamlType, IDictionary<string, string> documentNamespaces, XamlSchemaContext schemaContext)
    {
        try
        {
            var type = schemaContext.GetXamlType(XamlTypeName.Parse(xamlType, new Namespaces(documentNamespaces)))?.UnderlyingType;
            return type is { IsGenericType: true } && typeof(Argument).IsAssignableFrom(type)
                ? type.GetGenericArguments()[0]
                : type;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    private sealed class Namespaces(IDictionary<string, string> byPrefix) : IXamlNamespaceResolver
    {
        public string GetNamespace(string prefix) => byPrefix.TryGetValue(prefix, out var ns) ? ns : null;

        public IEnumerable<NamespaceDeclaration> GetNamespacePrefixes() =>
            byPrefix.Select(p => new NamespaceDeclaration(p.Value, p.Key));
    }
}
