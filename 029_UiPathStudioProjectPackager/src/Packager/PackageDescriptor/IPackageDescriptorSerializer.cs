/*
 * Contract for asynchronously writing a package descriptor of any type to a file path.
 */
namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor
{
    public interface IPackageDescriptorSerializer
    {
        Task SerializeAsync<T>(string filePath, T packageDescriptor);
    }
}
