using UiPath.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.AssemblyCompilerHost.Utilities;

/// <summary>
/// The file system the host's project services work on.
/// </summary>
public static class ServiceRegistry
{
    /// <summary>
    /// The project model's file operations go through the registered <see cref="System.IO.Abstractions.IFileSystem"/>
    /// (the adapter), not straight to the disk, so they work on whatever file system the tool was given.
    /// </summary>
    public static void RegisterPortableFileSystem(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IFileSystemService, FileSystemServiceAdapter>();
    }
}
