/*
 * Opens workflow files for the trigger transform by joining a relative path onto the directory
 * given to Initialize. Initialize must therefore run first. The stream is returned as an already
 * completed task, and the caller must dispose it.
 */
using System.IO;
using System.IO.Abstractions;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public class StandaloneWorkflowStreamProvider : IStandaloneWorkflowStreamProvider
{
    private readonly IFileSystem _fileSystem;
    private string _projectDir;

    public StandaloneWorkflowStreamProvider(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }
    
    public void Initialize(string projectDir)
    {
        _projectDir = projectDir;
    }

    public Task<Stream> GetWorkflowStream(string relativeWorkflowPath, CancellationToken ct)
    {
        var fullPath = _fileSystem.Path.Combine(_projectDir, relativeWorkflowPath);
        return Task.FromResult<Stream>(_fileSystem.File.OpenRead(fullPath));
    }
}
