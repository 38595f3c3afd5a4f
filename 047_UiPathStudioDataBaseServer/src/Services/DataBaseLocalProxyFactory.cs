/*
 * Resolves the database service from whichever locator each call passes and returns it as a
 * completed task. Dispose only drops the reference and does not dispose the service.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.DataBaseServer.Services;

public sealed class DataBaseLocalProxyFactory : ILocalDataBaseIpcFactory
{
    private IDataBaseService _service;

    public Task<IDataBaseService> CreateProxy(IServiceLocator serviceLocator)
    {
        _service = serviceLocator.ResolveType<IDataBaseService>();
        return Task.FromResult(_service);
    }

    public void Dispose()
    {
        _service = null;
    }
}
