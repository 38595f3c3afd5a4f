using System;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.DataBaseServer.Services.Interfaces;

/// <summary>Gives the database service of a service locator in this process, where another process would get a proxy.</summary>
public interface ILocalDataBaseIpcFactory : IDisposable
{
    Task<IDataBaseService> CreateProxy(IServiceLocator serviceLocator);
}
