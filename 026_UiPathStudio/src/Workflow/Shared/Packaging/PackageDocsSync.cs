using System.Diagnostics;
using System.IO.Abstractions;
using Newtonsoft.Json;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Workflow.Shared.Packaging;

/// <summary>
/// Synchronizes package docs from dependency packages to the project's
/// .local/docs/packages/ directory.
/// Only copies docs for packages that actually contain them, and skips
/// re-copying when the manifest indicates unchanged packages.
/// </summary>
public sealed class PackageDocsSync : IPackageDocsSync
{
    // Synced as-is into .local/docs/packages/<packageId>/.
    private const string PackagesDirName = "packages";
    private const string ManifestFileName = "manifest.json";

    private readonly IFileSystem _fileSystem;

    public PackageDocsSync(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// Syncs docs for the given packages into the project's .local/docs/ directory.
    /// If the manifest matches the project's packages with docs (same IDs and versions),
    /// the sync is skipped entirely. On full sync, stale package docs are cleaned up.
    /// </summary>
    /// <param name="projectDir">The project root directory.</param>
    /// <param name="packages">The project's packages.</param>
    /// <param name="cancellationToken">Cancellation token to stop the sync.</param>
    public void Execute(string projectDir, IEnumerable<ProjectPackage> packages, CancellationToken cancellationToken = default)
    {
        var docsDir = _fileSystem.Path.Combine(projectDir, ".local", "docs");
        var packagesDocsDir = _fileSystem.Path.Combine(docsDir, PackagesDirName);
        var manifestPath = _fileSystem.Path.Combine(docsDir, ManifestFileName);

        var packagesWithDocs = FindPackagesWithDocs(packages);
        var existingManifest = ReadExistingManifest(manifestPath);

        if (packagesWithDocs.Count == 0 && existingManifest is null)
        {
            return;
        }

        var newManifest = BuildManifest(packagesWithDocs);
        if (existingManifest is not null && ManifestsEqual(existingManifest, newManifest))
        {
            return;
        }

        cancellationToken.ThrowIfCancellationRequested();

        if (packagesWithDocs.Count == 0)
        {
            if (_fileSystem.Directory.Exists(docsDir))
            {
                _fileSystem.Directory.Delete(docsDir, recursive: true);
            }

            return;
        }

        _fileSystem.Directory.CreateDirectory(packagesDocsDir);

        var syncedManifest = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        foreach (var pkg in packagesWithDocs)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Preserve the previously synced doc directory for packages whose version has not
            // changed; recopy only new/updated packages and those without a prior manifest entry.
            if (existingManifest is not null && existingManifest.TryGetValue(pkg.Id, out var oldVersion) && oldVersion == pkg.Version)
            {
                syncedManifest[pkg.Id] = pkg.Version;
                continue;
            }

            try
            {
                var docsSourcePath = GetDocsSourcePath(pkg);
                var destDir = _fileSystem.Path.Combine(packagesDocsDir, pkg.Id);

                MirrorDirectory(docsSourcePath, destDir);

                syncedManifest[pkg.Id] = pkg.Version;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Trace.TraceWarning($"Failed to sync docs for {pkg.Id} {pkg.Version}: {ex.Message}");
            }
        }

        cancellationToken.ThrowIfCancellationRequested();

        CleanupRemovedPackages(packagesDocsDir, syncedManifest);

        try
        {
            _fileSystem.File.WriteAllText(
                manifestPath,
                JsonConvert.SerializeObject(syncedManifest, Newtonsoft.Json.Formatting.Indented));
        }
        catch (Exception ex)
        {
            Trace.TraceWarning($"Failed to write package docs manifest: {ex.Message}");
        }
    }

    /// <summary>
    /// Returns only the packages that have a docs/ folder.
    /// </summary>
    private List<ProjectPackage> FindPackagesWithDocs(IEnumerable<ProjectPackage> packages)
    {
        var result = new List<ProjectPackage>();

        foreach (var pkg in packages)
        {
            if (string.IsNullOrEmpty(pkg.FullPath))
            {
                continue;
            }

            var docsPath = GetDocsSourcePath(pkg);
            if (_fileSystem.Directory.Exists(docsPath))
            {
                result.Add(pkg);
            }
        }

        return result;
    }

    private string GetDocsSourcePath(ProjectPackage pkg)
    {
        return _fileSystem.Path.Combine(pkg.FullPath, "content", "docs");
    }

    /// <summary>
    /// Reads the manifest file. Returns null if it doesn't exist or can't be parsed.
    /// </summary>
    private Dictionary<string, string> ReadExistingManifest(string manifestPath)
    {
        if (!_fileSystem.File.Exists(manifestPath))
        {
            return null;
        }

        try
        {
            var json = _fileSystem.File.ReadAllText(manifestPath);
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
        }
        catch (Exception ex)
        {
            Trace.TraceWarning($"Failed to read package docs manifest: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Builds a manifest mapping package ID → version for packages with docs.
    /// </summary>
    private static Dictionary<string, string> BuildManifest(List<ProjectPackage> packagesWithDocs)
    {
        var manifest = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var pkg in packagesWithDocs)
        {
            manifest[pkg.Id] = pkg.Version;
        }

        return manifest;
    }

    /// <summary>
    /// Mirrors a source directory into a destination: fully replaces the destination so no stale
    /// files from a previously synced version of the package can linger.
    /// </summary>
    private void MirrorDirectory(string sourcePath, string destPath)
    {
        if (_fileSystem.Directory.Exists(destPath))
        {
            _fileSystem.Directory.Delete(destPath, recursive: true);
        }

        _fileSystem.Directory.CreateDirectory(destPath);

        var allFiles = _fileSystem.Directory.GetFiles(sourcePath, "*", SearchOption.AllDirectories);
        foreach (var srcFile in allFiles)
        {
            var relativePath = srcFile.Substring(sourcePath.Length).TrimStart(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
            var destFile = _fileSystem.Path.Combine(destPath, relativePath);

            var destFileDir = _fileSystem.Path.GetDirectoryName(destFile);
            if (!string.IsNullOrEmpty(destFileDir))
            {
                _fileSystem.Directory.CreateDirectory(destFileDir);
            }

            _fileSystem.File.Copy(srcFile, destFile, overwrite: true);
        }
    }

    /// <summary>
    /// Removes docs folders for packages that are no longer in the project.
    /// Only touches folders that are not in the newly synced manifest.
    /// </summary>
    private void CleanupRemovedPackages(string packagesDir, Dictionary<string, string> syncedManifest)
    {
        if (!_fileSystem.Directory.Exists(packagesDir))
        {
            return;
        }

        var existingDirs = _fileSystem.Directory.GetDirectories(packagesDir);
        foreach (var dir in existingDirs)
        {
            var dirName = _fileSystem.Path.GetFileName(dir);
            if (!syncedManifest.ContainsKey(dirName))
            {
                try
                {
                    _fileSystem.Directory.Delete(dir, recursive: true);
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning($"Failed to clean up docs for removed package {dirName}: {ex.Message}");
                }
            }
        }
    }

    private static bool ManifestsEqual(Dictionary<string, string> a, Dictionary<string, string> b)
    {
        if (a.Count != b.Count)
        {
            return false;
        }

        foreach (var kvp in a)
        {
            if (!b.TryGetValue(kvp.Key, out var version) || version != kvp.Value)
            {
                return false;
            }
        }

        return true;
    }
}
