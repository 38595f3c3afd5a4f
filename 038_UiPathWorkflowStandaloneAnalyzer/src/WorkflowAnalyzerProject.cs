/*
 * Turns a project.json path into the work item the analyzer runs on. LoadProject reads the project
 * and rejects an incompatible target OS. It then restores packages, overlays platform design-time
 * assemblies and computes each direct dependency's transitive assembly set. Next it feeds a
 * detached project model and repairs generated assemblies, pushing each assembly batch into the
 * local context as it becomes available. The per-dependency assembly map is kept in a field that
 * GetProjectWorkItem reads, so that method expects LoadProject to have filled it first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Args;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Project.Utilities;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Analyzer;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.JitAssemblyCompiler;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.Platform.PackageInfo.Services;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Project;
using UiPath.Studio.Workflow.Shared.Project.ProjectTypes;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;
using Package = UiPath.NuGet.Package;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal sealed partial class WorkflowAnalyzerProject : IWorkflowAnalyzerProject
{
    private readonly IWorkflowProjectRepository _workflowProjectRepository;
    private readonly IProjectRestoreService _projectRestoreService;
    private readonly IWebServiceManager _webServiceManager;
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Keyed by direct dependency id; replaced on each LoadProject call and read when package
    /// references are built.
    /// </summary>
    private IDictionary<string, ProjectPackage> _packagesWithDependencies;
    private readonly IGeneratedAssembliesRepairService _generatedAssembliesRepairService;
    private readonly IPlaformPackageInfoService _platformPackageInfoService;
    /// <summary>
    /// Defaults to null, but LoadProject calls it to build the detached model that receives
    /// references and drives assembly repair.
    /// </summary>
    private readonly Func<IWorkflowProject, DetachedProjectModel> _detachedProjectModelFactory;

    public WorkflowAnalyzerProject(IWorkflowProjectRepository workflowProjectRepository,
        IProjectRestoreService projectRestoreService, IWebServiceManager webServiceManager, IFileSystem fileSystem,
        IGeneratedAssembliesRepairService generatedAssembliesRepairService,
        IPlaformPackageInfoService platformPackageInfoService, Func<IWorkflowProject, DetachedProjectModel> detachedProjectModelFactory = null)
    {
        _workflowProjectRepository = workflowProjectRepository;
        _projectRestoreService = projectRestoreService;
        _webServiceManager = webServiceManager;
        _fileSystem = fileSystem;
        _detachedProjectModelFactory = detachedProjectModelFactory;
        _generatedAssembliesRepairService = generatedAssembliesRepairService;
        _platformPackageInfoService = platformPackageInfoService;
    }

    public async Task<(ProjectWorkItem, string[])> LoadProject(string projectJsonPath,
        PackageRestoreContext packageRestoreContext, AnalyzerAction action, Local.ILocalAnalyzerContext context)
    {
        // When Project is null the validator below receives a null target framework.
        var workflowProject = (await _workflowProjectRepository.Read(projectJsonPath)).Project;
        
        if (!ProjectCompatibilityValidator.IsProjectOSCompatible(workflowProject?.TargetFramework, out var error))
        {
            throw error;
        }

        // Restore runs as a traced activity, inside a suppression scope opened for LoadProject,
        // and is given no cancellation token.
        var restoreResult = await Packaging.E2ETracing.E2ETracing.Tracer.TraceActivity<ProjectRestoreResult>("RestoreService.Restore", async _ =>
        {
            using (Packaging.E2ETracing.SuppressTracing.Suppress("LoadProject"))
            {
                return await _projectRestoreService.Restore(workflowProject, packageRestoreContext, CancellationToken.None);
            }
        });
            
        // Platform files replace restored files of the same name, so the context and the model get
        // the design-time versions.
        var assemblies = UpdateWithPlatformAssemblies(restoreResult, workflowProject.TargetFramework);
        context.AddAssemblies(assemblies.ToArray());
        
        // Must be set before GetProjectWorkItem runs at the end, because it indexes this map for
        // every dependency.
        _packagesWithDependencies = GetPackagesWithDependencies(workflowProject.Dependencies, restoreResult);

        // The model gets the merged assemblies, every direct package with its transitive
        // assemblies, and the restored packages before repair reads it.
        var detachedProjectModel = _detachedProjectModelFactory(workflowProject);
        detachedProjectModel.SetAdditionalReferencedAssemblies(assemblies);
        detachedProjectModel.InternalProject.SetReferencedPackages(_packagesWithDependencies.Values);
        detachedProjectModel.UpdateReferencePackages(restoreResult.Packages);
        
        // Progress messages are discarded; repaired assemblies go into the context and are
        // appended after the others, with no duplicate removal.
        var repairedAssemblies = await _generatedAssembliesRepairService.RepairAllAssemblies(detachedProjectModel.InternalProject, new Progress<string>(), CancellationToken.None);
        context.AddAssemblies(repairedAssemblies.ToArray());
        assemblies = new[] { assemblies, repairedAssemblies }.SelectMany(i => i).ToList();

        return (GetProjectWorkItem(restoreResult, workflowProject, action), assemblies.ToArray());
    }

    /// <summary>
    /// Wraps each restored package as a ProjectPackage so the platform service can pick design-time
    /// packages for the framework, then merges their files into the restored list by file name,
    /// ignoring case. Example: restored [lib/Foo.dll, lib/Bar.dll] plus platform file plat/foo.dll
    /// gives [plat/foo.dll, lib/Bar.dll]; a platform file with no match is appended.
    /// </summary>
    private IReadOnlyCollection<string> UpdateWithPlatformAssemblies(ProjectRestoreResult result, TargetFramework targetFramework)
    {
        var designTimePackages = result.Packages
            .Select(p => new ProjectPackage(p.Package.Id, p.Package.Version, p.Assemblies, RuntimeBehavior.Default))
            .ToList();
        var platformPackageInfos = _platformPackageInfoService.GetDesignTimePackages(targetFramework, designTimePackages);
        var allAssemblies = result.Assemblies.ToList();

        foreach (var assembly in platformPackageInfos.SelectMany(a => a.Files))
        {
            // Only the first restored entry with that file name is replaced.
            var index = allAssemblies.FindIndex(a => Path.GetFileName(a).Equals(Path.GetFileName(assembly), StringComparison.CurrentCultureIgnoreCase));
            if (index >= 0)
            {
                allAssemblies[index] = assembly;
            }
            else
            {
                allAssemblies.Add(assembly);
            }
        }
        
        return allAssemblies;
    }

    /// <summary>
    /// Builds, for each direct dependency, the union of its own assemblies and those of every
    /// dependency reachable from it. Dependencies are processed in parallel, hence the concurrent
    /// dictionary; if an id appears twice, which entry remains depends on thread timing.
    /// </summary>
    private static ConcurrentDictionary<string, ProjectPackage> GetPackagesWithDependencies(
        IEnumerable<Package> dependencies, ProjectRestoreResult restoreResult)
    {
        var result =
            new ConcurrentDictionary<string, ProjectPackage>();
        
        Parallel.ForEach(dependencies, dependency =>
        {
            var package = restoreResult.TryGetExtendedPackage(dependency.Id);
            // Without dependency or assembly data from the restore the package still gets an
            // entry, with no assemblies, so later lookups by id find it.
            if (package.Dependencies is null || package.Assemblies is null)
            {
                result[dependency.Id] = new ProjectPackage(dependency.Id, dependency.Version, Array.Empty<string>(),
                    RuntimeBehavior.Default);
                return;
            }

            // Edges whose version is null are dropped here and at every deeper level.
            var validDependencies = package.Dependencies.Where(ed => ed.Version is not null);
            var directAssemblies = package.Assemblies;

            // Example: A depends on B and B on C; validDependencies is [B], the recursive part
            // yields [C], so indirectDependencies is [B, C]. Take(0) supplies an empty sequence of
            // the right type when a package lists no dependencies. A package reached by two paths
            // appears twice, which Distinct below absorbs for assemblies.
            var indirectDependencies = validDependencies.Concat(validDependencies.SelectManyRecursive(d =>
                restoreResult.TryGetExtendedPackage(d.Id).Dependencies?.Where(ed => ed.Version is not null) ?? validDependencies.Take(0))).ToArray();
            var indirectAssemblies =
                indirectDependencies.SelectMany(d => restoreResult.TryGetExtendedPackage(d.Id).Assemblies ?? Enumerable.Empty<string>()).ToList();
            
            result[dependency.Id] = new ProjectPackage(dependency.Id, dependency.Version,
                directAssemblies.Concat(indirectAssemblies).Distinct().ToArray(), RuntimeBehavior.Default);
        });

        return result;
    }

    /// <summary>
    /// Maps the two action flags onto run-type flags; with neither flag set it returns the zero
    /// value, never null.
    /// </summary>
    private static AnalyzerRunTypes? GetAnalyzerRunType(AnalyzerAction action)
    {
        AnalyzerRunTypes analyzerRunType = default;
        if (action.HasFlag(AnalyzerAction.Analyze))
        {
            analyzerRunType |= AnalyzerRunTypes.Analyze;
        }

        if (action.HasFlag(AnalyzerAction.Metadata))
        {
            analyzerRunType |= AnalyzerRunTypes.Metadata;
        }

        return analyzerRunType;
    }

    /// <summary>
    /// Collects the project's .xaml files, package and web-service references, disabled and ignored
    /// files, entry points and settings into one work item. Package assemblies come from the map
    /// LoadProject fills, so this must run after it.
    /// </summary>
    public ProjectWorkItem GetProjectWorkItem(ProjectRestoreResult projectRestoreResult, IWorkflowProject workflowProject,
        AnalyzerAction action)
    {
        // The extension match ignores case, so Main.XAML counts too.
        var workItems = workflowProject
            .GetProjectFiles(new FileSystemServiceAdapter(_fileSystem))
            .Where(p => _fileSystem.Path.GetExtension(p).Equals(".xaml", StringComparison.OrdinalIgnoreCase))
            .Select(fi => new WorkItem { Path = fi }).ToArray();

        // Root for the recursive .cs search below; it is taken from the project file path, not
        // from ProjectDirectory.
        var projectDirectory = _fileSystem.Path.GetDirectoryName(workflowProject.FilePath);

        var packageReferences = workflowProject.Dependencies?.Select(p =>
                new PackageReference
                {
                    Name = p.Id,
                    Version = p.Version,
                    Assemblies = _packagesWithDependencies[p.Id]?.Assemblies ?? Array.Empty<string>()
                })
            .ToArray();

        // Each web service contributes one assembly, the path the web service manager reports
        // under the project's local data directory.
        var webServiceReferences = workflowProject.WebServices?.Select(pws =>
            new AnalyzerWebServiceReference
            {
                Name = pws.Namespace,
                WebDocumentUri = pws.WebDocumentUri,
                Assemblies = new[] { _webServiceManager.GetGeneratedAssemblyPath(pws, workflowProject.LocalDataDirectory) }
            }).ToArray();

        // The set below holds test cases whose editing status is Disabled, together
        // with ignored files and private library workflows. File names compare without regard to
        // case.
        var allTestCaseFiles = workflowProject.DesignOptions?.FileInfoCollection.OfType<TestCaseFileInfo>();
        var disableIt = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        
        if(allTestCaseFiles is not null)
        {
            foreach (var tc in allTestCaseFiles)
            {
                if (tc.EditingStatus == EditingStatus.Disabled)
                {
                    disableIt.Add(tc.FileName);
                }
            }
        }
        
        // Ignored files and private library workflows also go into the disabled set; with no
        // design options this starts empty.
        var ignoredFiles = workflowProject.DesignOptions?.ProcessOptions.IgnoredFiles ?? [];
        if (workflowProject.DesignOptions?.LibraryOptions.PrivateWorkflows is {} privateWorkflows)
        {
            ignoredFiles.UnionWith(privateWorkflows);
        }

        if (ignoredFiles is not null)
        {
            foreach (var ifile in ignoredFiles)
            {
                disableIt.Add(ifile);
            }
        }

        var objectBrowserContextSafe = GetObjectBrowserContextSafe(packageReferences, projectRestoreResult);
        // Main is resolved against the project directory; with no Main there is no single entry
        // point.
        string mainPath = workflowProject.Main is null ? null : Path.Combine(workflowProject.ProjectDirectory, workflowProject.Main);
        // Without explicit EntryPoints the set is just Main, or empty. IgnoredFiles and
        // SkippedFiles share one set. TestCases lists every test case whatever its status. .cs
        // files are collected from all subdirectories, except for Portable projects, which get an
        // empty set.
        return new ProjectWorkItem()
        {
            Directory = workflowProject.ProjectDirectory,
            Path = workflowProject.FilePath,
            EntryPoint = mainPath,
            EntryPoints = workflowProject.EntryPoints == null
                ? mainPath != null ? [mainPath] : []
                : workflowProject.EntryPoints?.Select(s => s.FilePath).ToHashSet(StringComparer.OrdinalIgnoreCase),
            Files = workItems,
            RunType = GetAnalyzerRunType(action),
            PackageReferences = packageReferences,
            WebServices = webServiceReferences,
            ProjectOutputType = workflowProject.DesignOptions.OutputType.ToString(),
            ExpressionLanguage = workflowProject.ExpressionLanguage.ToString(),
            ProjectProfileType = workflowProject.DesignOptions.ProjectProfile.ToString(),
            RequiresUserInteraction = workflowProject.RuntimeOptions.RequiresUserInteraction,
            DisplayName = workflowProject.Name,
            AutomationHubIdeaUrl = workflowProject.AutomationHubIdeaUrl,
            ObjectBrowserContext = objectBrowserContextSafe,
            SupportsPersistence = workflowProject.RuntimeOptions.SupportsPersistence,
            HasModernBehavior = (workflowProject.DesignOptions?.ModernBehavior).GetValueOrDefault(),
            IgnoredFiles = disableIt,
            SkippedFiles = disableIt,
            TestCases = allTestCaseFiles?.Select(tc => tc.FileName).ToHashSet(StringComparer.OrdinalIgnoreCase) ??
                        (IReadOnlyCollection<string>)Array.Empty<string>(),
            CodeSourceFiles = workflowProject.TargetFramework != TargetFramework.Portable
                ? _fileSystem.Directory.GetFiles(projectDirectory, "*.cs", SearchOption.AllDirectories)
                    .ToHashSet() : new HashSet<string>(),
            TargetFramework = workflowProject.TargetFramework
        };
    }
}
