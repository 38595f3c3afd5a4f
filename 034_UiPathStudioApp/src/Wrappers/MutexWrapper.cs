/*
 * Exposes a named System.Threading.Mutex through IMutex, forwarding creation, waiting and disposal
 * to it.
 */
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Contracts.Wrappers;

namespace UiPath.Studio.App.Wrappers;

[ExcludeFromCodeCoverage]
public sealed class MutexWrapper : IMutex
{
    private readonly Mutex _mutex;

    public MutexWrapper(bool initiallyOwned, string name, out bool createdNew)
    {
        // createdNew is false when a mutex with this name already existed.
        _mutex = new Mutex(initiallyOwned, name, out createdNew);
    }

    public void Dispose()
    {
        _mutex.Dispose();
    }

    public bool WaitOne(int timeoutMs)
    {
        // Returns false if the timeout expires before ownership is acquired.
        return _mutex.WaitOne(timeoutMs);
    }
}
