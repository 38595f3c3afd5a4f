/*
 * Disposable mutex; WaitOne takes a timeout in milliseconds and returns a bool.
 */
using System;

namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IMutex : IDisposable
    {
        bool WaitOne(int timeoutMs);
    }
}
