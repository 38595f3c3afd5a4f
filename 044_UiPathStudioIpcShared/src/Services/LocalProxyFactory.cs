using System.Threading.Tasks;
using UiPath.Ipc;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Ipc.Shared.Services;

/// <summary>
/// Hands out the service from the given service locator, in this process, instead of starting the
/// program that would serve it over IPC. The callback set here is registered in that locator, so the
/// service gets it as it would get its client's callback.
/// </summary>
public class LocalProxyFactory<TService, TCallback> : IIpcFactory<TService, TCallback>
    where TService : class
    where TCallback : class
{
    private readonly IServiceLocator _serviceLocator;
    private TService _service;

    public LocalProxyFactory(IServiceLocator serviceLocator)
    {
        _serviceLocator = serviceLocator;
    }

    public void SetCallback(TCallback callback)
    {
        _serviceLocator.RegisterInstance(callback);
    }

    public Task<TService> CreateProxy()
    {
        _service = _serviceLocator.ResolveType<TService>();
        return Task.FromResult(_service);
    }

    public void Dispose()
    {
        (_service as System.IDisposable)?.Dispose();
        _service = null;
    }
}

/// <summary>
/// The client a service sees when it runs in the caller's process: its callback is the caller's.
/// </summary>
public sealed class LocalProxyIpcClient : IClient
{
    private readonly object _callback;

    public LocalProxyIpcClient(object callback)
    {
        _callback = callback;
    }

    public TCallback GetCallback<TCallback>() where TCallback : class => (TCallback)_callback;
}
