/*
 * Registers the file system, the package bindings API and the database service in a session's
 * locator. DataBaseService's constructor asks for the first two of these.
 */
using System.IO.Abstractions;
using UiPath.Activities.Api.Workflow.PackageBindings;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Services;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Plugin.Workflow.Shared.Api;

namespace UiPath.Studio.DataBaseServer;

/// <summary>The services of a database session's own service locator.</summary>
public static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IFileSystem, FileSystem>();
        serviceLocator.RegisterType<IPackageBindingsApiService, PackageBindingsApiService>();
        serviceLocator.RegisterType<IDataBaseService, DataBaseService>();
    }
}
