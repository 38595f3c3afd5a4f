/*
 * Tracing scope exposing an optional Activity, disposable synchronously or asynchronously.
 */
using System.Diagnostics;

namespace UiPath.Packaging.E2ETracing;

public interface IE2EScope : IAsyncDisposable, IDisposable
{
    Activity? Activity { get; }
}
