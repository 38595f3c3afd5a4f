/*
 * Tests two parts of the coded workflow layer: a folder watcher that raises FileCreated for files
 * matching *.cs, and a design-time type cache. Each watcher test builds a watcher over a fresh
 * temp folder and holds an async handler inside an await on a TaskCompletionSource. One test
 * checks that a second file is still reported while the first is being handled. The other checks
 * that disposing mid-handler lets the handler finish. The cache test checks that types returned by
 * GetTypesForFile stay as they were after the file entry is deleted.
 */
using System.IO.Abstractions;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// The coded workflow shared layer (part 016): the project folder watcher and the design-time type cache.
/// </summary>
public class Part016Tests
{
    /// <summary>
    /// Upper bound for every wait on a handler signal, so a watcher that never raises the event
    /// fails the test instead of hanging it.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Builds a watcher over root that matches only *.cs files on the real file system.
    /// </summary>
    private static CodedWorkflowFileSystemWatcher Watcher(string root) =>
        new(new FileSystem(), root, ["*.cs"], new FileSystemProviderService(new FileSystem(), null));

    [Fact]
    public async Task AFileCreatedWhileAnotherIsHandledIsReported()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        using var watcher = Watcher(root);
        // first signals that the handler has been entered for First.cs, release keeps that handler
        // parked in its await, and second signals that Second.cs was reported.
        var (first, release, second) = (new TaskCompletionSource(), new TaskCompletionSource(), new TaskCompletionSource());
        watcher.FileCreated += async (_, e) =>
        {
            if (e.Name == "First.cs")
            {
                first.TrySetResult();
                await release.Task;
            }
            else if (e.Name == "Second.cs")
                second.TrySetResult();
        };

        File.WriteAllText(Path.Combine(root, "First.cs"), "");
        await first.Task.WaitAsync(Wait);
        // Second.cs is written while the First.cs handler is still waiting on release, so the test
        // passes only if a file created during another file's handling is reported.
        File.WriteAllText(Path.Combine(root, "Second.cs"), "");
        release.SetResult();

        await second.Task.WaitAsync(Wait);
    }

    [Fact]
    public async Task DisposingWhileAFileIsHandledLetsTheHandlingFinish()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        var watcher = Watcher(root);
        var (handling, release) = (new TaskCompletionSource(), new TaskCompletionSource());
        watcher.FileCreated += async (_, _) =>
        {
            handling.TrySetResult();
            await release.Task;
        };

        File.WriteAllText(Path.Combine(root, "First.cs"), "");
        await handling.Task.WaitAsync(Wait);
        // The watcher is disposed while the handler is parked in its await, and releasing
        // afterwards resumes the handler after the watcher is gone.
        watcher.Dispose();
        // The handler ends here, on this thread; a throw out of it would end the process.
        release.SetResult();
    }

    [Fact]
    public void TheTypesOfAFileAreThoseItHadWhenAskedFor()
    {
        var cache = new DesignTimeTypeDefinitionCache();
        cache.SetFileModel("A.cs", [new TypeDefinitionModel("A.cs", "Ns.A")]);

        var types = cache.GetTypesForFile("A.cs");
        // Deleting the entry after the call checks that the returned types were taken at the time
        // of asking rather than read from the cache later.
        cache.DeleteFileEntry("A.cs");

        Assert.Equal(["Ns.A"], types.Select(t => t.Type));
    }
}
