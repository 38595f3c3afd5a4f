using UiPath.Shared;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Platform.PackageInfo.Models;

namespace UiPath.Studio.Platform.PackageInfo.Services;

public interface IPlaformPackageInfoService
{
    /// <summary>The platform's own design-time files for those of the project's packages that the platform brings.</summary>
    IReadOnlyCollection<PlatformPackageInfo> GetDesignTimePackages(TargetFramework targetFramework, IEnumerable<ProjectPackage> packages);
}
