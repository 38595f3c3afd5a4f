/*
 * Disposable busy period with a settable status, a mode, tags and a cancellation source.
 */
using System;
using System.Threading;

namespace UiPath.Studio.Contracts
{
    public interface IBusyScope : IDisposable
    {
        string Status { get; set; }

        BusyMode Mode { get; }
        string[] Tags { get; }

        CancellationTokenSource CancellationSource { get; }
    }
}
