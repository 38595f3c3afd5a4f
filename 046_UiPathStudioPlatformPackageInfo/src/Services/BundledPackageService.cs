/*
 * Finds a package's folder by its lowercased id and takes the last version folder in text order.
 * It lists the DLLs in that version's lib folder for the target framework. GetDesignTimePackages
 * does this for each project package and keeps only those that yield files.
 */
using System.IO.Abstractions;
using UiPath.NuGet;
using UiPath.Shared;
using UiPath.Studio.Platform.PackageInfo.Models;

namespace UiPath.Studio.Platform.PackageInfo.Services;

/// <summary>
/// The packages bundled with the application: BundledPackages/&lt;id&gt;/&lt;version&gt;/lib/&lt;framework&gt;/
/// beside the application's assemblies, in NuGet's folder layout. A package the application does
/// not bundle has no info.
/// </summary>
public sealed class BundledPackageService : IPlaformPackageInfoService
{
    public const string BundledPackagesFolder = "BundledPackages";

    private readonly IFileSystem _fileSystem;

    public BundledPackageService(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public PlatformPackageInfo GetPackageInfo(string packageId, TargetFramework targetFramework)
    {
        // Ids are lowercased to match the folder names, so "Foo.Bar" looks in "foo.bar".
        var packageFolder = _fileSystem.Path.Combine(AppContext.BaseDirectory, BundledPackagesFolder, packageId.ToLowerInvariant());
        if (!_fileSystem.Directory.Exists(packageFolder))
        {
            return null;
        }

        // Full paths compare as text, ignoring case, and the last in that order wins, e.g. 2.1.0
        // over 2.0.5.
        var versionFolder = _fileSystem.Directory.GetDirectories(packageFolder).OrderByDescending(v => v, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
        if (versionFolder == null)
        {
            return null;
        }

        // The NuGet short folder name of the framework, e.g. net6.0, picks the lib subfolder.
        var frameworkFolder = _fileSystem.Path.Combine(versionFolder, "lib", targetFramework.GetNuGetFramework().GetShortFolderName());
        // A package without a folder for this framework still gets info, with an empty file list.
        return new PlatformPackageInfo
        {
            Id = packageId,
            Version = _fileSystem.Path.GetFileName(versionFolder),
            Files = _fileSystem.Directory.Exists(frameworkFolder)
                ? _fileSystem.Directory.GetFiles(frameworkFolder, "*.dll").ToList()
                : new List<string>()
        };
    }

    /// <summary>
    /// Null packages count as none; the filter drops null info (a null count is not above zero) and
    /// empty file lists.
    /// </summary>
    public IReadOnlyCollection<PlatformPackageInfo> GetDesignTimePackages(TargetFramework targetFramework, IEnumerable<Contracts.Packaging.ProjectPackage> packages) =>
        (packages ?? Enumerable.Empty<Contracts.Packaging.ProjectPackage>())
            .Select(p => GetPackageInfo(p.Id, targetFramework))
            .Where(p => p?.Files.Count > 0)
            .ToList();
}
