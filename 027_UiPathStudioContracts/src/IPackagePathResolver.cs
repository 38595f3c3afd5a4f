/*
 * Maps a package id to a path string for that package.
 */
namespace UiPath.Studio.Contracts
{
    public interface IPackagePathResolver
    {
        string GetPackagePath(string packageId);
    }
}
