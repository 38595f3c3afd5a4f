/*
 * Disposable wrapper contract for a package archive that asynchronously provides a nuspec reader.
 */
namespace UiPath.Studio.ProjectPackager.Wrappers;

public interface IPackageArchiveReader : IDisposable
{
    //
    // Summary:
    //     Get the package metadata from the nuspec file in the package.
    //
    // Parameters:
    //   cancellationToken:
    //     Cancellation token.
    //
    // Returns:
    //     The package metadata.
    Task<INuspecReader> GetNuspecReaderAsync(CancellationToken cancellationToken);
}
