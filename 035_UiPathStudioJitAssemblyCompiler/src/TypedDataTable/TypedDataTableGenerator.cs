/*
 * Builds typed DataTable and DataRow classes from a column schema as compiled in-memory assemblies
 * and registers them with the project's JIT assembly repository. For each schema, GenerateAssembly
 * renders Scriban source and compiles it to bytes, and GenerateAssemblyWrapper packages those
 * bytes with a naming key. BuildDynamicEntityAssemblyAsync creates one new assembly and stores a
 * compiler command beside it. InitializeAsync reloads stored assemblies or rebuilds them from
 * those commands. A process-wide counter, guarded by a static lock, numbers the generated assembly
 * names; InitializeAsync raises it past every id already in use so later builds never reuse a
 * name.
 */
using System.Collections.Immutable;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Scriban;
using Scriban.Runtime;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Helpers;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Interfaces;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable;

internal sealed class TypedDataTableGenerator : ITypedDataTableGenerator, IJitAssemblyProvider
{
    /// <summary>
    /// Shared by every instance, so ids stay unique across generators in the same process;
    /// GetNextId and SetNextId only touch _currentId while holding it.
    /// </summary>
    private static object _currentIdGate = new();
    private static readonly Version Version = new Version(1, 0, 0, 0);
    /// <summary>
    /// Each template is loaded once, on first render of that kind, and then reused.
    /// </summary>
    private static readonly Lazy<Template> LazyDataRowTemplate = new Lazy<Template>(() => TypedDataTableUtils.LoadLazyTypedDataRowTemplate());
    private static readonly Lazy<Template> LazyDataTableTemplate = new Lazy<Template>(() => TypedDataTableUtils.LoadLazyTypedDataTableTemplate());
    private const string TypedDataTableProviderName = "TypedDataTable";
    /// <summary>
    /// Last id handed out; starts at 0, so the first GetNextId call returns 1.
    /// </summary>
    private static int _currentId;

    private readonly ILogger _logger;
    private readonly IJitAssemblyRepository _assemblyRepository;

    public TypedDataTableGenerator(IJitAssemblyRepository assemblyRepository, IAssemblyProviderCollection assemblyProviderCollection)
    {
        _logger = new LoggerFactory().CreateLogger<TypedDataTableCompiler>();
        _assemblyRepository = assemblyRepository;
        // The generator registers itself, so the collection's repair and copy passes also reach
        // this provider.
        assemblyProviderCollection.AddProvider(this);
    }

    #region ITypedDataTableGenerator
    
    /// <summary>
    /// Always true, so this provider takes part in every repair.
    /// </summary>
    public bool ShouldRepairAssemblies(IWorkflowProjectModel project) => true;

    /// <summary>
    /// Generates nothing here and returns an empty sequence; assemblies come from InitializeAsync
    /// and BuildDynamicEntityAssemblyAsync instead.
    /// </summary>
    public async ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProjectModel project, IEnumerable<Assembly> referencedAssemblies, CancellationToken ct = default)
    {
        return Enumerable.Empty<string>();
    }

    /// <summary>
    /// Copies nothing and returns an empty sequence.
    /// </summary>
    public async ValueTask<IEnumerable<string>> CopyAssembliesToRoot(IWorkflowProjectModel project, string initiatedBy, CancellationToken ct = default)
    {
        return Enumerable.Empty<string>();
    }

    public async ValueTask InitializeAsync(string projectDirectory, IReadOnlyCollection<Assembly> referencedAssemblies)
    {
        // Assemblies already on disk win; the schema is only used to rebuild when none with this
        // provider name exist.
        var customTypeAssemblyWrappers = _assemblyRepository.GetAssembliesFromDisk(projectDirectory)
            .Where(assemblyWrapper => assemblyWrapper.ProviderName.Equals(TypedDataTableProviderName)).ToList();

        if (!customTypeAssemblyWrappers.Any())
        {
            var jitSchema = _assemblyRepository.GetJitAssemblySchema(projectDirectory);
            customTypeAssemblyWrappers = jitSchema.JitAssemblyCompilerCommands
                .Where(compilerCommand => compilerCommand.ProviderName.Equals(TypedDataTableProviderName))
                .Select(compilerCommand =>
                {
                    // A command without a DTO or data type stops the whole rebuild, not just that
                    // entry.
                    if (compilerCommand?.TypedDataTableDto == null || compilerCommand?.TypedDataTableDto.DataType == null)
                    {
                        throw new InvalidOperationException("Cannot read JIT Schema Definition");
                    }

                    var assemblyName = compilerCommand.EntityAssemblyKey.AssemblyName;
                    // An unresolvable type name falls back to DataTable, and a null column list
                    // becomes an empty schema.
                    var kind = Type.GetType(compilerCommand.TypedDataTableDto.DataType) ?? typeof(System.Data.DataTable);
                    var columns = compilerCommand.TypedDataTableDto.Columns?.Select(column => column.ToDataColumn()).ToList() ?? new List<System.Data.DataColumn>();
                    var rawAssembly = GenerateAssembly(
                        kind,
                        compilerCommand.TypedDataTableDto.Id,
                        compilerCommand.TypedDataTableDto.IdRef,
                        compilerCommand.TypedDataTableDto.Hash,
                        compilerCommand.EntityAssemblyKey.AssemblyName,
                        columns,
                        referencedAssemblies);

                    return GenerateAssemblyWrapper(assemblyName, compilerCommand.TypedDataTableDto.Hash, rawAssembly);
                }).Where(wrapper => wrapper.Bytes != null).ToList();
        }
        
        // Runs on both paths, so assemblies read from disk are stored again as well.
        await _assemblyRepository.StoreAssembliesAsync(projectDirectory, customTypeAssemblyWrappers);
        
        // Ids are only raised, never lowered. For example, with a highest stored id of 3 and a
        // current id of 1, the next id handed out is 4. The highest id is read from the stored
        // assembly names.
        SetNextId(Math.Max(customTypeAssemblyWrappers.Count, customTypeAssemblyWrappers.Select(GetAssemblyId).DefaultIfEmpty(0).Max()));
    }

    /// <summary>
    /// Generates and stores a typed class with the specified underlying schema.
    /// </summary>
    /// <param name="projectDirectory">Project directory</param>
    /// <param name="kind">Data table exact type</param>
    /// <param name="idRef">Object id reference</param>
    /// <param name="hash">Object hash</param>
    /// <param name="columns">Data table schema</param>
    /// <param name="referencedAssemblies">Assemblies to add to the compiler references</param>
    /// <returns>The loaded generated assembly</returns>
    public async ValueTask<CustomTypesAssembly> BuildDynamicEntityAssemblyAsync(string projectDirectory, Type kind, string idRef, string hash, IReadOnlyList<System.Data.DataColumn> columns, IReadOnlyCollection<Assembly> referencedAssemblies)
    {
        // A null or empty directory is rejected before an id is taken, so such calls do not use up
        // a number.
        if (string.IsNullOrEmpty(projectDirectory))
        {
            throw new InvalidOperationException("Cannot determine project directory.");
        }

        var assemblyId = GetNextId();
        // For example, a DataRow kind with id 5 gives "Studio.Generated.TypedDataRow5";
        // GetAssemblyId later reads the 5 back from these trailing digits.
        var assemblyName = $"Studio.Generated.Typed{kind.Name}{assemblyId}";
        
        var rawAssembly = GenerateAssembly(kind, assemblyId, idRef, hash, assemblyName, columns, referencedAssemblies);
        if (rawAssembly == null)
        {
            throw new Microsoft.CodeAnalysis.Scripting.CompilationErrorException($"Type {kind.Name} code generation failed", ImmutableArray<Diagnostic>.Empty);
        }

        // The wrapper key keeps the caller's hash, while the DTO below stores a hash recomputed
        // from idRef, kind and columns.
        var customAssemblyWrapper = GenerateAssemblyWrapper(assemblyName, hash, rawAssembly);
        
        var compilerCommand = new JitAssemblyCompilerCommand()
        {
            ProviderName = TypedDataTableProviderName,
            EntityAssemblyKey = customAssemblyWrapper.Key,
            TypedDataTableDto = new TypedDataTableDto
            {
                Id = assemblyId,
                IdRef = idRef,
                DataType = DataTypeNameHelper.GetName(kind),
                Columns = columns.Select(column => DataColumnDto.FromDataColumn(column))?.ToList(),
                Hash = TypedDataTableUtils.GetTypedDataTableObjectHash(idRef, kind, columns)
            }
        };
        
        return await _assemblyRepository.LoadGeneratedAssemblyAsync(projectDirectory, customAssemblyWrapper, compilerCommand);
    }

    #endregion
    
    /// <summary>
    /// Renders the specified schema into a Scriban template to generate a <see cref="System.Data.DataTable"/>/<see cref="System.Data.DataRow"/> class, then requests the compilation of the code into an assembly
    /// </summary>
    /// <param name="kind">Data table exact type</param>
    /// <param name="id">Explicit id, used for numbering the generated classes</param>
    /// <param name="idRef">Object id reference</param>
    /// <param name="hash">Object hash</param>
    /// <param name="schema">The schema of the resulting row</param>
    /// <param name="referencedAssemblies">Assemblies to add to the compiler references</param>
    /// <param name="debugLog">Set to true to write the generated source code in the log</param>
    /// <returns>The assembly binary data</returns>
    internal byte[] GenerateAssembly(Type kind, int id, string idRef, string hash, string assemblyName, IReadOnlyList<System.Data.DataColumn> schema, IReadOnlyCollection<Assembly> referencedAssemblies, bool debugLog = false)
    {
        // Maps each column to a property name, looked up per column object when the template data
        // is built below.
        var propertyNamesMap = ColumnPropertiesHelper.GetCuratedPropertyNames(schema);
        var code = Render(new
        {
            Version,
            Id = id,
            IdRef = idRef,
            Hash = hash,
            SchemaJson = TypedDataTableUtils.EscapeJson(TypedDataTableUtils.GetSchemaJson(schema)),
            Columns = schema.Select(c => new { ColumnName = CSharpConstantHelper.Escape(c.ColumnName), PropertyName = propertyNamesMap[c], Type = c.DataType }).ToArray()
        }, kind);
        
        // Logged at warning level so the generated source shows up under default log filtering.
        if (debugLog) _logger.LogWarning(code);

        // Keyed by simple assembly name, so a second assembly with the same name makes Add throw,
        // and the catch below keeps the first one; any assembly whose file cannot be read is
        // skipped the same way.
        var references = new Dictionary<string, MetadataReference>();
        foreach (var referencedAssembly in referencedAssemblies)
        {
            try
            {
                references.Add(referencedAssembly.GetName().Name, MetadataReference.CreateFromFile(referencedAssembly.Location));
            }
            catch
            {
            }
        }

        // Returns the compiled bytes; callers treat null as a failed compile.
        return new TypedDataTableCompiler(_logger, references).Compile(new TypedDataTableCompilerParams {Code = code, AssemblyName = assemblyName});
    }

    /// <summary>
    /// Chooses the template by exact type: only DataRow and DataTable are accepted, and any other
    /// kind throws NotSupportedException.
    /// </summary>
    internal static string Render(object data, Type kind)
    {
        if (kind == typeof(System.Data.DataRow))
        {
            // The renamer keeps member names such as SchemaJson unchanged, instead of Scriban's
            // default snake_case names, so the templates can use them as written.
            return LazyDataRowTemplate.Value.Render(data, m => m.Name);
        }

        if (kind == typeof(System.Data.DataTable))
        {
            return LazyDataTableTemplate.Value.Render(data, m => m.Name);
        }

        throw new NotSupportedException(kind?.FullName);
    }

    /// <summary>
    /// Name and AssemblyName in the key are the same string, and the namespace is always that of
    /// System.Data.DataTable.
    /// </summary>
    private static CustomTypesAssembly GenerateAssemblyWrapper(string assemblyName, string hash, byte[] rawAssembly)
    {
        return new CustomTypesAssembly
        {
            Bytes = rawAssembly,
            Namespace = typeof(System.Data.DataTable).Namespace,
            Key = new EntityAssemblyKey() { Hash = hash, Name = assemblyName, AssemblyName = assemblyName },
            ProviderName = TypedDataTableProviderName
        };
    }

    private static int GetNextId()
    {
        lock (_currentIdGate)
        {
            return _currentId += 1;
        }
    }
    
    /// <summary>
    /// Reads the trailing run of digits, so "Studio.Generated.TypedDataTable12" gives 12; a missing
    /// key, a name without trailing digits or a number too large for int gives 0.
    /// </summary>
    private static int GetAssemblyId(CustomTypesAssembly wrapper)
    {
        var name = wrapper.Key?.AssemblyName ?? string.Empty;
        var start = name.Length;
        while (start > 0 && char.IsDigit(name[start - 1])) start--;
        return int.TryParse(name.Substring(start), out var id) ? id : 0;
    }

    /// <summary>
    /// Only raises the counter, so a lower value from a later scan never rewinds ids already handed
    /// out.
    /// </summary>
    private static void SetNextId(int maxId)
    {
        lock (_currentIdGate)
        {
            _currentId = Math.Max(maxId, _currentId);
        }
    }
}
