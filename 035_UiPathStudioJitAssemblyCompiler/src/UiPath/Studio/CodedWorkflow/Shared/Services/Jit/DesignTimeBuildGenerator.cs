/*
 * Compiles a project's coded-workflow sources with Roslyn into a design-time DLL, returns an
 * existing build when one is recorded, and produces editor diagnostics for chosen .cs files.
 * GenerateAssemblies resolves references and then calls CompileAsync. CompileAsync takes syntax
 * trees and a source hash from the code builder service, emits the DLL into a new GUID-named
 * subfolder of the design-time build directory and, on success, writes JSON cache metadata.
 * GetAssembliesPaths and GetOrCreateDesignTimeBuild read the recorded build through the directory
 * provider service. GetDiagnosticsAsync builds the same kind of compilation but never emits it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Text;
using Newtonsoft.Json;
using UiPath.NuGet;
using UiPath.Packaging.E2ETracing;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services.LoadContext;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Interfaces.Errors;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;

namespace UiPath.Studio.CodedWorkflow.Shared.Services.Jit
{
    public class DesignTimeBuildGenerator : IDesignTimeBuildGenerator
    {
        private readonly IDesignTimeCodeBuilderService _designTimeCodeBuilderService;
        private readonly ICodedWorkflowDirectoryProviderService _codedWorkflowDirectoryProviderService;
        private readonly IFileSystem _fileSystem;

        public DesignTimeBuildGenerator(IDesignTimeCodeBuilderService designTimeCodeBuilderService, ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService, IFileSystem fileSystem)
        {
            _designTimeCodeBuilderService = designTimeCodeBuilderService;
            _codedWorkflowDirectoryProviderService = codedWorkflowDirectoryProviderService;
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// One service per project, which is what AssemblyProviderCollection.Count adds for this
        /// provider.
        /// </summary>
        public int GetNumberOfServices(IWorkflowProject project) => 1;

        public async ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default)
        {
            var projectAssemblies = ResolveProjectAssemblies(project);
            var compiledAssemblyPath = await CompileAsync(project, projectAssemblies, ct);
            // CompileAsync returns null when there are no syntax trees or the emit fails, and that
            // becomes an empty sequence.
            return compiledAssemblyPath == null ? Array.Empty<string>() : [compiledAssemblyPath];
            
        }

        // Resolves compile-time references for the design-time build. Shared by
        // GenerateAssemblies (full compile) and GetDiagnosticsAsync (live editor feedback)
        // so errors match what you'd see on Build. Result is deduped by assembly simple
        // name to prevent Robot.Activities.Api.dll loaded twice.
        private static string[] ResolveProjectAssemblies(IWorkflowProject project)
        {
            // With no entry assembly the location is null, the directory becomes empty, and
            // Path.Combine yields bare file names such as UiPath.Api.Base.dll, resolved relative
            // to the current directory.
            var activitiesApiDllBaseDir = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location) ?? string.Empty;

            var frameworkAssemblies = GetFrameworkAssemblies().ToList();
            // Compile the design-time build against the API assemblies next to the entry assembly.
            var coreAssemblies = new List<string>
            {
                Path.Combine(activitiesApiDllBaseDir, "UiPath.Robot.Activities.Api.dll"),
                Path.Combine(activitiesApiDllBaseDir, "UiPath.Activities.Api.Base.dll"),
                Path.Combine(activitiesApiDllBaseDir, "UiPath.Api.Base.dll")
            };
            // Local project dependencies are appended after the three API assemblies, so they lose
            // to them in the name-based dedupe below.
            coreAssemblies.AddRange(project.GetAssemblies(AssemblySource.LocalProjectDependencies));
            var projectAssemblies = coreAssemblies.ToArray();
            // Distinct drops identical paths first, then grouping by simple name keeps the first
            // path in order, so framework assemblies win over same-named core or project ones.
            return frameworkAssemblies.Concat(projectAssemblies)
                .Distinct()
                .GroupBy(assemblyLocation =>
                {
                    try
                    {
                        // Reads only the assembly metadata; a missing file throws and lands in the
                        // general catch below.
                        return AssemblyName.GetAssemblyName(assemblyLocation).Name;
                    }
                    catch (BadImageFormatException)
                    {
                        // Skip malformed assemblies, e.g. a stale/empty temp DLL pointed to by Project.json.
                        return null;
                    }
                    catch (Exception ex)
                    {
                        // The error is traced and the path is grouped under a null key, which the
                        // Where below removes.
                        ex.Trace();
                        return null;
                    }
                })
                .Where(grouping => grouping.Key != null)
                .Select(grouping => grouping.First())
                .ToArray();
        }

        public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
        {
            // With an unknown target framework no path is reported, even when a build is recorded.
            if (project.TargetFramework == TargetFramework.Unknown)
                return Array.Empty<string>();

            // Only the assembly path from the recorded build info is used; the other tuple element
            // is ignored.
            var (designTimeBuild, _) = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildAssemblyInfo(project.ProjectDirectory);
            if (designTimeBuild.IsNullOrEmpty())
                return Array.Empty<string>();

            return [designTimeBuild];
        }

        public async ValueTask<IEnumerable<string>> GetOrCreateDesignTimeBuild(IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default)
        {
            // A recorded build is returned as is; only when none exists is a new compile started,
            // and progress goes to GenerateAssemblies, which does not use it.
            var (designTimeBuild, _) = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildAssemblyInfo(project.ProjectDirectory);
            return !designTimeBuild.IsNullOrEmpty()
                ? [designTimeBuild]
                : await GenerateAssemblies(project, progress, ct);
        }

        /// <summary>
        /// The work runs synchronously, and the result is wrapped in a completed ValueTask.
        /// </summary>
        public ValueTask<IReadOnlyList<ErrorSource>> GetDiagnosticsAsync(
            IWorkflowProject project,
            IReadOnlyCollection<string> csFilePaths,
            CancellationToken ct = default)
        {
            // A null or empty file list gives an empty result without resolving references.
            if (csFilePaths == null || csFilePaths.Count == 0)
                return new ValueTask<IReadOnlyList<ErrorSource>>(Array.Empty<ErrorSource>());

            var syntaxTrees = new List<SyntaxTree>(csFilePaths.Count);
            foreach (var path in csFilePaths)
            {
                // Missing files are skipped silently, so a list of only missing files also yields
                // no diagnostics.
                if (!_fileSystem.File.Exists(path))
                    continue;

                try
                {
                    // SourceText.From reads the whole stream, so the stream can be disposed at the
                    // end of each iteration.
                    using var stream = _fileSystem.File.OpenRead(path);
                    var source = SourceText.From(stream);
                    // Passing the path makes each diagnostic's line span carry the file path,
                    // which ToErrorSource reports.
                    syntaxTrees.Add(CSharpSyntaxTree.ParseText(source, path: path, cancellationToken: ct));
                }
                catch (Exception ex)
                {
                    // A file that cannot be read or parsed is traced and left out; the other files
                    // are still checked.
                    ex.Trace();
                }
            }

            if (syntaxTrees.Count == 0)
                return new ValueTask<IReadOnlyList<ErrorSource>>(Array.Empty<ErrorSource>());

            var assembliesPath = ResolveProjectAssemblies(project);
            var assemblyName = JITUtilities.GenerateAssemblyName(project.Name);
            // The compilation holds only the given files, so references to types in other project
            // files show up as errors.
            var compilation = GetCompilation(syntaxTrees, assemblyName, assembliesPath);

            var diagnostics = compilation.GetDiagnostics(ct);
            // Hidden diagnostics are filtered out here, so the Verbose branch of ToErrorSource is
            // not reached from this method.
            var errors = diagnostics
                .Where(d => d.Severity is DiagnosticSeverity.Error or DiagnosticSeverity.Warning or DiagnosticSeverity.Info)
                .Select(ToErrorSource)
                .ToList();

            return new ValueTask<IReadOnlyList<ErrorSource>>(errors);
        }

        private static ErrorSource ToErrorSource(Diagnostic diagnostic)
        {
            // Roslyn severities map to trace levels one to one; anything else, such as Hidden,
            // maps to Verbose.
            var traceLevel = diagnostic.Severity switch
            {
                DiagnosticSeverity.Error => TraceLevel.Error,
                DiagnosticSeverity.Warning => TraceLevel.Warning,
                DiagnosticSeverity.Info => TraceLevel.Info,
                _ => TraceLevel.Verbose
            };

            // Diagnostics without a source location, such as ones about references, carry no file
            // path and no position prefix.
            if (!diagnostic.Location.IsInSource)
            {
                return new ErrorSource(
                    diagnostic.GetMessage(null),
                    diagnostic.Id,
                    null,
                    null,
                    traceLevel);
            }

            var lineSpan = diagnostic.Location.GetLineSpan();
            var line = lineSpan.StartLinePosition.Line + 1;
            var column = lineSpan.StartLinePosition.Character + 1;
            return new ErrorSource(
                $"({line},{column}): {diagnostic.GetMessage(null)}",
                diagnostic.Id,
                null,
                lineSpan.Path,
                traceLevel);
        }

        // Fresh per call: a new output directory, never the cached assembly's path.
        private string CreateDesignTimeBuildCandidate(IWorkflowProject project)
        {
            // Only the path is computed; neither the GUID directory nor the file is created here.
            var designTimeBuildDirectory = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildDirectory(project.ProjectDirectory);
            var assemblyName = JITUtilities.GenerateAssemblyName(project.Name);
            var outputDir = _fileSystem.Path.Combine(designTimeBuildDirectory, Guid.NewGuid().ToString("N"));
            return _fileSystem.Path.Combine(outputDir, assemblyName + ".dll");
        }

        private CSharpCompilation GetCompilation(IEnumerable<SyntaxTree> trees, string assemblyName, IEnumerable<string> assemblyPaths)
        {
            // A reference that fails to load becomes null and is removed by the OfType filter, so
            // the compilation goes ahead with the remaining references.
            var references = assemblyPaths.Select(assemblyPath => {
                try
                {
                    return MetadataReferenceCache.Default.GetMetadata(assemblyPath);
                }
                catch (Exception ex)
                {
                    // Skip assemblies that no longer exist on disk or are otherwise invalid;
                    // the rest still provide enough references for diagnostics.
                    ex.Trace();
                    return null;
                }
            }).OfType<PortableExecutableReference>().ToList();

            // Output is a release-optimized library, and reference identities are compared by
            // DesktopAssemblyIdentityComparer's unification rules.
            var options = new CSharpCompilationOptions(
                outputKind: OutputKind.DynamicallyLinkedLibrary,
                optimizationLevel: OptimizationLevel.Release,
                metadataReferenceResolver: ExternalMetadataReferenceResolver.Default)
                .WithAssemblyIdentityComparer(DesktopAssemblyIdentityComparer.Default);

            return CSharpCompilation
                .Create(assemblyName)
                .WithOptions(options)
                .AddReferences(references)
                .AddSyntaxTrees(trees);
        }

        private async Task<string> CompileAsync(IWorkflowProject project, IEnumerable<string> assembliesPath, CancellationToken ct)
        {
            // The trace activity lives until the method returns and is only tagged and marked Ok
            // on a successful emit.
            using var scope = E2ETracing.Tracer.TraceActivity();
            var (trees, sourceHash) = _designTimeCodeBuilderService.GetSyntaxTrees(project.ProjectDirectory, project.Name);
            // Without syntax trees nothing is created on disk and null is returned.
            if (trees == null) return null;
            var designTimeBuildDirectory = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildDirectory(project.ProjectDirectory);
            // CreateDirectory does nothing when the directory already exists.
            _fileSystem.Directory.CreateDirectory(designTimeBuildDirectory);

            // A unique output directory per build, so an existing DLL is never overwritten.
            var outputDir = _fileSystem.Path.Combine(designTimeBuildDirectory, Guid.NewGuid().ToString("N"));
            _fileSystem.Directory.CreateDirectory(outputDir);
            var assemblyName = JITUtilities.GenerateAssemblyName(project.Name);
            var path = _fileSystem.Path.Combine(outputDir, assemblyName + ".dll");
            // The file is created before emitting; when the emit fails it stays at this path and
            // null is returned.
            using var stream = _fileSystem.File.Create(path, 4096, FileOptions.SequentialScan);

            var result = GetCompilation(trees.Select(t => t.SyntaxTree), assemblyName, assembliesPath).Emit(stream, cancellationToken: ct);
            // Bytes is the length of the emitted stream after the emit finishes.
            if (result.Success && scope.Activity != null)
                scope.Activity.SetTag("Bytes", stream.Length).SetTag("AssemblyName", assemblyName).SetStatus(ActivityStatusCode.Ok);

            if (result.Success)
            {
                // Path.Combine with a single argument returns it unchanged, so the metadata stores
                // the path relative to the project directory, while the absolute path is returned.
                var assemblyRelativePath = _fileSystem.Path.Combine(path.GetPathRelativeTo(project.ProjectDirectory));
                UpdateCacheMetadata(project, assemblyRelativePath, sourceHash);
                return path;
            }

            return null;
        }

        /// <summary>
        /// Any failure here is traced and not rethrown, so a successful compile still returns its
        /// path even if the metadata is not written.
        /// </summary>
        private void UpdateCacheMetadata(IWorkflowProject wfModel, string assemblyRelativePath, int? sourceHash)
        {
            try
            {
                var designTimeBuildDirectory = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildDirectory(wfModel.ProjectDirectory);
                var metaDataPath = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildCacheFile(wfModel.ProjectDirectory);
                // A directory with the metadata file's name would make WriteAllText fail, so it is
                // removed first, with its contents.
                if (_fileSystem.Directory.Exists(metaDataPath))
                {
                    _fileSystem.Directory.Delete(metaDataPath, recursive: true);
                }

                var metadata = new DesignTimeAssemblyInfo
                {
                    DesignSourceCodeHash = sourceHash ?? 0,
                    RelativeFileName = assemblyRelativePath,
                    Packages = wfModel.ReferencedPackages
                        .Select(d => JITUtilities.DesignTimeMetadataDependency(d))
                        .OrderBy(d => d)
                        .ToArray()
                };

                _fileSystem.Directory.CreateDirectory(designTimeBuildDirectory);
                // WriteAllText replaces any earlier metadata file.
                _fileSystem.File.WriteAllText(metaDataPath, JsonConvert.SerializeObject(metadata));
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }

        /// <summary>
        /// Keeps the runtime's trusted platform assemblies whose file names appear in the Windows
        /// platform file list; IntersectBy also keeps only the first assembly for each file name.
        /// </summary>
        private static IEnumerable<string> GetFrameworkAssemblies() =>
            AssemblyUtils.GetTrustedPlatformAssemblies()
                .IntersectBy(UiPath.NuGet.Utils.GetPlatformFiles(TargetFramework.Windows), Path.GetFileName);
    }
}
