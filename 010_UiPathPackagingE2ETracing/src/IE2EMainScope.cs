using Microsoft.Extensions.Logging;

namespace UiPath.Packaging.E2ETracing;

public interface IE2EMainScope : IE2EScope
{
    ILoggerFactory LoggerFactory { get; }

    /// <summary>
    /// Dispose any calls that need to wait for all IAsyncDisposables, including PendingWorkCounter.
    /// </summary>
    void AddFinalDisposable(IAsyncDisposable asyncDisposable);
}
