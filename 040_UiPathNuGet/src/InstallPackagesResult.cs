/*
 * Holds a restore's outcome, each value set once in the constructor; PackageManager builds it from
 * its lock file and takes DestinationFolder from the command.
 */
using System.Collections.Generic;

namespace UiPath.NuGet
{
    public class InstallPackagesResult
    {
        public InstallPackagesResult(IReadOnlyCollection<string> assemblies, IReadOnlyCollection<Package> packages, string destinationFolder, bool success)
        {
            Assemblies = assemblies;
            Packages = packages;
            DestinationFolder = destinationFolder;
            Success = success;
        }

        /// <summary>
        /// The full paths of the runtime assemblies of all restored packages.
        /// </summary>
        public IReadOnlyCollection<string> Assemblies { get; }

        public IReadOnlyCollection<Package> Packages { get; }

        public string DestinationFolder { get; }

        /// <summary>
        /// False when any dependency stayed unresolved; the packages that did resolve are still
        /// listed.
        /// </summary>
        public bool Success { get; }
    }
}
