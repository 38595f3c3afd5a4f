/*
 * Generates and compiles a typed DataTable and DataRow pair for one table definition. CompileV3
 * picks one of two templates depending on whether a bundle name is given, then renders it with
 * names, column properties and metadata. It compiles the code as a release-mode library against
 * the injected references. GetMetadata lists the generation facts, including JSON forms of the
 * schemas, and ToProperties turns columns into unique C# property names. The templates are parsed
 * once per process and shared by all instances.
 */
using System.Collections.Immutable;
using System.Data;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Activities.ViewModels.Interfaces;

namespace UiPath.StudioCommon.CustomEntities;

/// <summary>What a typed DataTable assembly is generated from (template V3: the table and its row in one assembly).</summary>
public record TypedDataTableCompilerParamsV3
{
    public string AssemblyName { get; init; }
    public int Id { get; init; }
    public string IdRef { get; init; }
    public string Hash { get; init; }
    public IReadOnlyList<DataColumn> Schema { get; init; }
    public IReadOnlyList<DataColumn> RowExtensionProperties { get; init; }
    public IReadOnlyList<NestedRowExtension> NestedRowExtensionProperties { get; init; }
    public ResourceManagerDto ResourceManager { get; init; }
    public string DataTableName { get; init; }
    public string DataRowName { get; init; }
    public string BundleName { get; init; }
    public string Namespace { get; init; }
}

/// <summary>
/// Renders a typed DataTable/DataRow pair from the Scriban templates and compiles it against the
/// given references; the generation facts go into the assembly's metadata (<see cref="DataTableCodeGenerationMetadata"/>).
/// </summary>
public class TypedDataTableCompiler
{
    /// <summary>
    /// Recorded as the Version metadata entry of every assembly this class produces.
    /// </summary>
    private static readonly Version GeneratorVersion = new(3, 0, 0, 0);
    /// <summary>
    /// Lazy defers each parse to first use and then reuses the parsed template for all
    /// compilations.
    /// </summary>
    private static readonly Lazy<Scriban.Template> LazyTemplateV3 = new(() => Scriban.Template.Parse(Templates.TypedDataTableAndRowWithExtensionsV3));
    private static readonly Lazy<Scriban.Template> LazyTemplateV3WithBundle = new(() => Scriban.Template.Parse(Templates.TypedDataTableAndRowWithExtensionsV3_WithBundle));

    private readonly ILogger _logger;
    /// <summary>
    /// Only the values are passed to the compilation; the keys play no part here.
    /// </summary>
    private readonly IReadOnlyDictionary<string, MetadataReference> _references;

    public TypedDataTableCompiler(ILogger logger, IReadOnlyDictionary<string, MetadataReference> references)
    {
        _logger = logger;
        _references = references;
    }

    public CustomEntityCompilerResult CompileV3(TypedDataTableCompilerParamsV3 parameters)
    {
        // A null or empty bundle name selects the template without bundle, and GenerationKind
        // records which one was used.
        var withBundle = !string.IsNullOrEmpty(parameters.BundleName);
        // Missing names get defaults: namespace System.Data, table TypedDataTable{Id}, row
        // TypedDataRow{Id}, so Id 5 gives TypedDataTable5. Metadata values become escaped C#
        // string literals, with null written as "". The renamer m => m.Name keeps member names as
        // written instead of Scriban's default snake_case renaming.
        var code = (withBundle ? LazyTemplateV3WithBundle : LazyTemplateV3).Value.Render(new
        {
            Namespace = string.IsNullOrEmpty(parameters.Namespace) ? typeof(DataTable).Namespace : parameters.Namespace,
            BundleName = parameters.BundleName,
            DataTableName = parameters.DataTableName ?? $"TypedDataTable{parameters.Id}",
            DataRowName = parameters.DataRowName ?? $"TypedDataRow{parameters.Id}",
            Columns = ToProperties(parameters.Schema),
            RowExtensionProperties = ToProperties(parameters.RowExtensionProperties),
            Metadata = GetMetadata(parameters, withBundle)
                .Select(m => new { m.Key, Value = SymbolDisplay.FormatLiteral(m.Value ?? string.Empty, true) }).ToArray(),
        }, m => m.Name);
        // Logs the full generated source at debug level; a null logger skips it.
        _logger?.LogDebug(code);

        var syntaxTree = CSharpSyntaxTree.ParseText(code);
        // Only the single rendered tree is compiled, so every type the template uses must come
        // from the given references.
        var compilation = CSharpCompilation.Create(parameters.AssemblyName, new[] { syntaxTree }, _references.Values,
            new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, optimizationLevel: OptimizationLevel.Release));
        // The stream is disposed when the method returns, so the bytes are copied out with ToArray
        // first.
        using var stream = new MemoryStream();
        var result = compilation.Emit(stream);
        // On failure Bytes is null and only error-severity diagnostics are kept; warnings never
        // reach the result.
        return new CustomEntityCompilerResult
        {
            Success = result.Success,
            Bytes = result.Success ? stream.ToArray() : null,
            SyntaxTree = syntaxTree,
            CompilationErrors = result.Success ? ImmutableArray<Diagnostic>.Empty : result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error).ToImmutableArray(),
        };
    }

    /// <summary>
    /// Yields the entries in a fixed order. Namespace, BundleName and the names record the raw
    /// parameters, not the defaults used in rendering, and null values end up as empty strings.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> GetMetadata(TypedDataTableCompilerParamsV3 parameters, bool withBundle)
    {
        yield return new("Version", GeneratorVersion.ToString());
        yield return new("GenerationKind", withBundle ? nameof(Templates.TypedDataTableAndRowWithExtensionsV3_WithBundle) : nameof(Templates.TypedDataTableAndRowWithExtensionsV3));
        yield return new("Id", parameters.Id.ToString());
        yield return new("IdRef", parameters.IdRef);
        yield return new("Hash", parameters.Hash);
        yield return new("Schema", GetSchemaJson(parameters.Schema));
        yield return new("RowExtensionPropertiesSchema", GetSchemaJson(parameters.RowExtensionProperties));
        // Each nested extension serializes as parent column, name and type full name; a null
        // Extension gives null name and type.
        yield return new("NestedRowExtensionPropertiesSchema", JsonConvert.SerializeObject(
            (parameters.NestedRowExtensionProperties ?? Array.Empty<NestedRowExtension>())
            .Select(n => new { n.ParentColumnName, Name = n.Extension?.ColumnName, Type = n.Extension?.DataType.FullName })));
        // Null when no resource manager is given, which CompileV3 then writes as an empty string.
        yield return new("ResourceManagerSchema", parameters.ResourceManager == null ? null : JsonConvert.SerializeObject(parameters.ResourceManager));
        yield return new("Namespace", parameters.Namespace);
        yield return new("BundleName", parameters.BundleName);
        yield return new("DataTableName", parameters.DataTableName);
        yield return new("DataRowName", parameters.DataRowName);
    }

    /// <summary>
    /// Each column serializes as {Name, Type} with the type's full name; a null list gives [].
    /// </summary>
    private static string GetSchemaJson(IReadOnlyList<DataColumn> columns)
        => JsonConvert.SerializeObject((columns ?? Array.Empty<DataColumn>()).Select(c => new { Name = c.ColumnName, Type = c.DataType.FullName }));

    /// <summary>Each column as a row property: a C# name made from the column name (unique in the row) and its type.</summary>
    private static object[] ToProperties(IReadOnlyList<DataColumn> columns)
    {
        // The set lives for one call, so names are unique within one column list only; Schema and
        // RowExtensionProperties are handled by separate calls.
        var used = new HashSet<string>(StringComparer.Ordinal);
        return (columns ?? Array.Empty<DataColumn>()).Select(c =>
        {
            // Characters other than letters, digits and underscore become underscores, e.g. "Unit
            // Price ($)" becomes Unit_Price____.
            var name = new string(c.ColumnName.Select(ch => char.IsLetterOrDigit(ch) || ch == '_' ? ch : '_').ToArray());
            // An underscore is prefixed when the name is empty, starts with a digit or is a
            // reserved keyword: "" becomes _, "1st" becomes _1st, "class" becomes _class.
            if (name.Length == 0 || char.IsDigit(name[0]) || SyntaxFacts.GetKeywordKind(name) != SyntaxKind.None)
            {
                name = "_" + name;
            }
            var unique = name;
            // Clashes get a counter suffix starting at 1: "a b" and "a_b" both sanitize to a_b, so
            // the second becomes a_b1.
            for (var i = 1; !used.Add(unique); i++)
            {
                unique = name + i;
            }
            return (object)new
            {
                // The original column name goes to the template as an escaped C# string literal,
                // while Type is the text of the C# type syntax.
                ColumnName = SymbolDisplay.FormatLiteral(c.ColumnName, true),
                PropertyName = unique,
                Type = SyntaxTreeHelpers.GetTypeSyntax(c.DataType).ToFullString(),
            };
        }).ToArray();
    }
}
