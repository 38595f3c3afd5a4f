using NuGet.Packaging;
using NuGet.ProjectModel;

namespace UiPath.NuGet
{
    /// <summary>
    /// Where a restored package lies: "id/version" in lower case under the destination folder.
    /// </summary>
    public class PackagePathResolver
    {
        private readonly VersionFolderPathResolver _resolver;

        public PackagePathResolver(InstallPackageCommand command)
        {
            _resolver = new VersionFolderPathResolver(command.DestinationFolder);
        }

        public string GetPackageFolder(LockFileTargetLibrary library) => _resolver.GetInstallPath(library.Name, library.Version);
    }
}
