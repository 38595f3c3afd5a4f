using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Frameworks;
using UiPath.Shared;

namespace UiPath.NuGet
{
    /// <summary>
    /// What to restore: the dependencies of one project, for its framework, from the given feeds,
    /// into <see cref="DestinationFolder"/> (a folder laid out as NuGet's global packages folder).
    /// </summary>
    public class InstallPackageCommand
    {
        public InstallPackageCommand(TargetFramework targetFramework, string name, string projectFolder, IEnumerable<PackageSource> sources, IEnumerable<Package> dependencies)
        {
            TargetFramework = targetFramework;
            Name = name;
            ProjectFolder = projectFolder;
            Sources = sources?.ToArray() ?? new PackageSource[0];
            Dependencies = dependencies?.ToArray() ?? new Package[0];
        }

        public TargetFramework TargetFramework { get; }

        public string Name { get; }

        /// <summary>
        /// Where the list of all resolved dependencies (AllDependencies.json) is written.
        /// </summary>
        public string ProjectFolder { get; }

        public IReadOnlyCollection<PackageSource> Sources { get; }

        public IReadOnlyCollection<Package> Dependencies { get; }

        public NuGetFramework NuGetTargetFramework => TargetFramework.GetNuGetFramework();

        /// <summary>
        /// Packages are restored for any runtime.
        /// </summary>
        public string RuntimeIdentifier => null;

        public string DestinationFolder { get; set; }

        public CancellationToken CancellationToken { get; set; }

        public ILogger Logger { get; set; }
    }
}

namespace UiPath.NuGet.UiPathUtils
{
    /// <summary>
    /// A restore that also uses the feeds of the machine's NuGet configuration, and by default
    /// restores into the global packages folder that configuration names.
    /// </summary>
    public class ConfigurationInstallPackageCommand : InstallPackageCommand
    {
        public ConfigurationInstallPackageCommand(TargetFramework targetFramework, string name, string projectFolder, IEnumerable<PackageSource> sources,
            IEnumerable<Package> dependencies, bool includeConfiguredSources = true, bool scnCompatCheck = false)
            : base(targetFramework, name, projectFolder, GetSources(sources, includeConfiguredSources), dependencies)
        {
            IncludeConfiguredSources = includeConfiguredSources;
            ScnCompatCheck = scnCompatCheck;
            DestinationFolder = SettingsUtility.GetGlobalPackagesFolder(Settings.LoadDefaultSettings(null));
        }

        public bool IncludeConfiguredSources { get; }

        public bool ScnCompatCheck { get; }

        private static IEnumerable<PackageSource> GetSources(IEnumerable<PackageSource> sources, bool includeConfiguredSources)
        {
            var given = sources ?? Enumerable.Empty<PackageSource>();
            if (!includeConfiguredSources)
                return given;
            var configured = new PackageSourceProvider(Settings.LoadDefaultSettings(null)).LoadPackageSources().Where(s => s.IsEnabled);
            return given.Concat(configured).GroupBy(s => s.Source).Select(g => g.First());
        }
    }
}
