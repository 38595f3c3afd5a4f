/*
 * Builds ExtendedPackage descriptions for the libraries in a project's AllDependencies.json lock
 * file, for the command's target framework and runtime. Each description gets its folder from
 * PackagePathResolver and the paths of its runtime .dll files under that folder. Its dependencies
 * become tuples of ID, normalized version range and version, where the version is taken from the
 * packages passed in.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UiPath.NuGet;
using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.Studio.App.Packages
{
    public static class ExtendedPackagesInfoFactory
    {
        public static IReadOnlyList<ExtendedPackage> GetExtendedPackages(InstallPackageCommand command, IEnumerable<Package> packages)
        {
            var lockFile = global::NuGet.ProjectModel.LockFileUtilities
                               .GetLockFile(Path.Combine(command.ProjectFolder, "AllDependencies.json"), TextLogger.Trace);
            var packageTarget = lockFile.GetTarget(command.NuGetTargetFramework, command.RuntimeIdentifier);
            var allDependencies = packageTarget.Libraries;
            var pathResolver = new PackagePathResolver(command);

            var extendedPackages = new List<ExtendedPackage>();
            // When IDs repeat in the input, the first occurrence is kept, so ToDictionary never
            // sees a duplicate key.
            var packagesMap = packages.GroupBy(p => p.Id)
                .ToDictionary(g => g.Key, g => g.First());
            // Libraries with a null version are left out, since Version.ToString is called on each
            // one below.
            foreach (var dependency in allDependencies.Where(l => l.Version != null))
            {
                var fullPath = pathResolver.GetPackageFolder(dependency);

                // A dependency whose ID is not among the given packages gets null as its version.
                // Only runtime assemblies whose path ends in ".dll" (case-sensitive) are kept.
                // Each is joined to the package folder with separators normalized, e.g.
                // lib/net6.0/A.dll under folder X becomes X\lib\net6.0\A.dll on Windows.
                var extendedPackage = new ExtendedPackage
                {
                    Package = new Package(dependency.Name, dependency.Version.ToString()),
                    FullPath = fullPath,
                    Dependencies = dependency.Dependencies.Select(dep => (dep.Id, dep.VersionRange.ToNormalizedString(),
                                                                      GetVersionForDependency(dep.Id))).ToList(),
                    Assemblies = dependency.RuntimeAssemblies.Where(assembly => assembly.Path.EndsWith(".dll"))
                                           .Select(assembly => FixPath(Path.Combine(fullPath, assembly.Path))).ToList()
                };

                extendedPackages.Add(extendedPackage);

                string GetVersionForDependency(string dependencyId)
                {
                    return packagesMap.TryGetValue(dependencyId, out var package) ? package.Version : null;
                }
            }

            return extendedPackages;
        }

        /// <summary>
        /// Replaces the alternate separator, '/' on Windows, with the platform separator so that
        /// lock-file paths match local ones.
        /// </summary>
        private static string FixPath(string path)
        {
            return path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }
    }
}
