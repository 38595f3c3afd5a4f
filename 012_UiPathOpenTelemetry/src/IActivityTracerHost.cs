/*
 * Adds timeout-bounded flush and disposal to the parameterless DisposeAsync that IAsyncDisposable
 * requires.
 */
using System;
using System.Threading.Tasks;

namespace UiPath.OpenTelemetry;

public interface IActivityTracerHost : IAsyncDisposable
{
    Task<bool> ForceFlush(TimeSpan timeout);
    ValueTask DisposeAsync(TimeSpan timeout);
}
