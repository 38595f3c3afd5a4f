/*
 * Collects analyzer output and tracks when analysis runs complete. Message batches, regular and
 * metadata alike, go into one thread-safe bag that GetAllAnalyzerMessages copies out. Each
 * WorkCompleted call counts down ExpectedWorkItems and resolves the completion task with true at
 * zero, while HandleProcessTerminated resolves it with false. EnsureWorkCompleted awaits that
 * task, and ResetWorkCompleted supplies a fresh one for the next run.
 */
using System.Collections.Concurrent;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Analyzer.Shared.Models;
using UiPath.Analyzer.Shared.Args;
using UiPath.Studio.Ipc.Shared;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal sealed class WorkflowAnalyzerCallback : IStudioAnalyzerCallback, IWorkflowAnalyzerCallback, IProcessObserver, IProcessObserverEvents
{
    /// <summary>
    /// The bag keeps no order, so messages may come back in a different order than they were sent.
    /// </summary>
    private readonly ConcurrentBag<IAnalyzerMessage> _analyzerMessages;

    public event EventHandler<WorkItem> JobCompletedHandler;
    public event EventHandler<AnalyzerEventArgs> WorkCompletedHandler;
    public TaskCompletionSource<bool> _taskCompletionSource;
    public event EventHandler OnProcessTerminated;


    public WorkflowAnalyzerCallback()
    {
        _analyzerMessages = new ConcurrentBag<IAnalyzerMessage>();
        _taskCompletionSource = new TaskCompletionSource<bool>();
    }

    /// <summary>
    /// Set this before work starts. With 3, the third WorkCompleted call resolves the task, and any
    /// further calls push the count below zero without effect.
    /// </summary>
    public int ExpectedWorkItems { get; set; } = 1;

    public Task OnJobStarted()
    {
        return Task.FromResult(true);
    }

    public Task<bool> SendMessage(AnalyzerMessage message)
    {
        throw new NotImplementedException();
    }

    public Task<bool> SendMetadataMessage(AnalyzerMetadataMessage metadataMessage)
    {
        throw new NotImplementedException();
    }

    public Task<bool> SendMessages(AnalyzerMessage[] analyzerMessages)
    {
        foreach (var analyzerMessage in analyzerMessages)
        {
            _analyzerMessages.Add(analyzerMessage);
        }

        return Task.FromResult(true);
    }

    public Task<bool> SendMetadataMessages(AnalyzerMetadataMessage[] metadataMessages)
    {
        foreach (var metadataMessage in metadataMessages)
        {
            _analyzerMessages.Add(metadataMessage);
        }

        return Task.FromResult(true);
    }

    public Task JobCompleted(WorkItem item)
    {
        JobCompletedHandler?.Invoke(this, item);
        return Task.CompletedTask;
    }

    public Task WorkCompleted(bool isValid)
    {
        // The lock makes the decrement and the zero check one step when completions arrive on
        // several threads.
        lock(_taskCompletionSource)
        {
            WorkCompletedHandler?.Invoke(this, new(isValid));
            if (--ExpectedWorkItems == 0)
            {
                _taskCompletionSource.TrySetResult(true);
            }
        }
        return Task.CompletedTask;
    }

    public async Task<bool> EnsureWorkCompleted()
    {
        return await _taskCompletionSource.Task;
    }

    public void ResetWorkCompleted()
    {
        lock (_taskCompletionSource)
        {
            // Only the task is replaced, and ExpectedWorkItems keeps whatever value it reached, so
            // set it again before the next run.
            _taskCompletionSource = new TaskCompletionSource<bool>();
        }
    }

    public void HandleProcessTerminated()
    {
        // Termination reports the work as valid and fires the handler, then resolves the completion
        // source with false (the work did not complete), so a caller awaiting EnsureWorkCompleted
        // stops waiting after the termination has been reported.
        WorkCompletedHandler?.Invoke(this, new(true));
        OnProcessTerminated?.Invoke(this, EventArgs.Empty);
        _taskCompletionSource.TrySetResult(false);
    }

    public IAnalyzerMessage[] GetAllAnalyzerMessages()
    {
        // Returns a snapshot, so messages added later are not in it.
        return _analyzerMessages.ToArray();
    }
}
