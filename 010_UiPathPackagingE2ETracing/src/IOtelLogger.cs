using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace UiPath.Packaging.E2ETracing;

/// <summary>
/// Logger whose ILoggerFactory implements IAsyncDisposable.
/// Only intended to be used by Packagers that are out-of-process.
/// </summary>
public interface IOtelLogger : IAsyncDisposable
{
    ILoggerFactory LoggerFactory { get; }
}
