/*
 * Collects the assembly file paths a project can use: the assemblies of its referenced packages
 * and, once a reader is registered, its local fixed and local collectible assemblies. Composite
 * source flags are first widened into these three basic sources. The matching paths are then
 * pooled, and when several paths share a file name, only the one with the highest file version is
 * kept. The result is sorted by path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Project;
using UiPath.Project.Interfaces;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.Workflow.Shared.Project.Services
{
    public sealed class WorkflowProjectAssemblyEnumerator
    {
        /// <summary>
        /// Stays null until RegisterLocalAssemblyReader is called; until then the local sources add
        /// nothing instead of failing.
        /// </summary>
        ILocalAssembliesReader? _localAssembliesReader;

        public WorkflowProjectAssemblyEnumerator()
        {
        }

        public void RegisterLocalAssemblyReader(ILocalAssembliesReader localAssembliesReader)
        {
            _localAssembliesReader = localAssembliesReader;
        }

        public IReadOnlyCollection<string> GetAssemblies(IWorkflowProject project, AssemblySource sources)
        {
            // All and AllFixed are handled by calling this method again with the basic flags they
            // stand for.
            if (sources.HasFlag(AssemblySource.All))
                return GetAssemblies(project, AssemblySource.Nuget | AssemblySource.LocalFixed | AssemblySource.LocalCollectible);

            if (sources.HasFlag(AssemblySource.AllFixed))
                return GetAssemblies(project, AssemblySource.Nuget | AssemblySource.LocalFixed);

            // The remaining composite flags are widened in place; for example, Dependencies adds
            // Nuget, and Local adds both local kinds.
            if (sources.HasFlag(AssemblySource.Dependencies))
                sources |= AssemblySource.Nuget;

            if (sources.HasFlag(AssemblySource.LocalProjectDependencies))
                sources |= AssemblySource.Nuget | AssemblySource.LocalFixed;

            if (sources.HasFlag(AssemblySource.Local))
                sources |= AssemblySource.LocalFixed | AssemblySource.LocalCollectible;

            // The sources are chained lazily and read only when the paths are grouped below; a
            // null reader result counts as empty.
            var paths = Array.Empty<string>().AsEnumerable();

            if (sources.HasFlag(AssemblySource.Nuget))
                paths = paths.Concat(GetAssembliesFromPackages(project.ReferencedPackages));

            if (sources.HasFlag(AssemblySource.LocalFixed))
                paths = paths.Concat(_localAssembliesReader?.GetLocalFixedAssemblies(project) ?? Array.Empty<string>());

            if (sources.HasFlag(AssemblySource.LocalCollectible))
                paths = paths.Concat(_localAssembliesReader?.GetLocalCollectibleAssemblies(project) ?? Array.Empty<string>());

            // Empty paths are dropped. Grouping by short file name means that the same assembly
            // found both in a package and locally ends up as a single entry.
            var assemblies = paths.Where(path => !string.IsNullOrEmpty(path)).Select(path => new AssemblyInfo(path))
                .GroupBy(info => info.FileName);

            return assemblies.Select(GetNewestAssembly).Select(info => info.FilePath).OrderBy(s => s).ToList();

            // A single entry is returned without reading its version. With duplicates, the highest
            // version wins: for Foo.dll at 1.2 and at 1.10, the 1.10 copy is kept, because Version
            // compares each part as a number.
            AssemblyInfo GetNewestAssembly(IGrouping<string, AssemblyInfo> @group)
                => group.Count() != 1
                        ? @group.OrderByDescending(g => g.Version).First()
                        : group.First();
        }

        /// <summary>
        /// Removes paths listed by more than one package.
        /// </summary>
        static List<string> GetAssembliesFromPackages(IEnumerable<ProjectPackage> packages)
            => packages.SelectMany(pa => pa.Assemblies).Distinct().ToList();

        sealed class AssemblyInfo
        {
            Version? _version;

            public AssemblyInfo(string filePath)
            {
                FilePath = filePath;
                FileName = filePath.GetShortFileName();
            }

            public string FilePath { get; }

            public string FileName { get; private set; }

            /// <summary>
            /// Read lazily and cached, so a file's version is read only when its name appears more
            /// than once, and at most once per file.
            /// </summary>
            public Version Version
            {
                get
                {
                    if (_version == null)
                        _version = GetVersion();
                    return _version;
                }
            }

            /// <summary>
            /// A null path, a missing file version, or any read or parse error gives version 0.0,
            /// so that file loses to any duplicate that has a version. The error is traced, not
            /// thrown.
            /// </summary>
            Version GetVersion()
            {
                try
                {
                    if (FilePath == null)
                        return new Version();
                    var version = FileVersionInfo.GetVersionInfo(FilePath).FileVersion;
                    if (version == null)
                        return new Version();
                    return Version.Parse(version);
                }
                catch (Exception e)
                {
                    e.Trace();
                    return new Version();
                }
            }
        }
    }
}
