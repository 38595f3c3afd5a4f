/*
 * Tracks the just-in-time compiled assemblies held by the repository and exposes them to the
 * project in three forms: as loaded Assembly objects, as file paths, and as patched assembly
 * references. The constructor registers the instance as a project assembly provider, so it takes
 * part in project assembly lookups as soon as it is built. Process puts the stale assembly of a
 * generation result into a discarded set and raises JitAssembliesUpdated with the new and stale
 * assemblies. ClearPreviousWorkflowStates empties that set and passes the clearing on to the
 * repository. InitializeAsync runs the custom type and typed data table installs concurrently.
 */
using System.Reflection;
using System.Collections.Concurrent;
using System.Activities.Expressions;
using System.Collections.Generic;
using NuGet.Packaging;
using UiPath.Shared;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Models;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration.Interfaces;
using UiPath.Studio.Shared.Assemblies;
using IServiceProvider = System.IServiceProvider;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager;

internal sealed class JitAssemblyRegistry : IJitAssemblyRegistry, IJitAssemblyManager, IProjectAssemblyProvider
{
    private readonly IAssemblyContainer _assemblyContainer;
    private readonly IJitAssemblySchemaReader _schemaReader;
    private readonly ICustomTypesGenerator _customTypesGenerator;
    private readonly IJitAssemblyRepository _jitAssemblyRepository;
    private readonly ITypedDataTableGenerator _typedDataTableGenerator;
    /// <summary>
    /// Acts as a concurrent set of assemblies that newer generations have replaced; the byte value
    /// carries nothing. Process fills it, IsDiscardedJitAssembly queries it, and
    /// ClearPreviousWorkflowStates empties it.
    /// </summary>
    private readonly ConcurrentDictionary<Assembly, byte> _discardedAssemblies = new();

    public JitAssemblyRegistry(IAssemblyContainer assemblyContainer, IJitAssemblySchemaReader schemaReader, ICustomTypesGenerator customTypesGenerator, IJitAssemblyRepository jitAssemblyRepository, ITypedDataTableGenerator typedDataTableGenerator, IProjectAssemblyAssistant projectAssemblyAssistant)
    {
        _schemaReader = schemaReader;
        _assemblyContainer = assemblyContainer;
        _customTypesGenerator = customTypesGenerator;
        _jitAssemblyRepository = jitAssemblyRepository;
        _typedDataTableGenerator = typedDataTableGenerator;
        projectAssemblyAssistant.RegisterProjectAssemblyProvider(this);
    }

    public IReadOnlyCollection<Assembly> Assemblies => GetAllJitAssemblies();

    /// <summary>
    /// Rewrites the list in place. A reference whose short name matches a JIT assembly gets that
    /// assembly attached. References are deduplicated by short name, keeping the first. Nulls are
    /// dropped, and non-null references without a name are kept as they are. For example,
    /// references A, A, null, B with a JIT assembly named B give A, B, with B attached.
    /// </summary>
    public void SetAssemblyReferences(ref IList<AssemblyReference> references)
    {
        // If two JIT assemblies share a short name, ToDictionary throws an ArgumentException.
        var jitAssemblies = GetAllJitAssemblies()
            .ToDictionary(
                asm => asm.GetCachedShortName(),
                asm => asm);

        HashSet<string> existingNames = new HashSet<string>();
        List<AssemblyReference> resultReferences = new List<AssemblyReference>();
        foreach (var reference in references)
        {
            var referenceShortName = reference?.AssemblyName?.Name;
            if (reference != null && referenceShortName != null)
            {
                if (jitAssemblies.TryGetValue(referenceShortName, out var jitAssembly))
                {
                    reference.Assembly = jitAssembly;
                }

                // The duplicate check comes after the assembly is attached, so a later duplicate
                // still gets its Assembly set even though it is left out of the result.
                if (!existingNames.Contains(referenceShortName))
                {
                    resultReferences.Add(reference);
                    existingNames.Add(referenceShortName);
                }
            }
            else if (reference != null)
            {
                resultReferences.Add(reference);
            }
        }

        // The list the caller passed is emptied and refilled rather than replaced.
        references.Clear();
        references.AddRange(resultReferences);
    }

    /// <summary>
    /// Prefers the locations of loaded JIT assemblies; when none is loaded, falls back to the paths
    /// read from the project's schema, or to an empty array.
    /// </summary>
    public IReadOnlyCollection<string> GetAssembliesPaths(string projectDirectory)
    {
        var jitAssemblies = Assemblies?.ToList();

        if (jitAssemblies != null && jitAssemblies.Any())
        {
            return jitAssemblies.Select(a => a.Location).ToArray();
        }

        return GetAllJitAssembliesPaths(projectDirectory) ?? Array.Empty<string>();
    }

    public async Task Process(GenerateTypeResult result)
    {
        if (result == null)
        {
            return;
        }

        if (result.StaleAssembly?.Assembly != null)
        {
            _discardedAssemblies.TryAdd(result.StaleAssembly.Assembly, default);
        }

        // The event args are built only when a handler is attached; the stale assembly in them may
        // be null.
        if (JitAssembliesUpdated != null)
        {
            await JitAssembliesUpdated.SafeInvokeAsync(this, new JitAssembliesEventArgs(result.NewAssembly.Assembly, result.StaleAssembly?.Assembly));
        }
    }

    public event AsyncEventHandler<JitAssembliesEventArgs> JitAssembliesUpdated;

    public async ValueTask InitializeAsync(string projectDirectory)
    {
        ArgumentNullException.ThrowIfNull(projectDirectory);
        await Task.WhenAll(
            InitializeCustomTypes(projectDirectory),
            InitializeTypedDataTable(projectDirectory));
    }

    private async Task InitializeCustomTypes(string projectDirectory)
    {
        await _customTypesGenerator.InstallCustomTypesAsync(projectDirectory);
    }

    private async Task InitializeTypedDataTable(string projectDirectory)
    {
        await _typedDataTableGenerator.InstallTypedDataTablesAsync(projectDirectory);
    }

    /// <summary>
    /// Reads the repository's non-discarded entries on each call, so Assemblies returns a fresh
    /// snapshot every time.
    /// </summary>
    public IReadOnlyCollection<Assembly> GetAllJitAssemblies()
    {
        return _jitAssemblyRepository.GetJitAssemblies()
            .Select(customTypesAssembly => customTypesAssembly.Assembly)
            .ToList();
    }

    public bool IsDiscardedJitAssembly(Assembly assembly)
    {
        return _discardedAssemblies.ContainsKey(assembly);
    }

    public IReadOnlyCollection<string> GetAllJitAssembliesPaths(string projectDirectory)
    {
        var schemaPaths = _schemaReader.GetAssemblyPathsFromSchema(projectDirectory, null);

        return schemaPaths.ToArray();
    }

    public async Task ClearPreviousWorkflowStates(string projectDirectory)
    {
        _discardedAssemblies.Clear();
        await _jitAssemblyRepository.ClearPreviousWorkflowStates(projectDirectory);
    }
}
