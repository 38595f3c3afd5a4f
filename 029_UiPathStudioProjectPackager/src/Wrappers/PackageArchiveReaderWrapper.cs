/*
 * Opens the package file at the given path when constructed and releases it in Dispose.
 * GetNuspecReaderAsync wraps NuGet's reader in NuspecReaderWrapper. The Factory delegate lets
 * callers create readers from a path.
 */
using NuGet.Packaging;
using NuGet.Packaging.Core;

namespace UiPath.Studio.ProjectPackager.Wrappers;

public sealed class PackageArchiveReaderWrapper : IPackageArchiveReader
{
    private readonly PackageArchiveReader _reader;

    public delegate IPackageArchiveReader Factory(string filePath);

    public PackageArchiveReaderWrapper(string filePath)
    {
        _reader = new PackageArchiveReader(filePath);
    }

    public void Dispose()
    {
        _reader.Dispose();

        GC.SuppressFinalize(this);
    }

    public async Task<INuspecReader> GetNuspecReaderAsync(CancellationToken cancellationToken)
    {
        // The cancellation token is passed on unchanged.
        return new NuspecReaderWrapper(await _reader.GetNuspecReaderAsync(cancellationToken));
    }
}
