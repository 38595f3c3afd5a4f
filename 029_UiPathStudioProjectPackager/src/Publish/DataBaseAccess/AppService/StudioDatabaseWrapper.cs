/*
 * Adapts a delegate that supplies an existing query service to the packager's session interface,
 * with session start and end doing nothing.
 */
using UiPath.Shared;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.DataBaseAccess.AppService;

/// <summary>
/// Exposes an existing query service provider as a packager database session factory.
/// </summary>
sealed internal class StudioDatabaseWrapper : IPackagerDatabaseSessionFactory
{
    private readonly Func<IDataBaseQueryService> _dataBaseQueryServiceFunc;
    public StudioDatabaseWrapper(Func<IDataBaseQueryService> dataBaseQueryServiceFunc)
    {
        _dataBaseQueryServiceFunc = dataBaseQueryServiceFunc;
    }

    /// <summary>
    /// The delegate runs on every read; nothing is cached here.
    /// </summary>
    public IDataBaseQueryService QueryService => _dataBaseQueryServiceFunc();

    /// <summary>
    /// All arguments are ignored, because the service comes from the delegate and no session state
    /// exists to set up or tear down.
    /// </summary>
    public Task BeginSession(IAssemblyLoader assemblyLoader, TargetFramework targetFramework, string[] assemblies, string projectFolder, string clientName, string exeLocation = null)
    {
        return Task.CompletedTask;
    }

    public Task EndSesssion()
    {
        return Task.CompletedTask;
    }
}
