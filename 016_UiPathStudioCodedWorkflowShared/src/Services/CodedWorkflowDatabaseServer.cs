/*
 * Keeps an in-memory map of the parsed workflow and test-case entrypoints for each registered
 * project directory, keyed by file path, and publishes change events when that map changes.
 * RegisterProjectDirectory scans the project once and then attaches a file-system watcher whose
 * create, change, delete and rename handlers update the map. Deletes are held back on a timer so
 * that a create with the same short name arriving within the delay is published as a move, not as
 * a delete plus an add. The handlers share the last-delete fields and the pending-delete list, so
 * their call order matters.
 */
using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Timers;
using Microsoft.CodeAnalysis;
using Polly;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

internal class CodedWorkflowDatabaseServer : ICodedWorkflowDatabaseServer
{
    /// <summary>
    /// Project directory to its entrypoint map. The outer dictionary has no lock; the inner
    /// Entrypoints map is locked only where parallel parsing writes to it.
    /// </summary>
    private readonly Dictionary<string, CodedWorkflowDatabaseModel> _dbs = new();
    private readonly ICodedWorkflowDocumentScanner _codedWorkflowDocumentScanner;
    private readonly ICodedWorkflowFileSystemWatcherService _codedWorkflowFileSystemWatcher;
    private readonly ICodedWorkflowDebounceService _codedWorkflowDebounceService;
    private readonly ISemanticTypeProvider? _semanticTypeProvider;
    private readonly ISyntaxTreeCache _syntaxTreeCache;
    /// <summary>
    /// Only the watcher from the most recent registration; RegisterHandlers and
    /// AddDirectoryToProject's extension filter both read this one.
    /// </summary>
    private CodedWorkflowFileSystemWatcher? _internalWatcher;
    private readonly ICodedWorkflowFileSystemService _codedWorkflowFileSystem;
    /// <summary>
    /// Debounce key per file path, so repeated change events for one file collapse into one pending
    /// action.
    /// </summary>
    private const string FileChangedOperation = "Db_File_Changed_{0}";
    private static readonly Policy FileReadRetry = Policy
        .Handle<Exception>()
        .WaitAndRetry(5, i => TimeSpan.FromMilliseconds(500));
    /// <summary>
    /// The last delete and its time, read by FileCreated and FolderCreated to tell a move from a
    /// new item.
    /// </summary>
    private FileSystemEventArgs? _lastDeletedEvent;
    private DateTime _lastDeletedEventTime;
    private int _moveEventDelayMilliseconds = 1000;
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Serializes the body of RegisterProjectDirectory so that two registrations do not scan and
    /// swap the watcher at the same time.
    /// </summary>
    private readonly SemaphoreSlim _lock = new(1, 1);
    /// <summary>
    /// Created on the first queued delete and reused afterwards; while it is enabled, deletes are
    /// still waiting to be published.
    /// </summary>
    private System.Timers.Timer? _deleteEventTimer;
    private readonly List<IWorkflowEntrypoint> _pendingDeletedEntrypoints = new();
    private string? _pendingDeleteProject;

    public CodedWorkflowDatabaseServer(
        ICodedWorkflowDocumentScanner codedWorkflowDocumentScanner,
        ICodedWorkflowDebounceService codedWorkflowDebounceService,
        ICodedWorkflowFileSystemWatcherService codedWorkflowFileSystemWatcher,
        IFileSystem fileSystem,
        ISyntaxTreeCache syntaxTreeCache,
        ICodedWorkflowFileSystemService codedWorkflowFileSystem,
        ISemanticTypeProvider? semanticTypeProvider = null)
    {
        _codedWorkflowDocumentScanner = codedWorkflowDocumentScanner;
        _codedWorkflowDebounceService = codedWorkflowDebounceService;
        _codedWorkflowFileSystemWatcher = codedWorkflowFileSystemWatcher;
        _codedWorkflowFileSystem = codedWorkflowFileSystem;
        _fileSystem = fileSystem;
        _semanticTypeProvider = semanticTypeProvider;
        _syntaxTreeCache = syntaxTreeCache;
    }

    public event AsyncEventHandler<WorkflowsEventArgs>? WorkflowsChanged;
    public event AsyncEventHandler<WorkflowsEventArgs>? TestCasesChanged;
    public event AsyncEventHandler<WorkflowsEventArgs>? BeforeWorkflowsChanged;

    /// <summary>
    /// Finds the project by the old path, drops every entrypoint under the old folder, re-parses
    /// the files under the new folder and reports them as moved from the old root to the new one.
    /// </summary>
    private async Task FolderRenamed(object sender, RenamedEventArgs e)
    {
        var targetProject = _dbs.Keys.FirstOrDefault(x => x.IsPathBaseOf(e.OldFullPath));
        if (targetProject is null)
            return;

        // remove previous folder
        RemoveDirectoryFromProject(targetProject, e.OldFullPath);

        // add renamed 
        var (workflows, testCases) = await AddDirectoryToProject(e.FullPath, targetProject);

        // The workflows already carry their new paths, because AddDirectoryToProject parsed them
        // at the renamed location.
        await OnEntrypointsChangedOnMove([.. workflows], [.. testCases], targetProject, e.OldFullPath, e.FullPath);
    }

    /// <summary>
    /// Renames of files that were never mapped, such as files that did not parse, are ignored.
    /// </summary>
    private async Task FileRenamed(object sender, RenamedEventArgs e)
    {
        var targetProject = _dbs.Keys.FirstOrDefault(x => x.IsPathBaseOf(e.FullPath));
        if (targetProject is null)
            return;

        // update the path
        if (_dbs[targetProject].Entrypoints.TryGetValue(e.OldFullPath, out var entrypoint))
        {
            // The same entrypoint object is re-keyed under the new path, so anyone holding a
            // reference sees the updated FilePath.
            entrypoint.FilePath = e.FullPath;
            _dbs[targetProject].Entrypoints[e.FullPath] = entrypoint;
            _dbs[targetProject].Entrypoints.Remove(e.OldFullPath);
            // The move event carries the before notification, so the change that follows is raised
            // without a second one.
            await OnEntrypointsChangedOnMove([entrypoint], null, targetProject, e.OldFullPath, e.FullPath, false);
            await OnEntrypointChanged(entrypoint, targetProject, false);
        }
    }

    /// <summary>
    /// Removes every entrypoint under the folder at once and queues them as a single delayed
    /// delete, which FolderCreated can turn into a move.
    /// </summary>
    private async Task FolderDeleted(object sender, FileSystemEventArgs e)
    {
        var targetProject = _dbs.Keys.FirstOrDefault(x => x.IsPathBaseOf(e.FullPath));
        if (targetProject is null)
            return;

        var deletedEntrypoints = RemoveDirectoryFromProject(targetProject, e.FullPath);
        // Recorded so that a folder with the same short name created within the delay counts as a
        // move.
        _lastDeletedEvent = e;
        _lastDeletedEventTime = DateTime.Now;
        await QueueEntrypointsChangedEvent(deletedEntrypoints, targetProject);
    }

    /// <summary>
    /// Selects entries whose file path lies under the directory, then removes them by path.
    /// </summary>
    private IWorkflowEntrypoint[] RemoveDirectoryFromProject(string? projectDirectory, string? directoryToRemove)
    {
        var removedEntries = _dbs[projectDirectory!].Entrypoints
            .Where(x => directoryToRemove.IsPathBaseOf(x.Value.FilePath))
            .Select(x => x.Value).ToArray();
        // The matches were copied to an array first, so removing from the dictionary here does not
        // disturb a live enumeration.
        removedEntries.ForEach(entry => _dbs[projectDirectory!].Entrypoints.Remove(entry.FilePath));
        return removedEntries;
    }

    /// <summary>
    /// Only mapped files produce a delete; other deletions under the project leave no trace in the
    /// move-detection state.
    /// </summary>
    private async Task FileDeleted(object sender, FileSystemEventArgs e)
    {
        var targetProject = _dbs.Keys.FirstOrDefault(x => x.IsPathBaseOf(e.FullPath));
        if (targetProject is null)
            return;

        if (_dbs[targetProject].Entrypoints.TryGetValue(e.FullPath, out var entry))
        {
            _dbs[targetProject].Entrypoints.Remove(e.FullPath);
            _lastDeletedEvent = e;
            _lastDeletedEventTime = DateTime.Now;
            await QueueEntrypointsChangedEvent([entry], targetProject);
        }
    }

    /// <summary>
    /// Parses the new file, then raises either a plain change or a move, depending on whether it
    /// matches a recent delete.
    /// </summary>
    private async Task FileCreated(object sender, FileSystemEventArgs e)
    {
        var targetProject = _dbs.Keys.FirstOrDefault(x => x.IsPathBaseOf(e.FullPath));
        if (targetProject is null)
            return;

        // Example: Foo.cs is deleted at t=0 and Foo.cs appears in another folder at t=400 ms while
        // the timer still runs, so it counts as a move. At t=1200 ms the timer has already
        // published the delete, so the file is reported as new.
        var isMoveOperation = _lastDeletedEvent is not null &&
                              e.Name!.GetShortFileName() == _lastDeletedEvent.Name!.GetShortFileName() &&
                              (DateTime.Now - _lastDeletedEventTime).TotalMilliseconds < _moveEventDelayMilliseconds &&
                              _deleteEventTimer!.Enabled;

        var addedEntry = await OnFileAddedOrChanged(e.FullPath, targetProject);

        if (!isMoveOperation)
        {
            await OnEntrypointChanged(addedEntry, targetProject);
        }
        else
        {
            // Stopping the timer keeps the queued delete from being published. The stale list is
            // cleared on the next queue call, because the timer is then disabled.
            _deleteEventTimer?.Stop();
            await OnEntrypointsChangedOnMove([addedEntry], null, targetProject, _lastDeletedEvent!.FullPath, e.FullPath,
                false);
        }

        // Cleared either way, so one delete can pair with at most one later create.
        _lastDeletedEvent = null;
        _lastDeletedEventTime = default;
    }

    /// <summary>
    /// Same move check as FileCreated, but it adds the whole folder and reports workflows and test
    /// cases from it.
    /// </summary>
    private async Task FolderCreated(object sender, FileSystemEventArgs e)
    {
        var targetProject = _dbs.Keys.FirstOrDefault(x => x.IsPathBaseOf(e.FullPath));
        if (targetProject is null)
            return;
        var isMoveOperation = _lastDeletedEvent is not null &&
                              e.Name!.GetShortFileName() == _lastDeletedEvent.Name!.GetShortFileName() &&
                              (DateTime.Now - _lastDeletedEventTime).TotalMilliseconds < _moveEventDelayMilliseconds &&
                              _deleteEventTimer!.Enabled;
        // Runs before the branch, so the new folder's entrypoints are in the map whichever event
        // is raised.
        var (workflows, testCases) = await AddDirectoryToProject(e.FullPath, targetProject);
        if (!isMoveOperation)
        {
            await OnEntrypointsChanged(workflows.Union(testCases).ToArray(), targetProject);
        }
        else
        {
            _deleteEventTimer?.Stop();
            await OnEntrypointsChangedOnMove(workflows.ToArray(), testCases.ToArray(), targetProject,
                _lastDeletedEvent!.FullPath, e.FullPath);
        }

        _lastDeletedEvent = null;
        _lastDeletedEventTime = default;
    }

    private async Task<(ConcurrentBag<IWorkflowEntrypoint> workflows, ConcurrentBag<IWorkflowEntrypoint> testCases)>
        AddDirectoryToProject(string targetFolder, string projectDirectory)
    {
        // The watcher's patterns, such as "*.cs" and "*.xaml", decide which files under the folder
        // are parsed.
        var filters = _internalWatcher!.Filters.ToHashSet();
        // Example: a path ending in ".cs" becomes "*.cs" and passes the filter. The HashSet
        // compares with default string equality, so "*.CS" would not match "*.cs".
        var files = _fileSystem.Directory.GetFiles(targetFolder, "*.*", SearchOption.AllDirectories)
            .Where(x => filters.Contains($"*{_fileSystem.Path.GetExtension(x)}"));
        var codedWorkflowsContainer = new ConcurrentBag<IWorkflowEntrypoint>();
        var codedTestCasesContainer = new ConcurrentBag<IWorkflowEntrypoint>();
        // Files are parsed in parallel and sorted into two thread-safe bags; a file that fails to
        // parse yields null and is left out.
        await Parallel.ForEachAsync(files, async (filePath, ct) =>
        {
            var codedWorkflow = await OnFileAddedOrChanged(filePath, projectDirectory);
            if (codedWorkflow is not null)
            {
                if (codedWorkflow.IsTestCaseEntrypoint)
                {
                    codedTestCasesContainer.Add(codedWorkflow);
                }
                else
                {
                    codedWorkflowsContainer.Add(codedWorkflow);
                }
            }
        });
        return (codedWorkflowsContainer, codedTestCasesContainer);
    }

    /// <summary>
    /// Does no work inline: it schedules a reparse that runs one second after the last change to
    /// that path.
    /// </summary>
    private Task WatcherFileChanged(object sender, FileSystemEventArgs e)
    {
        var targetProject = _dbs.Keys.FirstOrDefault(x => x.IsPathBaseOf(e.FullPath));
        if (targetProject is null)
            return Task.CompletedTask;

        _codedWorkflowDebounceService.RegisterDebouncedAction<string>(string.Format(FileChangedOperation, e.FullPath),
            async (filePath) =>
            {
                // Checked when the debounced action runs, so only files that were mapped at that
                // time are re-parsed; changes to files that never parsed are ignored.
                if (!IsMappedInProject(filePath, targetProject))
                    return;
                var changedEntrypoint = await OnFileAddedOrChanged(filePath, targetProject);
                await OnEntrypointChanged(changedEntrypoint, targetProject, false);
            }, parameter: e.FullPath, delay: TimeSpan.FromSeconds(1));
        return Task.CompletedTask;
    }

    /// <summary>
    /// Parses with semantic info, marks test cases, and stores the result under its path. Any
    /// failure is traced and gives null, which later steps treat as no change.
    /// </summary>
    private async Task<IWorkflowEntrypoint?> OnFileAddedOrChanged(string filePath, string targetProject)
    {
        try
        {
            var logic = await GetEntrypoint(filePath, true);
            if (logic is null)
                return null;
            if (_codedWorkflowDocumentScanner.IsCodedTestCase(filePath))
            {
                logic.IsTestCaseEntrypoint = true;
            }

            // Locked because AddDirectoryToProject calls this from several parallel tasks that
            // write into the same map.
            lock (_dbs[targetProject].Entrypoints)
            {
                _dbs[targetProject].Entrypoints[filePath] = logic;
            }
            return logic;
        }
        catch (Exception ex)
        {
            ex.Trace();
        }

        return null;
    }

    /// <summary>
    /// Returns a new array of the non-test entrypoints. An unknown project gives an empty array; a
    /// null directory throws.
    /// </summary>
    public IWorkflowEntrypoint[] GetWorkflows(string projectDirectory)
    {
        if (projectDirectory == null)
            throw new ArgumentNullException(nameof(projectDirectory));

        if (_dbs.TryGetValue(projectDirectory, out var db))
            return db.Entrypoints.Select(x => x.Value).Where(x => !x.IsTestCaseEntrypoint).ToArray();

        return Enumerable.Empty<IWorkflowEntrypoint>().ToArray();
    }

    public IWorkflowEntrypoint[] GetTestCases(string projectDirectory)
    {
        if (projectDirectory == null)
            throw new ArgumentNullException(nameof(projectDirectory));

        if (_dbs.TryGetValue(projectDirectory, out var db))
            return db.Entrypoints.Select(x => x.Value).Where(x => x.IsTestCaseEntrypoint).ToArray();

        return Enumerable.Empty<IWorkflowEntrypoint>().ToArray();
    }

    private bool IsMappedInProject(string filePath, string projectDirectory)
    {
        return _dbs[projectDirectory].Entrypoints.ContainsKey(filePath);
    }

    /// <summary>
    /// An already registered directory returns at once, without waiting for a registration that may
    /// still be scanning. The check runs outside the lock.
    /// </summary>
    public Task RegisterProjectDirectory(string projectDirectory)
    {
        if (_dbs.ContainsKey(projectDirectory))
            return Task.CompletedTask;
        return Task.Run(async () =>
        {
            try
            {
                await _lock.WaitAsync();
                // Gathers the project's .cs and .xaml files as one set, so each path is parsed
                // once.
                var projectFiles = _codedWorkflowFileSystem.GetCompilableUserDefinedProjectFiles(projectDirectory, "*.cs")
                    .Union(_codedWorkflowFileSystem.GetCompilableUserDefinedProjectFiles(projectDirectory, "*.xaml"))
                    .ToHashSet();

                // Discovery parses all files first and adds semantic info in one batch, instead of
                // once per file.
                var entrypoints = await DiscoverFiles(projectFiles);
                entrypoints.ForEach(item =>
                {
                    if (_codedWorkflowDocumentScanner.IsCodedTestCase(item.FilePath))
                    {
                        item.IsTestCaseEntrypoint = true;
                    }
                });

                // The map is replaced in full only after all parsing ends, so readers never see a
                // partly filled project.
                _dbs[projectDirectory] = new CodedWorkflowDatabaseModel()
                {
                    Entrypoints = entrypoints.ToDictionary(kvp => kvp.FilePath, kvp => kvp),
                };
                // setup FS watcher
                _internalWatcher = _codedWorkflowFileSystemWatcher.RegisterWatcher(projectDirectory,
                    ["*.cs", "*.xaml"]);
                // Handlers go on the new watcher; any failure above is traced and the lock is
                // always released.
                RegisterHandlers();
            }
            catch (Exception e)
            {
                e.Trace();
            }
            finally
            {
                _lock.Release();
            }
        });
    }

    /// <summary>
    /// Parses every file in parallel without semantic info, then gives all coded workflows that
    /// have an entry point to the semantic provider at once. They share one context built from
    /// their cached syntax trees.
    /// </summary>
    private async Task<ConcurrentBag<IWorkflowEntrypoint>> DiscoverFiles(HashSet<string> projectFiles)
    {
        var container = new ConcurrentBag<IWorkflowEntrypoint>();
        await Parallel.ForEachAsync(projectFiles, async (documentPath, ct) =>
        {
            var document = await GetEntrypoint(documentPath);
            if (document is not null)
            {
                container.Add(document);
            }
        });

        if (_semanticTypeProvider is not null)
        {
            var logicsWithEntryPoint = container.OfType<ICodedWorkflowWithEntryPoint>().ToArray();
            var codeSourceFiles = logicsWithEntryPoint.Select(x =>
                new CodeSourceFile(x.FilePath, _syntaxTreeCache.GetSyntaxTree(x.FilePath)));
            await _semanticTypeProvider.AddSemanticInfo(logicsWithEntryPoint,
                new SemanticModelContext(codeSourceFiles));
        }

        return container;
    }

    /// <summary>
    /// C# files are parsed from the cached syntax tree, and semantic info is added only when
    /// requested and a provider exists. XAML files use the XAML parser. Other extensions, and any
    /// exception, give null.
    /// </summary>
    private async Task<IWorkflowEntrypoint?> GetEntrypoint(string filePath, bool addSemanticInfo = false)
    {
        try
        {
            if (filePath.HasCSharpExtension())
            {
                var cSharpRoot = _syntaxTreeCache.GetSyntaxTree(filePath);
                var entrypoint = cSharpRoot.ParseEntryPoint(filePath);
                if (_semanticTypeProvider is not null && entrypoint is not null && addSemanticInfo)
                {
                    var file = new CodeSourceFile(filePath, cSharpRoot);
                    await _semanticTypeProvider.AddSemanticInfo([entrypoint],
                        new SemanticModelContext([file],
                            startIfNoReady: true));
                }

                return entrypoint;
            }
            else if (filePath.HasWorkflowExtension())
            {
                // XAML entrypoints never get semantic info here.
                return Extensions.SyntaxNodeExtensions.ParseXamlEntrypoint(filePath);
            }
        }
        catch (Exception e)
        {
            e.Trace();
            return null;
        }

        return null;
    }

    /// <summary>
    /// Removes the project's map and stops its watcher; an unknown directory is a no-op.
    /// </summary>
    public void UnregisterProjectDirectory(string projectDirectory)
    {
        if (_dbs.ContainsKey(projectDirectory))
        {
            _dbs.Remove(projectDirectory);
            _codedWorkflowFileSystemWatcher.UnregisterWatcher(projectDirectory);
        }
    }

    /// <summary>
    /// Re-applies semantic info to all non-test coded workflows of the project when the provider's
    /// state changes. Failures are only traced.
    /// </summary>
    public async Task OnSemanticProviderStatusChanged(string projectDirectory)
    {
        try
        {
            if (_dbs.TryGetValue(projectDirectory, out var val))
            {
                var codedWorkflows = val.Entrypoints.Values.OfType<ICodedWorkflowWithEntryPoint>()
                    .Where(x => !x.IsTestCaseEntrypoint);
                await _semanticTypeProvider!.AddSemanticInfo([.. codedWorkflows], null);
            }
        }
        catch (Exception e)
        {
            e.Trace();
        }
    }

    /// <summary>
    /// Every watcher event feeds one of the handlers above; each handler finds its project by path
    /// prefix and returns if none matches.
    /// </summary>
    private void RegisterHandlers()
    {
        _internalWatcher!.FileChanged += WatcherFileChanged;
        _internalWatcher.FileCreated += FileCreated;
        _internalWatcher.FileDeleted += FileDeleted;
        _internalWatcher.FolderDeleted += FolderDeleted;
        _internalWatcher.FileRenamed += FileRenamed;
        _internalWatcher.FolderRenamed += FolderRenamed;
        _internalWatcher.FolderCreated += FolderCreated;
    }

    /// <summary>
    /// A null entrypoint, as from a failed parse, raises nothing.
    /// </summary>
    private async Task OnEntrypointChanged(IWorkflowEntrypoint? entrypoint, string projectDirectory,
        bool raiseBeforeEvent = true)
    {
        if (entrypoint is null)
            return;
        // Test cases never raise BeforeWorkflowsChanged; workflows raise it only when
        // raiseBeforeEvent is true.
        if (entrypoint.IsTestCaseEntrypoint)
        {
            await TestCasesChanged.SafeInvokeAsync(this, new WorkflowsEventArgs(entrypoint, projectDirectory));
        }
        else
        {
            if (raiseBeforeEvent)
            {
                await BeforeWorkflowsChanged.SafeInvokeAsync(this, new WorkflowsEventArgs(entrypoint, projectDirectory));
            }

            await WorkflowsChanged.SafeInvokeAsync(this, new WorkflowsEventArgs(entrypoint, projectDirectory));
        }
    }

    /// <summary>
    /// Splits the batch by kind. Workflows raise before and after events, test cases only
    /// TestCasesChanged, and an empty group raises nothing.
    /// </summary>
    private async Task OnEntrypointsChanged(IWorkflowEntrypoint[] entryPoints, string targetProject)
    {
        var workflows = entryPoints.Where(x => !x.IsTestCaseEntrypoint);
        var testCases = entryPoints.Where(x => x.IsTestCaseEntrypoint);
        if (workflows.Any())
        {
            await BeforeWorkflowsChanged.SafeInvokeAsync(this,
                new WorkflowsEventArgs(workflows.ToArray(), targetProject));
            await WorkflowsChanged.SafeInvokeAsync(this, new WorkflowsEventArgs(workflows.ToArray(), targetProject));
        }

        if (testCases.Any())
        {
            await TestCasesChanged.SafeInvokeAsync(this, new WorkflowsEventArgs(testCases.ToArray(), targetProject));
        }
    }

    /// <summary>
    /// Collects deletes and restarts a single timer, so deletes that arrive within the delay are
    /// published together once, after the last one.
    /// </summary>
    private Task QueueEntrypointsChangedEvent(IWorkflowEntrypoint[] deletedEntryPoints, string targetProject)
    {
        lock (_pendingDeletedEntrypoints)
        {
            // A timer that is not running means the previous batch was published or cancelled by a
            // move, so its leftovers are dropped.
            if (_deleteEventTimer is not { Enabled: true })
                _pendingDeletedEntrypoints.Clear();
            _pendingDeletedEntrypoints.AddRange(deletedEntryPoints);
            // Only the latest project is kept, so one batch reports all its deletes under that
            // project.
            _pendingDeleteProject = targetProject;
        }

        if (_deleteEventTimer is null)
        {
            _deleteEventTimer = new System.Timers.Timer(_moveEventDelayMilliseconds);
            // Runs on a thread-pool thread when the delay passes without a new delete or a
            // detected move.
            _deleteEventTimer.Elapsed += async (s, args) =>
            {
                // Stopped first so that the batch is handled once even though the timer would
                // otherwise repeat.
                _deleteEventTimer.Stop();
                IWorkflowEntrypoint[] pending;
                string pendingProject;
                lock (_pendingDeletedEntrypoints)
                {
                    pending = _pendingDeletedEntrypoints.ToArray();
                    _pendingDeletedEntrypoints.Clear();
                    pendingProject = _pendingDeleteProject!;
                }
                // The list was copied and cleared under the lock, so deletes queued during
                // publishing start a fresh batch.
                await OnEntrypointsChanged(pending, pendingProject);
            };
            _deleteEventTimer.Start();
        }
        else
        {
            // Stop then Start restarts the countdown, so each new delete pushes the publish time
            // back by the full delay.
            _deleteEventTimer.Stop();
            _deleteEventTimer.Start();
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Raises BeforeWorkflowsChanged with a map of changed entrypoints, then WorkflowsChanged for
    /// the workflows and TestCasesChanged for the test cases; an empty or null group raises
    /// nothing.
    /// </summary>
    private async Task OnEntrypointsChangedOnMove(IWorkflowEntrypoint[]? workflows, IWorkflowEntrypoint[]? testCases,
        string projectDirectory,
        string oldPath, string newPath, bool isFolder = true)
    {
        if (workflows is { Length: > 0 })
        {
            if (isFolder)
            {
                // The counter pairs each rebased path with the workflow at the same index, because
                // Select and ToDictionary walk the array in order.
                int i = 0;
                var changedEntrypoints = workflows!.Select(x => x.FilePath.RebasePath(newPath, oldPath))
                    .ToDictionary(x => x, y => workflows[i++]);
                // when a folder is renamed, we need to send delete evetns for the previous folder
                await BeforeWorkflowsChanged.SafeInvokeAsync(this, new WorkflowsChangedEventArgs(testCases, projectDirectory)
                {
                    ChangedEntrypoints = changedEntrypoints
                });
            }
            else
            {
                // A single-file move maps the old path to the workflow whose path equals the new
                // one, which is null if none matches.
                await BeforeWorkflowsChanged.SafeInvokeAsync(this, new WorkflowsChangedEventArgs(testCases, projectDirectory)
                {
                    ChangedEntrypoints = new()
                    {
                        { oldPath, workflows!.FirstOrDefault(x => x.FilePath.IsPathEqual(newPath)) }
                    }
                });
            }

            // Raised after the before event so that handlers see the old-to-new mapping before the
            // updated workflows.
            await WorkflowsChanged.SafeInvokeAsync(this, new WorkflowsEventArgs(workflows, projectDirectory));
        }

        // Test cases are reported apart from workflows and get no before event.
        if (testCases is { Length: > 0 })
        {
            await TestCasesChanged.SafeInvokeAsync(this, new WorkflowsEventArgs(testCases, projectDirectory));
        }
    }
}
