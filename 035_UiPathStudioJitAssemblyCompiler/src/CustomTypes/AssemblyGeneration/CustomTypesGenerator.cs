/*
 * Compiles custom entity bundles into assemblies and loads them through the JIT assembly
 * repository. A project-wide run gathers reference assemblies, then either reloads the
 * "CustomEntities" assemblies already on disk or compiles every schema entry independently. When
 * any failure is a FileNotFoundException, a second pass retries only the failed entries one at a
 * time. In that pass each newly loaded assembly joins the reference set, so later entries can
 * build on earlier ones. Single types install through InstallCustomTypeAsync, which throws on
 * failure, whereas project-wide failures are only traced.
 */
using System.Reflection;
using System.Diagnostics;
using System.Activities.DesignViewModels;
using Microsoft.CodeAnalysis;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Packaging.E2ETracing;

using CompileReturn = System.Collections.Generic.IEnumerable<UiPath.StudioCommon.CustomEntities.CustomTypesAssembly>;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration;

#nullable disable

internal class CustomTypesGenerator : ICustomTypesGenerator, IJitAssemblyProvider
{
    private readonly IAssemblyContainer _assemblyContainer;
    private readonly IJitAssemblyRepository _assemblyRepository;
    private readonly IJitAssemblyStoreService _assemblyStoreService;

    /// <summary>
    /// The assembly container may be null; GetReferencedAssemblies then contributes no assemblies.
    /// </summary>
    public CustomTypesGenerator(
        IJitAssemblyRepository jitAssemblyRepository,
        IJitAssemblyStoreService jitAssemblyStoreService,
        IJitAssemblyBundleStateSerializer jitAssemblyBundleStateSerializer,
        IAssemblyContainer assemblyContainer = null)
    {
        _assemblyContainer = assemblyContainer;
        _assemblyRepository = jitAssemblyRepository;
        _assemblyStoreService = jitAssemblyStoreService;
    }

    public int GetNumberOfServices(IWorkflowProject project) => 1;

    public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
    {
        // Only assemblies stored on disk under the "CustomEntities" provider name are reported.
        return _assemblyStoreService.GetAssemblyPathsFromDisk(project.ProjectDirectory, "CustomEntities");
    }

    public async ValueTask<IEnumerable<string>> GenerateAssemblies(
        IWorkflowProject project,
        IProgress<string> progress,
        CancellationToken ct = default)
    {
        // Each loaded wrapper is reduced to its path, and a null result becomes an empty array.
        return (await GenerateCustomTypesAsync(project.ProjectDirectory, ct))?.Select(
            (assemblyWrapper) => assemblyWrapper.AssemblyPath) ?? Array.Empty<string>();
    }

    public async ValueTask InstallCustomTypesAsync(string projectDirectory)
    {
        // The result is discarded and the run cannot be cancelled; it exists for the loading side
        // effect.
        await GenerateCustomTypesAsync(projectDirectory, CancellationToken.None);
    }

    public async ValueTask<CustomTypesAssembly> InstallCustomTypeAsync(
        CustomTypeGenerateArgs args,
        string projectDirectory,
        bool replaceAssembly,
        bool refactorXaml = true)
    {
        // Fails before any bundle is created or compiled.
        if (string.IsNullOrEmpty(projectDirectory))
        {
            throw new InvalidOperationException("Can't determine project directory");
        }

        // The assembly is compiled first; the repository then loads it along with the compiler
        // command, honouring the replace and XAML-refactor flags.
        CustomTypesAssembly customTypeAssemblyWrapper = await GenerateAssemblyAsync(args);
        JitAssemblyCompilerCommand compilerCommand = await args.ToCompilerCommand();

        return await this._assemblyRepository.LoadAssemblyAsync(
            projectDirectory, customTypeAssemblyWrapper, compilerCommand, replaceAssembly, refactorXaml);
    }

    /// <summary>
    /// Builds the bundle, checks that the requested type exists, and compiles under the namespace
    /// "&lt;key name&gt;.Bundle". Validate throws on compile errors, so only successful bytes reach
    /// the returned descriptor, and nothing is loaded here.
    /// </summary>
    internal static async ValueTask<CustomTypesAssembly> GenerateAssemblyAsync(CustomTypeGenerateArgs args)
    {
        using var activity = E2ETracing.Tracer.TraceActivity();

        var storedAssemblyKey = args.StoredAssemblyKey;
        var bundle = await args.CreateEntitiesBundleTask();
        // The resolved type itself is discarded; the check only turns a missing type into a
        // KeyNotFoundException.
        if (!bundle.TryResolveType(args.CustomTypeName, out EntityType _))
        {
            throw new KeyNotFoundException(
                $"Type not found in bundle: {args.CustomTypeName}");
        }

        var options = new CustomDataTypesCompilerOptions
        {
            MetadataHash = args.BundleOptions.Hash,
            Namespace = $"{storedAssemblyKey.Name}.Bundle",
            AssemblyName = storedAssemblyKey.AssemblyName,
            AvailableReferences = GetMetadataReferences(args.ReferencedAssemblies)
        };
        var result = Validate(new CustomEntityCompilerService().Compile(bundle, options));
        // Tags are set only when tracing produced an activity, hence the null-conditional chain.
        activity?.Activity?.SetTag("EntitiesKey", storedAssemblyKey?.Name)
            .SetTag("Bytes", result.Bytes?.Length)
            .SetStatus(result.Success ? ActivityStatusCode.Ok : ActivityStatusCode.Error);
        var customTypesAssembly = new CustomTypesAssembly
        {
            Key = storedAssemblyKey,
            Bytes = result.Bytes,
            Namespace = options.Namespace,
            ProviderName = "CustomEntities",
        };
        return customTypesAssembly;
    }

    private async ValueTask<CompileReturn> GenerateCustomTypesAsync(
        string projectDirectory,
        CancellationToken ct = default)
    {
        // A token cancelled before starting yields an empty result with no disk or compile work.
        if (ct.IsCancellationRequested)
            return Enumerable.Empty<CustomTypesAssembly>();

        // The references are the container's assemblies plus the default custom-type references
        // and bundle dependencies, deduplicated.
        var referencedAssemblies = JitAssemblyUtils.DistinctAssemblies(
            GetReferencedAssemblies().Concat(await GetAssemblyDependencies(projectDirectory)));
        var (resolvedAssemblies, unresolvedCustomTypesAssemblies) = await GenerateAssembliesAsync(
            projectDirectory, referencedAssemblies, ct);

        // Only a FileNotFoundException triggers the retry pass. For example, three entries with
        // one plain compile error return the two successes, and that error is traced.
        if (!unresolvedCustomTypesAssemblies.Any(unresolvedCommand => unresolvedCommand.exception is FileNotFoundException))
        {
            unresolvedCustomTypesAssemblies.ForEach(failedArg =>
                failedArg.exception.Trace(
                    $"Failed to generate the following assembly: {failedArg.key.AssemblyName}"));
            return resolvedAssemblies;
        }

        (var nestedResolvedAssemblies, unresolvedCustomTypesAssemblies) = await GenerateNestedAssembliesAsync(
            projectDirectory, referencedAssemblies, unresolvedCustomTypesAssemblies, ct);

        // Anything still failing after the retry is traced rather than thrown.
        unresolvedCustomTypesAssemblies.ForEach(failedArg =>
            failedArg.exception.Trace(
                $"Failed to generate the following assembly: {failedArg.key.AssemblyName}"));

        return resolvedAssemblies.Concat(nestedResolvedAssemblies);
    }

    /// <summary>
    /// Generates all entities assemblies required in the project folder.
    /// Assemblies that fail compilation will keep a representation of the thrown exception.
    /// </summary>
    /// <param name="projectDirectory">The path to the project folder.</param>
    /// <returns>A collection of CustomTypesAssembly descriptors</returns>
    private async ValueTask<GenerateAssembliesResult> GenerateAssembliesAsync(
        string projectDirectory,
        IReadOnlyCollection<Assembly> referencedAssemblies,
        CancellationToken ct = default)
    {
        // Schema args carry the first-pass reference set; the disk list is narrowed to this
        // provider's assemblies.
        var generateArgs =
            _assemblyStoreService.GetAssembliesGenerateArgsFromSchema(projectDirectory, "CustomEntities", referencedAssemblies);
        var assembliesFromDisk = _assemblyStoreService.GetAssembliesFromDisk(projectDirectory).Where(
            (assemblyWrapper) => assemblyWrapper.ProviderName.Equals("CustomEntities")).ToList();
        var resolvedAssemblies = new List<CustomTypesAssembly>();
        var unresolvedAssemblies = new List<UnresolvedCustomTypesAssembly>();

        // Only the counts are compared. For example, two schema entries and two stored assemblies
        // means the stored ones are reloaded without compiling, and an empty reference set also
        // takes this path.
        if (assembliesFromDisk.Count == generateArgs.Count() || referencedAssemblies.Count == 0)
        {
            var returnAssemblies = await this._assemblyRepository.LoadAssembliesAsync(
                projectDirectory, assembliesFromDisk);
            resolvedAssemblies = returnAssemblies.ToList();
            return new GenerateAssembliesResult(resolvedAssemblies, unresolvedAssemblies);
        }

        // Entries compile independently, so one failure does not stop the rest; each failure keeps
        // its key and exception.
        foreach (CustomTypeGenerateArgs generateCommand in generateArgs)
        {
            var (assemblyWrapper, exception) = await GenerateAssemblyAsyncSafe(generateCommand);
            if (assemblyWrapper != null)
            {
                resolvedAssemblies.Add(assemblyWrapper);
            }
            else
            {
                unresolvedAssemblies.Add(new UnresolvedCustomTypesAssembly(generateCommand.EntitiesKey, exception));
            }
        }

        // The repository's returned wrappers replace the compiled list, so callers see loaded
        // assemblies.
        var loadedAssemblies = await this._assemblyRepository.LoadAssembliesAsync(projectDirectory, resolvedAssemblies);

        resolvedAssemblies = loadedAssemblies.ToList();

        return new GenerateAssembliesResult(resolvedAssemblies, unresolvedAssemblies);
    }

    /// <summary>
    /// Retries the failed entries with a widened reference set, feeding each success into the
    /// references used by the entries after it.
    /// </summary>
    private async ValueTask<GenerateAssembliesResult> GenerateNestedAssembliesAsync(
        string projectDirectory,
        IReadOnlyCollection<Assembly> referencedAssemblies,
        IEnumerable<UnresolvedCustomTypesAssembly> unresolvedCustomTypesAssemblies,
        CancellationToken ct = default)
    {
        var resolvedAssemblies = new List<CustomTypesAssembly>();
        var unresolvedAssemblies = new List<UnresolvedCustomTypesAssembly>();

        var assembliesDependencies = await GetAssemblyDependencies(projectDirectory);
        // Adds every JIT assembly currently in the repository, including those loaded by the first
        // pass.
        referencedAssemblies = JitAssemblyUtils.DistinctAssemblies(
            assembliesDependencies
                .Concat(referencedAssemblies)
                .Concat(
                    this._assemblyRepository.GetJitAssemblies()
                        .Select(asmWrapper => asmWrapper.Assembly)));

        // Args are re-read with null references and filtered to the failed keys; references are
        // assigned per entry below.
        var unresolvedCompileCommands = _assemblyStoreService.GetAssembliesGenerateArgsFromSchema(projectDirectory, "CustomEntities", null)
            .Where(generateArgs => unresolvedCustomTypesAssemblies.Any(unresolvedAsm => unresolvedAsm.key == generateArgs.EntitiesKey));

        foreach (CustomTypeGenerateArgs unresolvedCustomTypesAssembly in unresolvedCompileCommands)
        {
            // Cancellation between entries returns whatever has resolved so far.
            if (ct.IsCancellationRequested)
            {
                return new GenerateAssembliesResult(resolvedAssemblies, unresolvedAssemblies);
            }

            unresolvedCustomTypesAssembly.ReferencedAssemblies = referencedAssemblies;
            var (unresolvedCustomTypesAssemblyWrapper, exception) = await GenerateAssemblyAsyncSafe(unresolvedCustomTypesAssembly);
            // A failed entry is recorded and skipped without being loaded.
            if (unresolvedCustomTypesAssemblyWrapper == null)
            {
                unresolvedAssemblies.Add(new UnresolvedCustomTypesAssembly(unresolvedCustomTypesAssembly.EntitiesKey, exception));
                continue;
            }

            var resolvedAssemblyWrapper =
                await this._assemblyRepository.LoadAssemblyAsync(projectDirectory, unresolvedCustomTypesAssemblyWrapper);
            resolvedAssemblies.Add(resolvedAssemblyWrapper);

            // Schema order matters: with entries [A, B] where A needs B, A fails again in this
            // pass and B succeeds.
            referencedAssemblies = JitAssemblyUtils.DistinctAssemblies(
                referencedAssemblies.Concat(Enumerable.Repeat(resolvedAssemblyWrapper.Assembly, 1)));
        }

        return new GenerateAssembliesResult(resolvedAssemblies, unresolvedAssemblies);
    }

    /// <summary>
    /// Turns any exception into the second tuple element so the loops can record failures without a
    /// try block each.
    /// </summary>
    private static async ValueTask<(CustomTypesAssembly, Exception)> GenerateAssemblyAsyncSafe(
        CustomTypeGenerateArgs generateCommand)
    {
        try
        {
            var assemblyWrapper = await GenerateAssemblyAsync(generateCommand);
            return (assemblyWrapper, null);
        }
        catch (Exception e)
        {
            return (null, e);
        }
    }

    private static Dictionary<string, MetadataReference> GetMetadataReferences(IReadOnlyCollection<Assembly> referencedAssemblies)
    {
        // Dynamic assemblies and those without a name or a file location are dropped. Distinct
        // removes repeated instances only, so two different assemblies sharing a short name make
        // ToDictionary throw.
        var references = referencedAssemblies.Where((r) =>
            r.GetName().Name is not null &&
            !r.IsDynamic &&
            !string.IsNullOrEmpty(r.Location)).Distinct();

        return references.ToDictionary(
            (r) => r.GetCachedShortName(),
            (r) => (MetadataReference)MetadataReference.CreateFromFile(r.Location));
    }

    /// <summary>
    /// A failed result becomes a CompilationErrorException that carries the compiler errors.
    /// </summary>
    private static CustomEntityCompilerResult Validate(CustomEntityCompilerResult result)
    {
        if (!result.Success)
        {
            throw new Microsoft.CodeAnalysis.Scripting.CompilationErrorException("Entity types code generation failed", result.CompilationErrors);
        }

        return result;
    }

    internal async ValueTask<IReadOnlyCollection<Assembly>> GetAssemblyDependencies(string projectDirectory)
    {
        // Combines default custom-type references with the assemblies that the project's entity
        // bundles reference.
        var references = JitAssemblyUtils.GetCustomTypesDefaultAssemblyReferences();
        var entityDependencies = await GetDependenciesFromEntitiesBundle(projectDirectory);
        return JitAssemblyUtils.DistinctAssemblies(references.Concat(entityDependencies));
    }

    private async ValueTask<IEnumerable<Assembly>> GetDependenciesFromEntitiesBundle(string projectDirectory)
    {
        var references = new List<Assembly>();
        var generateArgs = _assemblyStoreService.GetAssembliesGenerateArgsFromSchema(projectDirectory, "CustomEntities", null);
        foreach (var args in generateArgs)
        {
            try
            {
                // A bundle that fails to load or scan is logged as a warning and skipped, so the
                // other bundles still contribute references.
                references.AddRange(await CollectBundleReferencesAsync(args));
            }
            catch (Exception e)
            {
                Trace.TraceWarning(e.ToString());
            }
        }

        return references;
    }

    private IReadOnlyCollection<Assembly> GetReferencedAssemblies()
    {
        // With no container this yields an empty array; otherwise activity assemblies and
        // container assemblies are merged and deduplicated.
        return this._assemblyContainer?.GetActivitiesAssemblies()
            .Concat(this._assemblyContainer.Assemblies.Select(assemblyInfo => assemblyInfo.Assembly))
            .DistinctAssemblies() ?? [];
    }

    internal static async ValueTask<IEnumerable<Assembly>> CollectBundleReferencesAsync(CustomTypeArgsBase args)
    {
        // Creates the bundle and returns the assemblies it references, which are used as compile
        // dependencies.
        return CustomEntityCompilerService.CollectBundleReferences(await args.CreateEntitiesBundleTask());
    }
}
