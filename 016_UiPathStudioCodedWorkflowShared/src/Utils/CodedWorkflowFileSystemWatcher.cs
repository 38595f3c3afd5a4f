using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils
{
    /// <summary>
    /// Handles file system events for coded workflows, allowing for filtering of specific file types
    /// and excluding certain folders from triggering events.
    /// </summary>
    public class CodedWorkflowFileSystemWatcher : IDisposable
    {
        /// <summary>
        /// List of folder paths that are excluded from triggering file system watcher events.
        /// </summary>
        /// <remarks>
        /// This list contains absolute paths that should not trigger file system change events
        /// when modifications occur within these directories.
        /// </remarks>
        private readonly System.Collections.Generic.List<string> _excludedFolders = new();

        private readonly FileSystemWatcher _fileSystemWatcher;
        private readonly System.Collections.Generic.HashSet<string> _matchExtensions = [];
        
        /// <summary>
        /// Semaphore used to synchronize file system watcher operations and prevent concurrent
        /// execution of event handlers for file system changes.
        /// </summary>
        /// <remarks>
        /// This synchronization primitive ensures thread safety when multiple file system events
        /// occur simultaneously, preventing race conditions during event processing.
        /// </remarks>
        private readonly SemaphoreSlim _semaphore = new(1);

        private readonly ICodedWorkflowFileSystemService _codedWorkflowFileSystemService;
        private readonly string _targetPath;
        private readonly IFileSystem _fileSystem;

        public event AsyncEventHandler<FileSystemEventArgs> FileChanged;

        public event AsyncEventHandler<FileSystemEventArgs> FileCreated;

        public event AsyncEventHandler<FileSystemEventArgs> BeforeFileCreated;

        public event AsyncEventHandler<FileSystemEventArgs> BeforeFileChanged;

        public event AsyncEventHandler<FileSystemEventArgs> FileDeleted;

        public event AsyncEventHandler<RenamedEventArgs> FileRenamed;

        public event AsyncEventHandler<FileSystemEventArgs> FolderCreated;

        public event AsyncEventHandler<FileSystemEventArgs> FolderDeleted;

        public event AsyncEventHandler<RenamedEventArgs> FolderRenamed;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodedWorkflowFileSystemWatcher"/> class.
        /// </summary>
        /// <param name="fileSystem">The <see cref="IFileSystem"/> to use for file system operations.</param>
        /// <param name="targetPath">The root path to be watched</param>
        /// <param name="filters">The file types to let pass the filter</param>
        /// <param name="codedWorkflowFileSystemService">
        /// The <see cref="ICodedWorkflowFileSystemService"/> to use for file system operations related to coded workflows.
        /// </param>
        public CodedWorkflowFileSystemWatcher(IFileSystem fileSystem, string targetPath, string[] filters,
            ICodedWorkflowFileSystemService codedWorkflowFileSystemService)
        {
            _targetPath = targetPath;
            _matchExtensions = filters.Select(x => x.Trim('*')).ToHashSet();
            _fileSystem = fileSystem;

            _fileSystemWatcher = new FileSystemWatcher(fileSystem.Path.GetFullPath(_targetPath))
            {
                IncludeSubdirectories = true,
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite
            };
            Filters = filters;
            
            _fileSystemWatcher.Changed += OnChanged;
            _fileSystemWatcher.Created += OnCreated;
            _fileSystemWatcher.Deleted += OnDeleted;
            _fileSystemWatcher.Renamed += OnRenamed;

            _codedWorkflowFileSystemService = codedWorkflowFileSystemService;

            _fileSystemWatcher.EnableRaisingEvents = true;
            
            AddExcludedFolder(_fileSystem.Path.Combine(_targetPath, ".objects"));
        }

        /// <summary>
        /// Gets or sets the file filters applied to the file system watcher.
        /// </summary>
        /// <remarks>
        /// This property specifies which files should be monitored by the file system watcher.
        /// Multiple filters can be applied using wildcard patterns.
        /// </remarks>
        public string[] Filters { get; set; }        

        /// <summary>
        /// Adds a folder path to the list of excluded folders. File system events within these folders will be ignored.
        /// </summary>
        /// <param name="folderPath">The folder path to exclude from file system watching.</param>
        public void AddExcludedFolder(string folderPath)
        {
            var fullPath = _fileSystem.Path.GetFullPath(folderPath);
            _excludedFolders.Add(fullPath);
        }

        private bool ShouldIgnoreEvent(string fullPath)
        {
            if (_codedWorkflowFileSystemService.IsNotPartOfProject(fullPath, _targetPath))
                return true;

            // Normalize paths for comparison
            var watcherRoot = Path.GetFullPath(_targetPath);
            var changedPath = Path.GetFullPath(fullPath);

            // Exclusions only apply to rooted paths inside the watched root
            if (Path.IsPathRooted(changedPath) &&
                changedPath.StartsWith(watcherRoot, StringComparison.OrdinalIgnoreCase))
            {
                foreach (var excluded in _excludedFolders)
                {
                    if (changedPath.StartsWith(excluded, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }

            return false;
        }

        private async void OnChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                await _semaphore.WaitAsync();
                
                if (ShouldIgnoreEvent(e.FullPath) || _fileSystem.Directory.Exists(e.FullPath))
                    return; // folder changed is not interesting

                var fileExtension = _fileSystem.Path.GetExtension(e.FullPath);
                var match = _matchExtensions.Contains(fileExtension);
                if (!match)
                    return;
                
                if (BeforeFileChanged is not null)
                {
                    await AsyncEventInvoker.InvokeAsync(BeforeFileChanged, this, e);
                }

                if (FileChanged is not null)
                {
                    await AsyncEventInvoker.InvokeAsync(FileChanged, this, e);
                }
            }
            catch (Exception e2)
            {
                e2.Trace();
            }
            finally
            {
               _semaphore.Release();
            }
        }

        private async void OnCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                await _semaphore.WaitAsync();

                if (ShouldIgnoreEvent(e.FullPath))
                    return;

                if (IsFilePath(e.FullPath))
                {
                    var fileExtension = _fileSystem.Path.GetExtension(e.FullPath);
                    var match = _matchExtensions.Contains(fileExtension);
                    if (!match)
                        return;

                    if (BeforeFileCreated is not null)
                    {
                        await AsyncEventInvoker.InvokeAsync(BeforeFileCreated, this, e);
                    }

                    if (FileCreated is not null)
                    {
                        await AsyncEventInvoker.InvokeAsync(FileCreated, this, e);
                    }
                }
                else if (FolderCreated is not null)
                {
                    await AsyncEventInvoker.InvokeAsync(FolderCreated, this, e);
                }
            }
            catch (Exception e2)
            {
                e2.Trace();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async void OnDeleted(object sender, FileSystemEventArgs e)
        {
            try
            {
                await _semaphore.WaitAsync();
                if (ShouldIgnoreEvent(e.FullPath))
                    return;

                if (IsFilePath(e.FullPath))
                {
                    var fileExtension = _fileSystem.Path.GetExtension(e.FullPath);
                    var match = _matchExtensions.Contains(fileExtension);
                    if (!match)
                        return;

                    if (FileDeleted is not null)
                    {
                        await AsyncEventInvoker.InvokeAsync(FileDeleted, this, e);
                    }
                }
                else if (FolderDeleted is not null)
                {
                    await AsyncEventInvoker.InvokeAsync(FolderDeleted, this, e);
                }
            }
            catch (Exception e2)
            {
                e2.Trace();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async void OnRenamed(object sender, RenamedEventArgs e)
        {
            try
            {
                await _semaphore.WaitAsync();
                if (ShouldIgnoreEvent(e.FullPath))
                    return;

                if (IsFilePath(e.FullPath))
                {
                    var fileExtension = _fileSystem.Path.GetExtension(e.FullPath);
                    var match = _matchExtensions.Contains(fileExtension);
                    if (!match)
                        return;

                    if (FileRenamed is not null)
                    {
                        await AsyncEventInvoker.InvokeAsync(FileRenamed, this, e);
                    }
                }
                else if (FolderRenamed is not null)
                {
                    await AsyncEventInvoker.InvokeAsync(FolderRenamed, this, e);
                }
            }
            catch (Exception e2)
            {
                e2.Trace();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public void Dispose()
        {
            _fileSystemWatcher.Dispose();
        }

        private static bool IsFilePath(string path)
        {
            return Path.GetExtension(path).IsNotNullOrEmpty();
        }
    }
}
