/*
 * Compiles, stores and reloads runtime-generated assemblies for typed DataTable and DataRow types
 * under the provider name "TypedDataTable". On a project-wide run, GenerateTypedDataTablesAsync
 * gathers reference assemblies and compares the stored assemblies with the stored compiler
 * commands, then either loads what is on disk or recompiles every command. Compiling goes through
 * GenerateAssembly, then GenerateAssemblyV3, then TypedDataTableCompiler.
 * InstallTypedDataTableAsync compiles one type from a request and builds the compiler command that
 * can reproduce it, then gives both to the repository to load. A static, lock-guarded counter
 * shared by every instance numbers the assemblies, and it is raised to the highest stored id after
 * each project-wide run.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Scripting;
using Microsoft.Extensions.Logging;
using System;
using System.Activities.ViewModels.Interfaces;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Packaging.E2ETracing;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared.Extensions;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Helpers;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Models;
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration;

#pragma warning disable 1591
internal partial class TypedDataTableGenerator : ITypedDataTableGenerator, IJitAssemblyProvider
#pragma warning restore 1591
{
    /// <summary>
    /// Bundles the arguments of GenerateAssembly into one value, which GenerateAssemblyV3 copies
    /// field by field into the compiler parameters.
    /// </summary>
    internal record GenerateOptions(
    int Id,
    Type Kind,
    string Hash,
    string IdRef,
    string AssemblyName,
    IReadOnlyList<DataColumn> Schema,
    IReadOnlyList<DataColumn> RowExtensionProperties,
    IReadOnlyList<NestedRowExtension> NestedRowExtensionProperties,
    ResourceManagerDto ResourceManager,
    string DataTableName,
    string DataRowName,
    string BundleName,
    string Namespace);

    /// <summary>
    /// Static, so all generator instances in the process share one id sequence; every read and
    /// write of _currentId goes through a lock on this object.
    /// </summary>
    private static object _currentIdGate = new object();
    /// <summary>
    /// Holds the last id handed out: GetNextId pre-increments it, and SetNextId only ever raises
    /// it.
    /// </summary>
    private static int _currentId;

    private static readonly Version Version = new Version(1, 0, 0, 0);

    private readonly ILogger _logger;
    private readonly IAssemblyContainer _assemblyContainer;
    private readonly IJitAssemblyRepository _assemblyRepository;
    private readonly IJitAssemblyStoreService _assemblyStoreService;


    public TypedDataTableGenerator(IJitAssemblyRepository assemblyRepository,
        IJitAssemblyStoreService assemblyStoreService,
        IAssemblyContainer assemblyContainer = null,
        ILogger logger = null)
    {
        // May be null; GetReferencedAssemblies then contributes no assemblies.
        _assemblyContainer = assemblyContainer;
        _assemblyRepository = assemblyRepository;
        _assemblyStoreService = assemblyStoreService;
        // Without an injected logger, one is created from a new LoggerFactory with no providers
        // added here, under the TypedDataTableCompiler category.
        _logger = logger ?? new LoggerFactory().CreateLogger<StudioCommon.CustomEntities.TypedDataTableCompiler>();
    }

    /// <summary>
    /// Returns the number of services where the TypedDataTable provider hooks are available
    /// </summary>
    /// <param name="project">A project subtype.</param>
    /// <returns>Will always be 1.</returns>
    public int GetNumberOfServices(IWorkflowProject project)
    {
        // A constant; the project argument is not read.
        return 1;
    }

    public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
    {
        // Only lists the paths of assemblies already on disk for the "TypedDataTable" provider and
        // compiles nothing.
        return _assemblyStoreService.GetAssemblyPathsFromDisk(project.ProjectDirectory, "TypedDataTable");
    }

    public async ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default)
    {
        // Runs the full load-or-recompile pass, then maps each loaded wrapper to its path; a null
        // result becomes an empty sequence.
        var assemblies = await GenerateTypedDataTablesAsync(project.ProjectDirectory, ct);
        return assemblies?.Select(assemblyWrapper => assemblyWrapper.AssemblyPath) ?? Enumerable.Empty<string>();
    }

    public async ValueTask InstallTypedDataTablesAsync(string projectDirectory, CancellationToken ct = default)
    {
        // The loaded assemblies are discarded; this call is made only for its side effects of
        // compiling and loading.
        await GenerateTypedDataTablesAsync(projectDirectory, ct);
    }

    public async ValueTask<CustomTypesAssembly> InstallTypedDataTableAsync(
        string projectDirectory,
        Type kind,
        string idRef,
        string hash,
        UseTypedDataTableForActivityRequest request,
        ResourceManagerDto resourceManager,
        int existingIndex = -1, string projectName = null, OutputType? outputType = null)
    {
        if(string.IsNullOrEmpty(projectDirectory)) throw new InvalidOperationException("Can't determine project directory");

        // Returns the chosen id as well as the wrapper, so the command built next records the same
        // id and assembly name.
        var (customTypeAssemblyWrapper, assemblyId)=
            await GenerateAssemblyAsync(projectDirectory, kind, idRef, hash, request, resourceManager, existingIndex, projectName, outputType);
        // The command reuses the wrapper's key, so a later recompile from the stored schema
        // produces an assembly with the same name.
        var compilerCommand = await GetCompilerCommandAsync(customTypeAssemblyWrapper.Key, assemblyId, kind, idRef, hash, request, resourceManager);

        return await _assemblyRepository.LoadAssemblyAsync(projectDirectory, customTypeAssemblyWrapper,
            compilerCommand, true, true);
    }

    private async ValueTask<IEnumerable<CustomTypesAssembly>> GenerateTypedDataTablesAsync(string projectDirectory, CancellationToken ct = default)
    {
        // Cancellation is checked only here, before the store is touched; a cancelled token yields
        // an empty result.
        if (ct.IsCancellationRequested)
            return Array.Empty<CustomTypesAssembly>();

        // The default typed-table references come first, then the container's assemblies are put
        // in front of them and DistinctAssemblies is applied to the combined list.
        var referencedAssemblies =
            await GetAssemblyDependencies();
        referencedAssemblies =
            GetReferencedAssemblies()
            .Concat(referencedAssemblies)
            .DistinctAssemblies();

        (IEnumerable<CustomTypesAssembly> resolvedAssemblies, IEnumerable<UnresolvedCustomTypesAssembly> unresolvedAssemblies) = await GenerateAssembliesAsync(
            projectDirectory, referencedAssemblies, ct);

        // Each failed command is traced and logged, and none is rethrown, so callers see only the
        // assemblies that compiled.
        unresolvedAssemblies.ForEach(failedArg =>
        {
            UiPath.Shared.ExceptionMethods.Trace(failedArg.exception, "Failed to generate the following assembly: " + failedArg.key.AssemblyName);
            _logger.LogError(failedArg.exception, "Failed to generate assembly {AssemblyName}", failedArg.key.AssemblyName);
        });

        return resolvedAssemblies;
    }

    private async ValueTask<GenerateAssembliesResult> GenerateAssembliesAsync(
        string projectDirectory,
        IReadOnlyCollection<Assembly> referencedAssemblies,
        CancellationToken ct = default)
    {
        // string.Equals with one argument is ordinal and case-sensitive, so only the exact
        // provider name matches.
        var existingAssemblies = _assemblyStoreService.GetAssembliesFromDisk(projectDirectory)
            .Where(assemblyWrapper => assemblyWrapper.ProviderName.Equals("TypedDataTable"))
            .ToList();

        // The stored schema is filtered with the same provider name, so the two counts below
        // compare like with like.
        var compilerCommands = _assemblyStoreService.GetJitAssemblySchema(projectDirectory)
            .JitAssemblyCompilerCommands
            .Where(compilerCommand => compilerCommand.ProviderName.Equals("TypedDataTable"))
            .ToList();

        List<CustomTypesAssembly> resolvedAssemblies = new();
        List<UnresolvedCustomTypesAssembly> unresolvedAssemblies = new();

        // Equal counts are treated as up to date, and the stored files are loaded unchanged; with
        // no reference assemblies nothing could be compiled, so the stored files are loaded too.
        // For example, 3 commands and 3 files load directly, while 3 commands and 2 files
        // recompile all 3 commands, not only the missing one.
        if (existingAssemblies.Count == compilerCommands.Count || referencedAssemblies.Count == 0)
        {
            resolvedAssemblies = (await _assemblyRepository.LoadAssembliesAsync(projectDirectory, existingAssemblies)).ToList();
            // The counter is raised on this path as well, so ids issued later stay above the
            // stored ones.
            SetNextId(HighestStoredId(compilerCommands));
            return new GenerateAssembliesResult(resolvedAssemblies, unresolvedAssemblies);
        }

        // Fills the two lists in place: one wrapper or one failure for each command.
        await GenerateAssembliesAsyncSafe(compilerCommands, referencedAssemblies, resolvedAssemblies, unresolvedAssemblies);

        // Only the freshly compiled wrappers are loaded; the list is replaced by what the
        // repository returns.
        resolvedAssemblies = (await _assemblyRepository.LoadAssembliesAsync(projectDirectory, resolvedAssemblies))
            .ToList();

        return new GenerateAssembliesResult(resolvedAssemblies, unresolvedAssemblies);
  }

  /// <summary>
  /// Contains no await, so it runs to completion synchronously; commands are compiled in list
  /// order, and one failing command does not stop the rest.
  /// </summary>
  private async ValueTask GenerateAssembliesAsyncSafe(
      List<JitAssemblyCompilerCommand> compilerCommands,
      IReadOnlyCollection<Assembly> referencedAssemblies,
      List<CustomTypesAssembly> resolvedAssemblies,
      List<UnresolvedCustomTypesAssembly> unresolvedAssemblies)
  {
      compilerCommands.ForEach(compilerCommand =>
      {
          try
          {
              // A missing DTO or DataType throws here, and the catch below records the command as
              // unresolved.
              if(compilerCommand?.TypedDataTableDto == null || compilerCommand?.TypedDataTableDto.DataType == null)
                throw new InvalidOperationException("Cannot read JIT Schema Definition");

              var assemblyName = compilerCommand.EntityAssemblyKey.AssemblyName;
              var resourceManager = compilerCommand.TypedDataTableDto.ResourceManager;
              // A type name that cannot be resolved gives null, and DataTable is used as the base
              // type instead.
              var type = Type.GetType(compilerCommand.TypedDataTableDto.DataType) ?? typeof(DataTable);
              // A null list in the DTO becomes an empty array here, so the compiler never receives
              // null collections.
              var columns = ToReadOnlyCollections(compilerCommand.TypedDataTableDto.Columns);
              var rowExtProperties = ToReadOnlyCollections(compilerCommand.TypedDataTableDto.RowExtensionProperties);
              var nestedRowExtProperties = ToReadOnlyCollections(compilerCommand.TypedDataTableDto.NestedRowExtensionProperties);
              // This path passes the stored Namespace, while GenerateAssemblyAsync passes null.
              var bytes = GenerateAssembly(type,
                  compilerCommand.TypedDataTableDto.Id,
                  compilerCommand.TypedDataTableDto.IdRef,
                  compilerCommand.TypedDataTableDto.Hash,
                  compilerCommand.EntityAssemblyKey.AssemblyName,
                  columns,
                  rowExtProperties,
                  nestedRowExtProperties,
                  referencedAssemblies, resourceManager,
                  debugLog: false,
                  compilerCommand.TypedDataTableDto.DataTableName,
                  compilerCommand.TypedDataTableDto.DataRowName,
                  compilerCommand.TypedDataTableDto.BundleName,
                  compilerCommand.TypedDataTableDto.Namespace);
              // The wrapper is keyed with the hash stored in the DTO and the stored assembly name.
              var assemblyWrapper = GenerateAssemblyWrapper(assemblyName, compilerCommand.TypedDataTableDto.Hash, bytes);

              resolvedAssemblies.Add(assemblyWrapper);
          }
          catch(Exception e)
          {
              unresolvedAssemblies.Add(new UnresolvedCustomTypesAssembly(compilerCommand.EntityAssemblyKey, e));
          }
      });

      // Raised after the loop, even when commands failed, because their ids are still taken.
      SetNextId(HighestStoredId(compilerCommands));
  }

    private async ValueTask<(CustomTypesAssembly customTypesAssembly, int id)> GenerateAssemblyAsync(
        string projectDirectory,
        Type kind,
        string idRef,
        string hash,
        UseTypedDataTableForActivityRequest request,
        ResourceManagerDto resourceManager,
        int existingIndex = -1, string projectName = null, OutputType? outputType = null)
    {
        if(string.IsNullOrEmpty(projectDirectory))
            throw new InvalidOperationException("Cannot determine project directory.");

        // A non-negative existingIndex reuses that slot; otherwise a fresh id is drawn. For
        // example, with the counter at 4 and existingIndex -1, the id is 5.
        var id = existingIndex >= 0 ? existingIndex : GetNextId();
        var assemblyName = CalculateAssemblyName(kind, id, projectDirectory, projectName, outputType);
        // A null Bundle leaves the table, row and bundle names null, and no namespace is passed.
        var bytes = GenerateAssembly(kind, id, idRef, hash, assemblyName, request.Columns, request.RowExtensionProperties, request.NestedRowExtensionProperties,
            request.ReferencedAssemblies, resourceManager, false, request.Bundle?.DataTableName,
            request.Bundle?.DataRowName, request.Bundle?.BundleName, null);
        if(bytes == null)
            throw new CompilationErrorException($"Type {kind.Name} code generation failed", ImmutableArray<Diagnostic>.Empty);
        // The caller-supplied hash goes into the key, which InstallTypedDataTableAsync then reuses
        // for the compiler command.
        var wrapper = GenerateAssemblyWrapper(assemblyName, hash, bytes);
        return (wrapper, id);
    }

    /// <summary>
    /// For example, kind DataTable with id 5 gives "Studio.Generated.TypedDataTable5"; for a
    /// Library project named Lib it gives "Lib_Studio.Generated.TypedDataTable5", unless a stored
    /// command already has the unprefixed name.
    /// </summary>
    private string CalculateAssemblyName(Type kind, int id, string projectDirectory, string projectName, OutputType? outputType)
    {
        // Old format: Studio.Generated.Typed{TypeName}{Id}
        var oldFormatName = $"Studio.Generated.Typed{kind.Name}{id}";

        // If OutputType is not Library, use old format (no prefix for Process/Workflow)
        if(outputType != OutputType.Library)
        {
            return oldFormatName;
        }

        if(string.IsNullOrEmpty(projectName))
        {
            return oldFormatName;
        }

        // Read through the repository, not the store service; with no schema there is nothing to
        // compare with, so the old format is used.
        var schema = _assemblyRepository.GetJitAssemblySchema(projectDirectory);
        if(schema == null)
        {
            return oldFormatName;
        }

        // An existing assembly that already uses the old format keeps it
        var usesOldFormat = schema.JitAssemblyCompilerCommands.Any(c =>
            c.EntityAssemblyKey.Name == oldFormatName);

        // Keeping an existing unprefixed name stops a regenerated assembly from being renamed.
        if(usesOldFormat)
        {
            return oldFormatName;
        }

        // Use new format with project name prefix: {ProjectName}_Studio.Generated.Typed{TypeName}{Id}
        return $"{projectName}_Studio.Generated.Typed{kind.Name}{id}";
    }

    internal byte[] GenerateAssembly(Type kind,
        int id,
        string idRef,
        string hash,
        string assemblyName,
        IReadOnlyList<DataColumn> schema,
        IReadOnlyList<DataColumn> rowExtensionProperties,
        IReadOnlyList<NestedRowExtension> nestedRowExtensionProperties,
        IReadOnlyCollection<Assembly> referencedAssemblies,
        ResourceManagerDto resourceManager,
        bool debugLog = false,
        string dataTableName = null,
        string dataRowName = null,
        string bundleName = null,
        string? @namespace = null)
    {
        // References are keyed by simple assembly name; a second assembly with the same name makes
        // Add throw and is dropped by the empty catch, so the first one wins.
        Dictionary<string, MetadataReference> metadata = new();
        foreach(var assembly in referencedAssemblies)
        {
            try
            {
                // An assembly whose Location cannot be opened as a file, such as one with an empty
                // Location, also fails here and is skipped without any message.
                metadata.Add(assembly.GetName().Name, MetadataReference.CreateFromFile(assembly.Location));
            }
            catch
            {
            }
        }

        var options = new GenerateOptions(id, kind, hash, idRef, assemblyName, schema, rowExtensionProperties, nestedRowExtensionProperties, resourceManager, dataTableName, dataRowName, bundleName, @namespace);
        // The reference dictionary built above is passed on unchanged, and all generated code is
        // compiled against exactly these references.
        return GenerateAssemblyV3(options, metadata, debugLog);
    }

    internal byte[] GenerateAssemblyV3(
        GenerateOptions generateOptions,
        Dictionary<string, MetadataReference> metadata,
        bool debugLog)
    {
        // Copies GenerateOptions one to one into the parameter object that CompileV3 takes.
        TypedDataTableCompilerParamsV3 CreateCompilerParameterV3()
        {
            TypedDataTableCompilerParamsV3 providerCompilerParams = new TypedDataTableCompilerParamsV3
            {
                AssemblyName = generateOptions.AssemblyName,
                Id = generateOptions.Id,
                IdRef = generateOptions.IdRef,
                Hash = generateOptions.Hash,
                Schema = generateOptions.Schema,
                RowExtensionProperties = generateOptions.RowExtensionProperties,
                NestedRowExtensionProperties = generateOptions.NestedRowExtensionProperties,
                ResourceManager = generateOptions.ResourceManager,
                DataTableName = generateOptions.DataTableName,
                DataRowName = generateOptions.DataRowName,
                BundleName = generateOptions.BundleName,
                Namespace = generateOptions.Namespace
            };

            return providerCompilerParams;
        }

        // The trace activity covers compilation and is disposed when the method returns or throws.
        using var task = E2ETracing.Tracer.TraceActivity();
        var compilerParams = CreateCompilerParameterV3();
        // A new compiler is built for each call, bound to this logger and this reference set.
        var result = new TypedDataTableCompiler(_logger, metadata).CompileV3(compilerParams);

        if(result.Success)
        {
            // Activity is null when nothing listens to the tracer, and the null-conditional call
            // then skips all tagging.
            task.Activity?.SetTag("AssemblyName", generateOptions.AssemblyName)
                .SetTag("Bytes", result.Bytes.Length)
                .SetStatus(ActivityStatusCode.Ok);
            return result.Bytes;
        }

        // Failure always throws with the compiler diagnostics, so this method never returns null
        // bytes.
        throw new CompilationErrorException("Entity types code generadtion failed.", result.CompilationErrors);
    }

    /// <summary>
    /// Name and AssemblyName are both set to the same value; Namespace is that of DataTable, which
    /// is System.Data.
    /// </summary>
    internal static CustomTypesAssembly GenerateAssemblyWrapper(
        string assemblyName,
        string hash,
        byte[] rawAssembly)
        => new()
        {
            Bytes = rawAssembly,
            Namespace = typeof(DataTable).Namespace,
            Key = new EntityAssemblyKey()
            {
                Hash = hash,
                Name = assemblyName,
                AssemblyName = assemblyName
            },
            ProviderName = "TypedDataTable"
        };

    /// <summary>
    /// Contains no await; it returns the default typed-table references, run through
    /// DistinctAssemblies.
    /// </summary>
    internal static async ValueTask<IReadOnlyCollection<Assembly>> GetAssemblyDependencies()
    {
        var referencedAssemblies = JitAssemblyUtils.GetTypedDataTableDefaultAssemblyReferences().DistinctAssemblies();

        return referencedAssemblies;
    }

    private IReadOnlyCollection<Assembly> GetReferencedAssemblies()
    {
        // With a null container the whole null-conditional chain is null and an empty array is
        // returned.
        return _assemblyContainer?.GetActivitiesAssemblies()
            .Concat(_assemblyContainer.Assemblies.Select(assemblyInfo => assemblyInfo.Assembly))
            .DistinctAssemblies() ?? Array.Empty<Assembly>();
    }

    private static int GetNextId()
    {
        // The lock keeps two concurrent installs from receiving the same id.
        lock(_currentIdGate)
        {
            return ++_currentId;
        }
    }

    /// <summary>The highest id stored in the schema, and at least the number of commands, as stored ids may have gaps.</summary>
    private static int HighestStoredId(List<JitAssemblyCompilerCommand> compilerCommands) =>
        compilerCommands.Select(c => c?.TypedDataTableDto?.Id ?? 0).Append(compilerCommands.Count).Max();

    /// <summary>
    /// Worked example: stored ids 2 and 7 with 3 commands give a maximum of 7; with the counter at
    /// 4 it becomes 7, and the next GetNextId returns 8.
    /// </summary>
    private static void SetNextId(int maxId)
    {
        lock(_currentIdGate)
        {
            // In case any other assemblies are already loaded into the runtime, we need to push the assembly id
            // above that, so we never redefine the existing assembly.
            _currentId = Math.Max(maxId, _currentId) ;
        }
    }

    /// <summary>
    /// Contains no await; it builds the persisted description from which
    /// GenerateAssembliesAsyncSafe can later recompile this assembly.
    /// </summary>
    private static async ValueTask<JitAssemblyCompilerCommand> GetCompilerCommandAsync(
        EntityAssemblyKey key,
        int id,
        Type kind,
        string idRef, string hash,
        UseTypedDataTableForActivityRequest request,
        ResourceManagerDto resourceManager)
    {
        var command = new JitAssemblyCompilerCommand
        {
            ProviderName = "TypedDataTable",
            EntityAssemblyKey = key
        };

        // Hash in the DTO is recomputed by GetTypedDataTableObjectHash from idRef, kind and the
        // columns, while the key keeps the hash argument. DataType is stored as a name that is
        // resolved with Type.GetType on reload. Null request lists stay null here and become empty
        // arrays when read back. Namespace is not set.
        command.TypedDataTableDto = new TypedDataTableDto
        {
            Id = id,
            IdRef = idRef,
            ResourceManager = resourceManager,
            DataType = DataTypeNameHelper.GetName(kind),
            DataTableName = request.Bundle?.DataTableName,
            DataRowName = request.Bundle?.DataRowName,
            BundleName = request.Bundle?.BundleName,
            Hash = TypedDataTableUtils.GetTypedDataTableObjectHash(idRef, kind, request.Columns),
            Columns = request.Columns?.Select(column => DataColumnDto.FromDataColumn(column)).ToList(),
            RowExtensionProperties = request.RowExtensionProperties?.Select(rowExt => DataColumnDto.FromDataColumn(rowExt)).ToList(),
            NestedRowExtensionProperties = request.NestedRowExtensionProperties?.Select(nestedRowExt => new NestedRowExtensionDto
            {
                Extension = DataColumnDto.FromDataColumn(nestedRowExt.Extension),
                ParentColumnName = nestedRowExt.ParentColumnName
            }).ToList()
        };

        return command;
    }
}
