/*
 * Compiles a project's coded-workflow sources into a design-time assembly with Roslyn and records
 * where that assembly lives. GenerateAssemblies gathers reference paths and keeps one path per
 * managed assembly name. They are framework assemblies on the Windows platform list, the project's
 * referenced assemblies and three robot API DLLs beside the entry assembly. CompileAsync then
 * emits into a fresh GUID-named folder under the design-time build directory. On success it writes
 * a cache metadata file with the relative path, source hash and sorted package list; on failure it
 * traces the errors and removes the folder. GetAssembliesPaths reads back the cached path the
 * directory provider reports.
 */
using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Reflection;
using System.Diagnostics;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using Newtonsoft.Json;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.CodedWorkflow.Shared.Services.Jit;

internal class DesignTimeBuildGenerator : IDesignTimeBuildGenerator, IJitAssemblyProvider
{
    private readonly IDesignTimeCodeBuilderService _designTimeCodeBuilderService;
    private readonly ICodedWorkflowDirectoryProviderService _codedWorkflowDirectoryProviderService;
    private readonly IFileSystem _fileSystem;

    public DesignTimeBuildGenerator(
        IDesignTimeCodeBuilderService designTimeCodeBuilderService,
        ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService,
        IAssemblyProviderCollection assemblyProviderCollection,
        IFileSystem fileSystem)
    {
        _designTimeCodeBuilderService = designTimeCodeBuilderService;
        _codedWorkflowDirectoryProviderService = codedWorkflowDirectoryProviderService;
        _fileSystem = fileSystem;
        // Registration happens at construction, so the collection can ask this instance for paths
        // before any compile has run.
        assemblyProviderCollection.AddProvider(this);
    }

    public async ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProjectModel project,
        CancellationToken ct = default)
    {
        // With no entry assembly the directory is empty, so the three robot DLLs below become bare
        // file names; GetCompilation drops any path that does not exist.
        var robotDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location) ?? string.Empty;
        // The set removes identical paths only; paths that differ but name the same assembly are
        // merged by the grouping below.
        var dependencies = GetFrameworkAssemblies().Union(project.ReferencedAssemblies).ToHashSet();
        dependencies.Add(Path.Combine(robotDirectory, "UiPath.Robot.Activities.Api.dll"));
        dependencies.Add(Path.Combine(robotDirectory, "UiPath.Activities.Api.Base.dll"));
        dependencies.Add(Path.Combine(robotDirectory, "UiPath.Api.Base.dll"));

        var dependenciesByName = dependencies
            .GroupBy(assemblyLocation =>
            {
                try
                {
                    // Reading the manifest throws for native or unreadable files, which then get a
                    // null key and are dropped.
                    return AssemblyName.GetAssemblyName(assemblyLocation).Name;
                }
                catch (Exception e)
                {
                    e.Trace();
                    return null;
                }
            })
            .Where(grouping => grouping.Key != null) // exclude native libraries - they don't have managed names
            .Select(grouping => grouping.First()) // multiple file names might resolve to the same assembly name (e.g. version)
            .ToArray();

        var value = await CompileAsync(project, dependenciesByName, ct);
        // Null means either no syntax trees were produced or the emit failed.
        if (value == null)
        {
            return Array.Empty<string>();
        }
        return new[] { value };
    }

    public IEnumerable<string> GetAssembliesPaths(IWorkflowProjectModel project)
    {
        // A project with an unknown target framework reports no design-time assembly.
        if (project.TargetFramework == TargetFramework.Unknown)
        {
            return Array.Empty<string>();
        }

        var designTimeBuildAssemblyInfo =
            _codedWorkflowDirectoryProviderService.GetDesignTimeBuildAssemblyInfo(project.Directory);
        var fullDllPath = designTimeBuildAssemblyInfo.cachePath;
        // No cached build recorded for this project, so nothing is reported.
        if (fullDllPath.IsNullOrEmpty())
        {
            return Array.Empty<string>();
        }
        return new[] { fullDllPath };
    }

    /// <summary>
    /// Builds the same path shape CompileAsync uses, a fresh GUID folder holding the generated
    /// assembly name plus .dll, but creates nothing on disk.
    /// </summary>
    private string CreateDesignTimeBuildCandidate(IWorkflowProjectModel project)
    {
        var designTimeBuildDirectory =
            _codedWorkflowDirectoryProviderService.GetDesignTimeBuildDirectory(project.Directory);
        var assemblyName = JITUtilities.GenerateAssemblyName(project.InternalProject.Name);
        var tmpAssemblyDir = _fileSystem.Path.Combine(designTimeBuildDirectory, Guid.NewGuid().ToString("N"));
        return _fileSystem.Path.Combine(tmpAssemblyDir, assemblyName + ".dll");
    }

    private CSharpCompilation GetCompilation(IEnumerable<SyntaxTree> trees, string assemblyName,
        IEnumerable<string> assemblyPaths)
    {
        // Paths that are not on disk are skipped rather than failing the compilation; the query
        // runs when the references are added.
        IEnumerable<PortableExecutableReference> references = assemblyPaths
                .Where(x => _fileSystem.File.Exists(x))
                .Select(x => AssemblyMetadata.CreateFromFile(x).GetReference())
                .Where(x => x != null);
        // The desktop identity comparer applies .NET Framework unification rules when matching
        // assembly identities across references.
        var compilationOptions = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
            optimizationLevel: OptimizationLevel.Release,
            allowUnsafe: false)
                            .WithAssemblyIdentityComparer(DesktopAssemblyIdentityComparer.Default);
        return CSharpCompilation.Create(assemblyName)
                                .WithOptions(compilationOptions)
                                .AddReferences(references)
                                .AddSyntaxTrees(trees);
    }

    private async Task<string?> CompileAsync(IWorkflowProjectModel project, IEnumerable<string> assembliesPath,
        CancellationToken ct)
    {
        // The source hash is stored with the output so a later check can tell whether the sources
        // changed.
        var (trees, sourceHash) = _designTimeCodeBuilderService.GetSyntaxTrees(project.Directory, project.InternalProject.Name);
        var syntaxTrees = trees?.ToArray();
        // Only a null result stops the build; an empty set of trees still compiles to an assembly.
        if (syntaxTrees is null)
            return null;

        var designTimeBuildDirectory =
            _codedWorkflowDirectoryProviderService.GetDesignTimeBuildDirectory(project.Directory);
        _fileSystem.Directory.CreateDirectory(designTimeBuildDirectory);
        // Each build writes into its own N-format GUID folder, so an earlier output with the same
        // assembly name is left untouched.
        var tmpAssemblyDir = _fileSystem.Path.Combine(designTimeBuildDirectory, Guid.NewGuid().ToString("N"));
        _fileSystem.Directory.CreateDirectory(tmpAssemblyDir);

        var assemblyName = JITUtilities.GenerateAssemblyName(project.InternalProject.Name);
        var assemblyPath = _fileSystem.Path.Combine(tmpAssemblyDir, assemblyName + ".dll");
        EmitResult result;
        try
        {
            // The output file exists before emit starts, so any exception, including cancellation,
            // must clean up the folder before rethrowing.
            using (var ms = _fileSystem.File.Create(assemblyPath, bufferSize: 4096,
                             FileOptions.SequentialScan))
            {
                result = GetCompilation(syntaxTrees.Select(t => t.SyntaxTree), assemblyName,
                        assembliesPath)
                    .Emit(ms, cancellationToken: ct);
            }
        }
        catch
        {
            DeleteFailedOutput(tmpAssemblyDir);
            throw;
        }

        // A failed emit can leave a partial file, which the folder deletion below removes.
        if (result.Success)
        {
            // The stored path is relative to the project directory; a single-argument Combine
            // returns it unchanged.
            var assemblyRelativePath = _fileSystem.Path.Combine(assemblyPath.GetPathRelativeTo(project.Directory));
            UpdateCacheMetadata(project, assemblyRelativePath, sourceHash);
            return assemblyPath;
        }

        TraceEmitFailure(assemblyName, result);
        DeleteFailedOutput(tmpAssemblyDir);

        return null;
    }

    private static void TraceEmitFailure(string assemblyName, EmitResult result)
    {
        // Warnings and info diagnostics are left out of the trace.
        var diagnostics = result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error);
        Trace.TraceWarning(
            $"Design time build for {assemblyName} failed:{Environment.NewLine}{string.Join(Environment.NewLine, diagnostics)}");
    }

    private void DeleteFailedOutput(string tmpAssemblyDir)
    {
        try
        {
            // Deletion is recursive; errors are only traced, so the exception rethrown by
            // CompileAsync is not replaced.
            _fileSystem.Directory.Delete(tmpAssemblyDir, true);
        }
        catch (Exception e)
        {
            e.Trace();
        }
    }

    private void UpdateCacheMetadata(IWorkflowProjectModel wfModel, string assemblyRelativePath, int? sourceHash)
    {
        try
        {
            var designTimeBuildDirectory =
                _codedWorkflowDirectoryProviderService.GetDesignTimeBuildDirectory(wfModel.Directory);
            var assemblyInfoPath = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildCacheFile(wfModel.Directory);

            // A directory at the cache file's path would make WriteAllText fail, so it is removed
            // first.
            if (_fileSystem.Directory.Exists(assemblyInfoPath))
            {
                _fileSystem.Directory.Delete(assemblyInfoPath, true);
            }
            // Sorting keeps the package list identical for the same set of packages regardless of
            // the order they are referenced in.
            var designTimeMetadataDependencies =
                wfModel.ReferencedPackages
                    .Select(d => d.DesignTimeMetadataDependency())
                    .OrderBy(d => d)
                    .ToArray();

            var assemblyInfo = new DesignTimeAssemblyInfo
            {
                DesignSourceCodeHash = sourceHash.GetValueOrDefault(),
                RelativeFileName = assemblyRelativePath,
                Packages = designTimeMetadataDependencies,
            };

            _fileSystem.Directory.CreateDirectory(designTimeBuildDirectory);
            _fileSystem.File.WriteAllText(assemblyInfoPath, JsonConvert.SerializeObject(assemblyInfo));
        }
        catch (Exception e)
        {
            e.Trace();
        }
    }

    private static IEnumerable<string> GetFrameworkAssemblies()
    {
        // Keeps trusted platform assemblies whose file name appears in the Windows platform file
        // list.
        var platformFiles = NuGet.Utils.GetPlatformFiles(TargetFramework.Windows).ToHashSet();
        return AssemblyUtils.GetTrustedPlatformAssemblies()
            .IntersectBy(platformFiles, x => Path.GetFileName(x));
    }
}
