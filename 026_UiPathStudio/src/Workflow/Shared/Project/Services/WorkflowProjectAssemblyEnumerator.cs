/*
 * Collects the assembly paths a workflow project needs: package assemblies, local entity and web
 * service assemblies, and generated assemblies, according to the requested sources. Composite
 * sources expand into their parts through recursion. The selected lists are then concatenated,
 * empty paths are dropped, and duplicates that share a short file name collapse to the highest
 * file version. The nested AssemblyInfo reads that version lazily from disk and falls back to an
 * empty version on error. The result is a sorted list of full paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration;

namespace UiPath.Studio.Workflow.Shared.Project.Services;

internal sealed class WorkflowProjectAssemblyEnumerator
{
    private readonly IGeneratedAssembliesShellService _generatedAssembliesShellService;
    private readonly ILocalEntitiesService _localEntitiesService;
    private readonly IWebServiceFileManager _webServiceFileManager;

    public WorkflowProjectAssemblyEnumerator(
        ILocalEntitiesService localEntitiesService,
        IWebServiceFileManager webServiceFileManager,
        IGeneratedAssembliesShellService generatedAssembliesShellService)
    {
        _localEntitiesService = localEntitiesService;
        _webServiceFileManager = webServiceFileManager;
        _generatedAssembliesShellService = generatedAssembliesShellService;
    }

    /// <summary>
    /// With no sources, result stays empty and an empty list is returned. When All and
    /// AllWithoutDlls are both passed, All takes precedence because its check runs first, and the
    /// recursive call forwards only basic sources.
    /// </summary>
    public IReadOnlyCollection<string> GetAssemblies(
        IWorkflowProjectModel project,
        params AssemblySource[] sources)
    {
        // All = FromPackages | ReferencesAssemblies | GeneratedAssemblies
        if (sources.Contains(AssemblySource.All))
        {
            return GetAssemblies(project, AssemblySource.FromPackages, AssemblySource.ReferencesAssemblies, AssemblySource.GeneratedAssemblies);
        }

        // AllWithoutDlls = FromPackages | ReferencesAssemblies
        if (sources.Contains(AssemblySource.AllWithoutDlls))
        {
            return GetAssemblies(project, AssemblySource.FromPackages, AssemblySource.ReferencesAssemblies);
        }

        // Starts from an empty sequence so that each selected source can be appended with Concat
        // without null checks.
        var result = Enumerable.Empty<string>();

        // FromPackages
        if (sources.Contains(AssemblySource.FromPackages))
        {
            result = result.Concat(GetAssembliesFromPackages(project.ReferencedPackages));
        }

        // ReferencesWebServices | ReferencesEntities
        if (sources.Contains(AssemblySource.ReferencesAssemblies))
        {
            result = result.Concat(_localEntitiesService.GetAssemblies(project))
                .Concat(GetAssembliesFromWebServices(project));
        }

        // GeneratedAssemblies
        if (sources.Contains(AssemblySource.GeneratedAssemblies))
        {
            result = result.Concat(_generatedAssembliesShellService.GetAssemblies(project));
        }

        return result
            .Where(path => !string.IsNullOrEmpty(path))
            .Select(path => new AssemblyInfo(path))
            .GroupBy(info => info.FileName)
            .Select(group => group.Count() == 1 ? group.First() : group.OrderByDescending(g => g.Version).First())
            .Select(info => info.FilePath)
            .OrderBy(s => s)
            .ToList();
    }

    private static List<string> GetAssembliesFromPackages(IEnumerable<ProjectPackage> packages)
    {
        // Flattens the assemblies of every package and removes exact duplicate paths. The same
        // file under different paths stays until the grouping step.
        return packages.SelectMany(pa => pa.Assemblies).Distinct().ToList();
    }

    private IEnumerable<string> GetAssembliesFromWebServices(IWorkflowProjectModel project)
    {
        // Converts each referenced web service and asks the file manager for its generated
        // assembly path under the project's local data directory, then removes duplicate paths.
        return project.ReferencedWebServices
            .Select(ws => ws.ToProjectWebService())
            .Select(s => _webServiceFileManager.GetGeneratedAssemblyPath((IProjectWebService)s,
                project.LocalDataDirectory))
            .Distinct();
    }

    private sealed class AssemblyInfo
    {
        /// <summary>
        /// Cached parsed version; it stays null until the first read.
        /// </summary>
        private Version _version;
        public AssemblyInfo(string filePath)
        {
            FilePath = filePath;
            FileName = FilePath.GetShortFileName();
        }

        /// <summary>
        /// Gets the file name of this assembly without its version or extension.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the full path of this assembly
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// Gets the file version of this assembly (if available).
        /// </summary>
        public Version Version
        {
            get
            {
                // GetVersion never returns null, so this branch runs once, and each file is read
                // at most once per AssemblyInfo.
                if (_version == null)
                {
                    _version = GetVersion();
                }
                return _version;
            }
        }

        private Version GetVersion()
        {
            try
            {
                if (FilePath == null)
                    return new Version();

                var versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(FilePath);

                if (versionInfo.FileVersion == null)
                    return new Version();

                // Version.Parse throws on strings it cannot parse. The catch then yields version
                // 0.0, so that file loses any version comparison.
                return Version.Parse(versionInfo.FileVersion);
            }
            catch (Exception e)
            {
                UiPath.Shared.ExceptionMethods.Trace(e);
                return new Version();
            }
        }
    }
}
