using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Workflow.Shared.Interfaces;

namespace UiPath.Studio.Workflow.Shared.Utilities;

/// <summary>
/// Runs work that reads the activities' metadata store, and runs it once more when it fails with one
/// of the given exception types (the store can fail while memory is short): before the second run
/// the memory watchdog collects if the process uses too much.
/// </summary>
public sealed class MetadataUtils
{
    private readonly IMemoryWatchdog _memoryWatchdog;
    private readonly IReadOnlyCollection<Type> _retryExceptionTypes;

    public MetadataUtils(IMemoryWatchdog memoryWatchdog, IEnumerable<Type> retryExceptionTypes)
    {
        _memoryWatchdog = memoryWatchdog;
        _retryExceptionTypes = retryExceptionTypes.ToList();
    }

    public void ExecuteWithMetadataStoreExceptionRetry(Action action)
    {
        try
        {
            action();
        }
        catch (Exception ex) when (IsRetryException(ex))
        {
            ex.TraceAsWarning(nameof(ExecuteWithMetadataStoreExceptionRetry));
            using (var process = Process.GetCurrentProcess())
            {
                _memoryWatchdog.InvokeGcIfNeeded(process);
            }
            action();
        }
    }

    public Task ExecuteWithMetadataStoreExceptionRetryAsync(Action action) =>
        Task.Run(() => ExecuteWithMetadataStoreExceptionRetry(action));

    private bool IsRetryException(Exception exception)
    {
        for (var current = exception; current != null; current = current.InnerException)
        {
            if (_retryExceptionTypes.Any(type => type.IsInstanceOfType(current)))
            {
                return true;
            }
        }
        return false;
    }
}
