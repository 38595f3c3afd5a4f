using UiPath.Shared;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.ProjectPackager.Standalone;

internal sealed class LocalDatabaseServiceSession : ILocalDatabaseSession
{
    private readonly IAssemblyLoader _localAssembliesResolver;
    private readonly LocalDatabaseInitService.Factory _dbInitFactory;
    private IServiceLocator _dbServiceLocator;
    private ILocalDataBaseInitService _initService;

    public LocalDatabaseServiceSession(IAssemblyLoader localAssembliesResolver, LocalDatabaseInitService.Factory dbInitFactory)
    {
        _localAssembliesResolver = localAssembliesResolver;
        _dbInitFactory = dbInitFactory;
    }

    public async Task<IDataBaseService> CreateLocalDatabaseService(string projectFolder, string[] assemblies)
    {
        _dbServiceLocator = ServiceLocator.New();
        UiPath.Studio.DataBaseServer.ServiceRegistry.Register(_dbServiceLocator);
        UiPath.Studio.ObjectBrowser.Workflow.ServiceRegistry.Register(_dbServiceLocator);
        _dbServiceLocator.RegisterInstance<IAssemblyLoader>(_localAssembliesResolver);

        _initService = _dbInitFactory(() => _dbServiceLocator, () => null);
        _initService.EnableServer = false;

        await _initService.Start();
        await _initService.SetProjectData(new DbProjectDataArgs(projectFolder, assemblies));

        return _initService.Adapter;
    }

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        try
        {
            await (_initService?.DisposeAsync() ?? ValueTask.CompletedTask);
        }
        catch (Exception e)
        {
            e.Trace(nameof(LocalDatabaseServiceSession));
        }

        _dbServiceLocator?.Dispose();
    }
}
