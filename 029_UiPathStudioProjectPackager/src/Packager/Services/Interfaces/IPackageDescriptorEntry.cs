/*
 * Read-only pair of a package file path and a property name.
 */
namespace UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;

public interface IPackageDescriptorEntry
{
    string PackageFilePath { get; }
    string PropertyName { get; }
}
