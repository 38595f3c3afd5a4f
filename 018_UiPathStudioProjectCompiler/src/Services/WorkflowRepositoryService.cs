/*
 * Gathers workflow and C# source paths from registered providers and returns them with separators
 * normalized and duplicates removed. Providers are keys of a concurrent dictionary, so each
 * provider is held once.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.Abstractions;
using UiPath.Studio.ProjectCompiler.Interfaces;

namespace UiPath.Studio.ProjectCompiler.Services;

public sealed class WorkflowRepositoryService : IWorkflowRepositoryService
{
    private readonly ConcurrentDictionary<IWorkflowProvider, bool> _workflowProviders = new();

    public void RegisterProvider(IWorkflowProvider workflowProvider)
    {
        // Registering an already registered provider leaves the single existing entry.
        _ = _workflowProviders.TryAdd(workflowProvider, false);
    }

    public void UnregisterProvider(IWorkflowProvider workflowProvider)
    {
        // Unregistering an unknown provider does nothing.
        _ = _workflowProviders.TryRemove(workflowProvider, out _);
    }

    public IEnumerable<string> GetCompilableWorkflows()
    {
        List<string> files = [];
        // Enumeration does not throw if providers change meanwhile; such changes may or may not be
        // seen.
        foreach (var workflowProvider in _workflowProviders)
        {
            files.AddRange(workflowProvider.Key.GetWorkflows());
        }

        return NormalizeSourceFiles(files);
    }

    public IEnumerable<string> GetCompilableCSharpSource()
    {
        var files = new List<string>();

        foreach (var workflowProvider in _workflowProviders)
        {
            files.AddRange(workflowProvider.Key.GetCSharpSourceFiles());
        }

        return NormalizeSourceFiles(files);
    }

    private IEnumerable<string> NormalizeSourceFiles(IEnumerable<string> files)
    {
        // Counted before normalizing so a mismatch shows that Distinct dropped duplicates.
        var allWfCount = files.Count();
        // On Windows "a/b.xaml" and "a\b.xaml" both become "a\b.xaml", leaving one entry.
        // Comparison is case-sensitive, so "A\b.xaml" stays separate.
        List<string> normalized = files.Select(wf => wf.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar)).Distinct().ToList();
        var normalizedDistinctWfCount = normalized.Count;
        if (allWfCount != normalizedDistinctWfCount)
        {
            Trace.TraceWarning($"{nameof(GetCompilableWorkflows)}: {nameof(allWfCount)} = {allWfCount}, {nameof(normalizedDistinctWfCount)} = {normalizedDistinctWfCount}");
        }

        return normalized;
    }
}
