/*
 * Disposable handle that reports whether a busy state is active.
 */
using System;

namespace UiPath.Studio.Contracts
{
    public interface IBusyHook : IDisposable
    {
        bool IsBusy { get; }
    }
}
