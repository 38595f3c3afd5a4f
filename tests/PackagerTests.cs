/*
 * Tests the packager's publish, pack and restore jobs end to end, using temporary folders and a
 * local OrchestratorServer. xUnit creates a new instance for each fact, so every test gets its own
 * temp folder and a freshly started server, and Dispose stops the server and deletes the folder.
 * Packages are built here by PackSample.MakePackage or by hand. They are then pushed directly
 * through NuGetPackageUploader or through the command-line verbs via PackSample.RunVerb. Each test
 * checks the outcome by reading the feed folder, the server's HTTP listing or the produced nupkg.
 * The collection definition at the end shares its name with PackJobsTests and disables
 * parallelization, so neither class runs beside other tests.
 */
using System.Text.Json.Nodes;
using NuGet.Frameworks;
using NuGet.Packaging;
using NuGet.Versioning;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Publish.Services;
using Xunit;
using static UiPath.Models.NuGetFeed;

namespace UiPath.Tests;

// The packager's jobs (part 029): pack and restore of a sample project, and packages pushed by its NuGet
// uploader to a folder feed and to the NuGet feed of the orchestration-server stand-in
// (stubs/OrchestratorServer) on 127.0.0.1.
[Collection(nameof(PackagerTests))]
public sealed class PackagerTests : IDisposable
{
    /// <summary>
    /// One folder per test instance, holding made packages, feeds, copies of sample projects and
    /// outputs.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("packager-tests").FullName;
    private readonly OrchestratorServer.Server _server;

    public PackagerTests()
    {
        // The port comes from Part006Tests.FreePort; feed URLs are formed by appending
        // "nuget/Processes" to the server's BaseAddress.
        _server = new OrchestratorServer.Server(Part006Tests.FreePort());
        _server.Start();
    }

    public void Dispose()
    {
        // The server is stopped before the folder is removed, and the delete is recursive because
        // feeds and restores create subfolders.
        _server.Dispose();
        Directory.Delete(_folder, recursive: true);
    }

    /// <summary>The sample project's dependency, made here rather than kept as a binary: one content file.</summary>
    private string MakePackage(string id, string version) => PackSample.MakePackage(_folder, id, version);

    /// <summary>
    /// Uploads a single package with a timeout argument of 60; the failure tests rely on a failed
    /// upload surfacing as an exception from this task.
    /// </summary>
    private static Task<UiPath.Studio.App.Publish.PublishPackagesResult> Push(string package, string feed) =>
        new NuGetPackageUploader().UploadAsync(Request(package, feed), 60);

    private static PushPackagesRequest Request(string package, string feed)
    {
        // The same NuGet publish method and fixed API key are used whether the feed is a folder
        // path or the server's URL.
        var request = new PushPackagesRequest
        {
            FeedModel = new FeedModel { FeedUrl = feed, ApiKey = "key", PublishMethod = PackagePublishMethod.NuGet }
        };
        request.PackagesPaths.Add(package);
        return request;
    }

    [Fact]
    public async Task Publish_to_a_folder_feed_puts_the_package_in_the_folder()
    {
        var feed = Directory.CreateDirectory(Path.Combine(_folder, "feed")).FullName;

        var result = await Push(MakePackage("Sample.Dependency", "1.0.0"), feed);

        Assert.True(result.Succeeded);
        Assert.Equal(("Sample.Dependency", "1.0.0"), (result.Packages.Single().Id, result.Packages.Single().Version));
        // The uploader may file the package in a subfolder and under a lowercased name, so the
        // search recurses and ignores case; exactly one match proves a single copy was written.
        Assert.Single(Directory.EnumerateFiles(feed, "sample.dependency.1.0.0.nupkg", new EnumerationOptions { RecurseSubdirectories = true, MatchCasing = MatchCasing.CaseInsensitive }));
    }

    [Fact]
    public async Task Publish_to_the_orchestration_server_feed_stores_the_package_and_lists_it_back()
    {
        var feed = _server.BaseAddress + "nuget/Processes";

        await Push(MakePackage("Sample.Process", "1.0.1"), feed);

        using var http = new HttpClient();
        // The feed URL answers a GET with a JSON array of Id/Version entries; Single holds because
        // each test starts its own server with an empty feed.
        var listed = JsonNode.Parse(await http.GetStringAsync(feed)).AsArray().Single();
        Assert.Equal(("Sample.Process", "1.0.1"), ((string)listed["Id"], (string)listed["Version"]));
        // Byte-for-byte equality with the file MakePackage wrote shows the server stores the
        // upload unchanged; the path is rebuilt as "<id>.<version>.nupkg" in the test folder.
        var stored = await http.GetByteArrayAsync(feed + "/Sample.Process/1.0.1");
        Assert.Equal(File.ReadAllBytes(Path.Combine(_folder, "Sample.Process.1.0.1.nupkg")), stored);
    }

    [Fact]
    public async Task Publishing_the_same_version_twice_to_the_server_feed_fails()
    {
        var feed = _server.BaseAddress + "nuget/Processes";
        var package = MakePackage("Sample.Process", "1.0.2");
        await Push(package, feed);

        // The second push of an id and version the feed already holds must throw; any exception
        // type satisfies the test.
        await Assert.ThrowsAnyAsync<Exception>(() => Push(package, feed));
    }

    [Fact]
    public async Task Publishing_a_package_that_does_not_exist_fails()
    {
        var feed = Directory.CreateDirectory(Path.Combine(_folder, "feed")).FullName;

        // The nupkg is never created, so the upload must fail before anything reaches the feed,
        // and the folder stays empty even of subfolders.
        await Assert.ThrowsAnyAsync<Exception>(() => Push(Path.Combine(_folder, "missing.1.0.0.nupkg"), feed));
        Assert.Empty(Directory.EnumerateFiles(feed, "*", SearchOption.AllDirectories));
    }

    // The start's verbs, run through its command line as `publish -f <nupkg> -u <feed>` is.
    private static Task<UiPath.Studio.Contracts.ICommandLineExecuteResult> RunVerb(params string[] args) => PackSample.RunVerb(args);

    [Fact]
    public async Task Publish_verb_lands_the_package_in_the_stand_in_feed()
    {
        var feed = _server.BaseAddress + "nuget/Processes";

        var result = await RunVerb("publish", "-f", MakePackage("Sample.Verb", "2.0.0"), "-u", feed, "-k", "key");

        Assert.Equal(0, result.ExitCode);
        // On success the verb reports exit code 0 and the message "<id> <version> -> <feed>"; the
        // listing below confirms the push really reached the server.
        Assert.Equal($"Sample.Verb 2.0.0 -> {feed}", result.Message);
        using var http = new HttpClient();
        var listed = JsonNode.Parse(await http.GetStringAsync(feed)).AsArray().Single();
        Assert.Equal(("Sample.Verb", "2.0.0"), ((string)listed["Id"], (string)listed["Version"]));
    }

    [Fact]
    public async Task Publish_verb_of_a_missing_package_ends_with_an_error_and_pushes_nothing()
    {
        var feed = Directory.CreateDirectory(Path.Combine(_folder, "feed")).FullName;

        var result = await RunVerb("publish", "-f", Path.Combine(_folder, "missing.1.0.0.nupkg"), "-u", feed);

        // The verb reports a failed push as exit code 1 rather than throwing, and it leaves the
        // feed untouched.
        Assert.Equal(1, result.ExitCode);
        Assert.Empty(Directory.EnumerateFiles(feed, "*", SearchOption.AllDirectories));
    }

    // The append step of template packing (NugetPackageAppendSession over NugetPackageUnpacker): an
    // existing package is unpacked to a temporary folder, its contentFiles become one file group and
    // its tags are read back; disposing the session removes the folder.
    [Fact]
    public async Task Append_session_takes_the_content_files_and_tags_of_an_existing_package()
    {
        // Built by hand rather than with MakePackage because it needs tags and a file under
        // contentFiles/any/any instead of content/.
        var builder = new PackageBuilder { Id = "Sample.Template", Version = NuGetVersion.Parse("1.0.0"), Description = "template" };
        builder.Authors.Add("tests");
        builder.Tags.Add("UiPathTemplate");
        builder.Tags.Add("Sample");
        var content = Path.Combine(_folder, "Main.xaml");
        File.WriteAllText(content, "<Activity />");
        builder.Files.Add(new PhysicalPackageFile { SourcePath = content, TargetPath = "contentFiles/any/any/Main.xaml" });
        var package = Path.Combine(_folder, "Sample.Template.1.0.0.nupkg");
        using (var stream = File.Create(package))
        {
            builder.Save(stream);
        }

        string unpacked;
        // The last argument is the factory the session uses to open the archive by path; the using
        // block disposes the session so its cleanup can be checked afterwards.
        using (var session = new NugetPackageAppendSession(package, new System.IO.Abstractions.FileSystem(),
                   new UiPath.Studio.App.Wrappers.ZipFileService(), path => new UiPath.Studio.ProjectPackager.Wrappers.PackageArchiveReaderWrapper(path)))
        {
            var result = await session.Execute();

            // The unpack path is kept outside the using block so its removal can be asserted after
            // disposal.
            unpacked = result.TempUnpackDir.FullName;
            // The file group's base path is the unpacked contentFiles folder, and its destination
            // keeps the relative name "contentFiles".
            Assert.Equal(Path.Combine(unpacked, "contentFiles"), result.Group.Value.BasePath);
            Assert.Equal("contentFiles", result.Group.Value.Destination);
            Assert.True(File.Exists(Path.Combine(unpacked, "contentFiles", "any", "any", "Main.xaml")));
            // Tags come back in the order they were added.
            Assert.Equal(new[] { "UiPathTemplate", "Sample" }, result.Tags);
        }

        Assert.False(Directory.Exists(unpacked));
    }

    [Fact]
    public async Task Append_session_of_a_missing_package_fails_with_a_recoverable_error()
    {
        using var session = new NugetPackageAppendSession(Path.Combine(_folder, "missing.nupkg"), new System.IO.Abstractions.FileSystem(),
            new UiPath.Studio.App.Wrappers.ZipFileService(), path => new UiPath.Studio.ProjectPackager.Wrappers.PackageArchiveReaderWrapper(path));

        // A missing archive fails with exactly RecoverableException, raised by Execute rather than
        // by the constructor.
        await Assert.ThrowsAsync<UiPath.Studio.Contracts.RecoverableException>(() => session.Execute());
    }

    // A copy of tests/data/SampleProcess (a sequence workflow with arguments) whose one dependency,
    // Sample.Dependency, comes from a folder feed; the machine's configured feeds are left out.
    private (string Project, string Feed) SampleProject(string dependencyVersion)
    {
        var feed = Directory.CreateDirectory(Path.Combine(_folder, "restore-feed")).FullName;
        // The nupkg is moved into restore-feed under its "<id>.<version>" name; dependencyVersion
        // sets only what the feed holds, and the restore tests succeed with "1.0.0" and expect
        // failure with "2.0.0".
        File.Move(MakePackage("Sample.Dependency", dependencyVersion), Path.Combine(feed, $"Sample.Dependency.{dependencyVersion}.nupkg"));
        return (PackSample.CopyData("SampleProcess", _folder), feed);
    }

    // The restore verb (ProjectPackagerService.RestoreProject) on the sample project.
    private async Task<(int ExitCode, string Destination)> Restore(string dependencyVersion)
    {
        var (project, feed) = SampleProject(dependencyVersion);
        var destination = Path.Combine(_folder, "restored");

        // -s names the only source; the destination is not created beforehand, so its absence
        // after a failure can be asserted.
        var result = await RunVerb("restore", "-p", project, "-d", destination, "-s", feed);
        return (result.ExitCode, destination);
    }

    // The pack verb (ProjectPackagerService.PackProjectExternal) on the sample project: the workflows
    // compiled by the activity compiler's command line, the descriptor files beside the sources.
    [Fact]
    public async Task Pack_verb_packs_the_sample_process_with_its_compiled_workflow_and_descriptor_files()
    {
        var (project, feed) = SampleProject("1.0.0");
        var output = Path.Combine(_folder, "out");

        // The pack moves the process's current directory to the project folder, so it is saved and
        // put back to keep later relative paths valid.
        var currentDirectory = Environment.CurrentDirectory;
        var result = await RunVerb("pack", "-p", project, "-o", output, "-s", feed, "-a", "tests");
        Environment.CurrentDirectory = currentDirectory; // the pack works from the project's folder

        Assert.Equal(0, result.ExitCode);
        // On success the verb's message is the path of the written nupkg, named
        // "<project>.<version>.nupkg" in the output folder.
        Assert.Equal(Path.Combine(output, "SampleProcess.1.0.0.nupkg"), result.Message);
        using var package = new PackageArchiveReader(result.Message);
        var files = package.GetFiles().ToList();
        // The compiled workflow assembly sits under lib/net6.0, while sources and descriptor files
        // go under content/.
        Assert.Contains("lib/net6.0/SampleProcess.dll", files);
        Assert.Contains("content/Main.xaml", files);
        Assert.Contains("content/entry-points.json", files);
        Assert.Contains("content/package-descriptor.json", files);
        var entryPoint = JsonNode.Parse(package.GetStream("content/entry-points.json"))["entryPoints"].AsArray().Single();
        Assert.Equal("Main.xaml", (string)entryPoint["filePath"]);
        // Input argument names are listed in the order the workflow declares them.
        Assert.Equal(new[] { "in_Name", "in_Count" }, entryPoint["input"]["properties"].AsObject().Select(p => p.Key));
        Assert.Equal("Sample.Dependency", package.NuspecReader.GetDependencyGroups().Single().Packages.Single().Id);
        // The project file the pack saves back keeps its dependencies' ids as written.
        Assert.Contains("\"Sample.Dependency\"", File.ReadAllText(Path.Combine(project, "project.json")));
    }

    [Fact]
    public async Task Restore_puts_the_dependency_of_the_sample_project_in_the_destination()
    {
        var (exitCode, destination) = await Restore("1.0.0");

        Assert.Equal(0, exitCode);
        // Names are lowercased before comparing because the restore may store the file in a
        // different case than the feed.
        Assert.Equal(new[] { "sample.dependency.1.0.0.nupkg" }, Directory.GetFiles(destination).Select(f => Path.GetFileName(f).ToLowerInvariant()));
    }

    [Fact]
    public async Task Restore_of_a_project_without_dependencies_succeeds_with_an_empty_destination()
    {
        var project = PackSample.CopyData("analyzer/CleanProject", _folder);
        var destination = Path.Combine(_folder, "restored");

        // An empty feed suffices because nothing needs fetching, and the destination must still be
        // created, since GetFiles throws on a missing folder.
        var result = await RunVerb("restore", "-p", project, "-d", destination, "-s", Directory.CreateDirectory(Path.Combine(_folder, "feed")).FullName);

        Assert.Equal(0, result.ExitCode);
        Assert.Empty(Directory.GetFiles(destination));
    }

    [Fact]
    public async Task Restore_that_fails_leaves_no_download_folder_in_the_temp_folder()
    {
        var temp = Directory.CreateDirectory(Path.Combine(_folder, "temp")).FullName;
        var previous = Environment.GetEnvironmentVariable("TMPDIR");
        // On Unix, Path.GetTempPath reads TMPDIR, so redirecting it captures any download folders
        // the restore makes; the finally block puts back the previous value even if the assertion
        // fails.
        Environment.SetEnvironmentVariable("TMPDIR", temp);
        try
        {
            Assert.Equal(1, (await Restore("2.0.0")).ExitCode);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TMPDIR", previous);
        }

        // Folders whose name parses as a GUID are taken as the restore's download folders; none
        // may remain after the failed restore.
        Assert.DoesNotContain(Directory.GetDirectories(temp), d => Guid.TryParse(Path.GetFileName(d), out _));
    }

    [Fact]
    public async Task Restore_of_a_dependency_no_feed_holds_fails_and_fills_no_destination()
    {
        var (exitCode, destination) = await Restore("2.0.0");

        Assert.Equal(1, exitCode);
        // A failed restore must not even create the destination folder.
        Assert.False(Directory.Exists(destination));
    }
}

// The pack works from the project's folder (the process's current directory): no other test runs
// beside these.
[CollectionDefinition(nameof(PackagerTests), DisableParallelization = true)]
public sealed class PackagerTestsCollection
{
}
