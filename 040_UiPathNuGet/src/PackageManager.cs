/*
 * InstallPackages runs InstallCore, then reads the assemblies and packages back out of the lock
 * file it returns. InstallCore works in two phases: a queue-driven resolution settles a version
 * and feed for every id, direct or transitive, and only after that does a pass download, extract
 * and record each chosen package. The local functions Require and FindLowestAsync share the
 * method's dictionaries, queue, feeds and source cache. Ids no feed can supply are logged as
 * NU1101 errors, yet the rest are still extracted and listed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NuGet.Commands;
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Frameworks;
using NuGet.LibraryModel;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Packaging.Signing;
using NuGet.ProjectModel;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;
using NuGet.Versioning;

namespace UiPath.NuGet
{
    /// <summary>
    /// Restores a project's dependencies from local folder and http feeds. Each dependency takes the
    /// lowest version its range allows, raised only as far as another package requires; the
    /// packages are extracted into the command's destination folder, and the resolved graph is
    /// written to AllDependencies.json in the project folder.
    /// </summary>
    public class PackageManager : IPackageManager
    {
        /// <summary>
        /// Written under the command's ProjectFolder, and only when that folder is set.
        /// </summary>
        public const string AllDependenciesFileName = "AllDependencies.json";

        /// <summary>
        /// Cancellation and feed or extraction failures propagate as exceptions; only unresolved
        /// packages are reported through Success.
        /// </summary>
        public async Task<InstallPackagesResult> InstallPackages(InstallPackageCommand command)
        {
            var result = await InstallCore(command);
            return new InstallPackagesResult(GetAssemblies(command, result.LockFile), GetPackages(command, result.LockFile), command.DestinationFolder, result.Success);
        }

        protected async Task<RestoreResult> InstallCore(InstallPackageCommand command)
        {
            var logger = command.Logger ?? NullLogger.Instance;
            var ct = command.CancellationToken;
            var framework = command.NuGetTargetFramework;
            var messages = new List<IAssetsLogMessage>();
            var unresolved = new List<LibraryRange>();

            using var cache = new SourceCacheContext();
            var finders = new List<FindPackageByIdResource>();
            // One lookup resource per source, in the command's order; that order breaks ties in
            // FindLowestAsync.
            foreach (var source in command.Sources)
                finders.Add(await Repository.Factory.GetCoreV3(source).GetResourceAsync<FindPackageByIdResource>(ct));

            // id -> the ranges asked for it, the version chosen and the feed that has it
            var ranges = new Dictionary<string, List<VersionRange>>(StringComparer.OrdinalIgnoreCase);
            var chosen = new Dictionary<string, (NuGetVersion Version, FindPackageByIdResource Finder)>(StringComparer.OrdinalIgnoreCase);
            var dependencies = new Dictionary<string, IReadOnlyList<PackageDependency>>(StringComparer.OrdinalIgnoreCase);
            var pending = new Queue<string>();

            // A version string parses as a range, so "1.2.0" means at least 1.2.0; a null, empty
            // or unparsable version allows any version.
            foreach (var dependency in command.Dependencies)
                Require(dependency.Id, VersionRange.TryParse(dependency.Version ?? string.Empty, out var range) ? range : VersionRange.All);

            while (pending.Count > 0)
            {
                ct.ThrowIfCancellationRequested();
                var id = pending.Dequeue();
                // Resolves against every range asked for this id so far; ranges are never removed,
                // even when the version that asked for one is later replaced.
                var best = await FindLowestAsync(id, ranges[id]);
                // Reached only when no feed lists a version satisfying even one of the id's
                // ranges.
                if (best.Version == null)
                {
                    // Drops any version chosen earlier, so the id is left out of extraction and of
                    // the lock file.
                    chosen.Remove(id);
                    var range = ranges[id].Last();
                    unresolved.Add(new LibraryRange(id, range, LibraryDependencyTarget.Package));
                    messages.Add(new AssetsLogMessage(LogLevel.Error, NuGetLogCode.NU1101, $"Unable to find package {id} {range.PrettyPrint()}."));
                    continue;
                }
                // A repeat queue entry, or a re-resolution that lands on the same version, is not
                // expanded again; this is what lets the loop end.
                if (chosen.TryGetValue(id, out var current) && current.Version == best.Version)
                    continue;
                chosen[id] = best;

                var info = await best.Finder.GetDependencyInfoAsync(id, best.Version, cache, logger, ct);
                // Takes the dependency group whose framework is nearest the target; with no
                // compatible group the package has no dependencies.
                var group = NuGetFrameworkUtility.GetNearest(info?.DependencyGroups ?? Enumerable.Empty<PackageDependencyGroup>(), framework, g => g.TargetFramework);
                var packageDependencies = group?.Packages.ToList() ?? new List<PackageDependency>();
                dependencies[id] = packageDependencies;
                foreach (var dependency in packageDependencies)
                    Require(dependency.Id, dependency.VersionRange ?? VersionRange.All);
            }

            Directory.CreateDirectory(command.DestinationFolder);
            var destination = new VersionFolderPathResolver(command.DestinationFolder);
            var settings = Settings.LoadDefaultSettings(null);
            var extractionContext = new PackageExtractionContext(PackageSaveMode.Defaultv3, XmlDocFileSaveMode.None, ClientPolicyContext.GetClientPolicy(settings, logger), logger);
            var target = new LockFileTarget { TargetFramework = framework, RuntimeIdentifier = command.RuntimeIdentifier };
            var lockFile = new LockFile { Version = LockFileFormat.Version, Targets = new List<LockFileTarget> { target } };

            // Sorted by id, ignoring case, so the lock file lists packages in the same order on
            // every run.
            foreach (var (id, (version, finder)) in chosen.OrderBy(c => c.Key, StringComparer.OrdinalIgnoreCase))
            {
                var identity = new PackageIdentity(id, version);
                var installPath = destination.GetInstallPath(id, version);
                // A package already extracted into the destination, as marked by its
                // .nupkg.metadata file, is not downloaded again.
                if (!File.Exists(destination.GetNupkgMetadataPath(id, version)))
                {
                    using var downloader = await finder.GetPackageDownloaderAsync(identity, cache, logger, ct);
                    await PackageExtractor.InstallFromSourceAsync(identity, downloader, destination, extractionContext, ct);
                }

                using var reader = new PackageFolderReader(installPath);
                // The lib group nearest the target framework; only its .dll entries count, and
                // their paths stay relative to the package folder, for example lib/net6.0/A.dll.
                var libItems = NuGetFrameworkUtility.GetNearest(reader.GetLibItems(), framework, g => g.TargetFramework);
                var runtimeAssemblies = libItems?.Items.Where(i => i.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)).Select(i => new LockFileItem(i)).ToList() ?? new List<LockFileItem>();
                // The name comes from the package's own nuspec, so its case can differ from the
                // requested id; every chosen id has a dependencies entry, set when it was chosen.
                target.Libraries.Add(new LockFileTargetLibrary
                {
                    Name = reader.GetIdentity().Id,
                    Version = version,
                    Type = LibraryType.Package,
                    Dependencies = dependencies[id].ToList(),
                    RuntimeAssemblies = runtimeAssemblies,
                    CompileTimeAssemblies = runtimeAssemblies,
                });
                // Path is the package folder relative to the destination, written with forward
                // slashes.
                lockFile.Libraries.Add(new LockFileLibrary
                {
                    Name = reader.GetIdentity().Id,
                    Version = version,
                    Type = LibraryType.Package,
                    Path = destination.GetPackageDirectory(id, version).Replace('\\', '/'),
                    Files = reader.GetFiles().ToList(),
                });
            }

            if (!string.IsNullOrEmpty(command.ProjectFolder))
            {
                Directory.CreateDirectory(command.ProjectFolder);
                new LockFileFormat().Write(Path.Combine(command.ProjectFolder, AllDependenciesFileName), lockFile);
            }
            foreach (var message in messages)
                logger.LogError(message.Message);

            return new RestoreResult(unresolved.Count == 0, lockFile, messages, unresolved);

            // Example: A is chosen at 1.0 for "at least 1.0"; B then requires A at least 1.5,
            // which 1.0 does not satisfy, so A is queued and FindLowestAsync raises it to 1.5. Had
            // B asked for at least 0.5, A would stay at 1.0.
            void Require(string id, VersionRange range)
            {
                if (!ranges.TryGetValue(id, out var list))
                    ranges[id] = list = new List<VersionRange>();
                if (list.Contains(range))
                    return;
                list.Add(range);
                // A chosen version that the new range allows stays chosen.
                if (!chosen.TryGetValue(id, out var current) || !range.Satisfies(current.Version))
                    pending.Enqueue(id);
            }

            // Each feed offers its lowest version satisfying all ranges; the lowest offer across
            // feeds wins, and a tie keeps the earlier feed. Example: ranges 1.0 up to 2.0 and at
            // least 3.0, with versions 1.0, 1.5, 3.0 and 3.2: none fits both, so the fallback
            // takes 3.2, the highest that fits either.
            async Task<(NuGetVersion Version, FindPackageByIdResource Finder)> FindLowestAsync(string id, List<VersionRange> idRanges)
            {
                (NuGetVersion Version, FindPackageByIdResource Finder) best = (null, null);
                foreach (var finder in finders)
                {
                    var versions = await finder.GetAllVersionsAsync(id, cache, logger, ct) ?? Enumerable.Empty<NuGetVersion>();
                    // When no version allows every range, the highest of the lower bounds wins.
                    var candidate = versions.Where(v => idRanges.All(r => r.Satisfies(v))).OrderBy(v => v).FirstOrDefault()
                        ?? versions.Where(v => idRanges.Any(r => r.Satisfies(v))).OrderByDescending(v => v).FirstOrDefault();
                    if (candidate != null && (best.Version == null || candidate < best.Version))
                        best = (candidate, finder);
                }
                return best;
            }
        }

        /// <summary>
        /// The restored packages, as listed in the lock file's target.
        /// </summary>
        protected IReadOnlyCollection<Package> GetPackages(InstallPackageCommand command, LockFile lockFile)
        {
            // Versions are normalized, so 1.0 is reported as 1.0.0; a missing target gives an
            // empty list.
            return GetTarget(command, lockFile)?.Libraries.Select(l => new Package(l.Name, l.Version.ToNormalizedString())).ToList().AsReadOnly()
                ?? new List<Package>().AsReadOnly();
        }

        /// <summary>
        /// The full paths of the runtime assemblies of the restored packages.
        /// </summary>
        protected IReadOnlyCollection<string> GetAssemblies(InstallPackageCommand command, LockFile lockFile)
        {
            var resolver = new PackagePathResolver(command);
            // Each runtime assembly path is relative to its package folder, so it is joined to
            // that folder and made absolute.
            return GetTarget(command, lockFile)?.Libraries
                .SelectMany(l => l.RuntimeAssemblies.Select(a => Path.GetFullPath(Path.Combine(resolver.GetPackageFolder(l), a.Path))))
                .ToList().AsReadOnly() ?? new List<string>().AsReadOnly();
        }

        private static LockFileTarget GetTarget(InstallPackageCommand command, LockFile lockFile) => lockFile?.GetTarget(command.NuGetTargetFramework, command.RuntimeIdentifier);
    }
}
