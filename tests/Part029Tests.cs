/*
 * Packs the SampleTests project end to end through the pack command and reads the resulting NuGet
 * package to check its files and its packed project.json. Each test gets its own temp folder,
 * created with the instance and deleted in Dispose. SampleTests builds a testing activities
 * package of the chosen version into a folder feed, copies the sample, and rewrites the dependency
 * version in project.json. Tests that vary the project edit project.json through ProjectFile and
 * WriteProjectFile before packing. The collection attribute keeps these tests from running in
 * parallel with the packager tests.
 */
using System.Text.Json.Nodes;
using System.Xml.Linq;
using NuGet.Packaging;
using Xunit;

namespace UiPath.Tests;

// The pack of a test project (029 TestsPackProcessor) from the start: tests/data/SampleTests holds a
// test case over a data variation file, one over a test-data queue, one over an entity and a mock of
// the workflow under test; its UiPath.Testing.Activities dependency is made here, in a folder feed.
[Collection(nameof(PackagerTests))]
public sealed class Part029Tests : IDisposable
{
    /// <summary>
    /// Created per test instance, so every test starts from an empty folder, and Dispose removes it
    /// with all its contents.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("part029-tests").FullName;

    public void Dispose() => Directory.Delete(_folder, recursive: true);

    private (string Project, string Feed) SampleTests(string testingVersion = "23.10.0")
    {
        var feed = Path.Combine(_folder, "feed");
        PackSample.MakePackage(feed, "UiPath.Testing.Activities", testingVersion);
        var project = PackSample.CopyData("SampleTests", _folder);
        var projectFile = Path.Combine(project, "project.json");
        // The sample pins [23.10.0], and the text is replaced so the dependency matches the
        // package just put in the feed.
        File.WriteAllText(projectFile, File.ReadAllText(projectFile).Replace("[23.10.0]", $"[{testingVersion}]"));
        return (project, feed);
    }

    private Task<UiPath.Studio.Contracts.ICommandLineExecuteResult> Pack(string project, string feed, bool asTests = true) =>
        PackSample.RunVerb(["pack", "-p", project, "-o", Path.Combine(_folder, "out"), "-s", feed, "-a", "tests", .. asTests ? new[] { "-t", "Tests" } : []]);

    private static JsonNode ProjectFile(string project) => JsonNode.Parse(File.ReadAllText(Path.Combine(project, "project.json")));

    private static void WriteProjectFile(string project, JsonNode json) => File.WriteAllText(Path.Combine(project, "project.json"), json.ToJsonString());

    [Fact]
    public async Task Pack_of_a_test_project_holds_its_test_cases_with_one_setup_workflow_per_queue_or_entity_variation()
    {
        var (project, feed) = SampleTests();

        var result = await Pack(project, feed);

        Assert.Equal(0, result.ExitCode);
        // On success, the result message is the path of the written package.
        using var package = new PackageArchiveReader(result.Message);
        var files = package.GetFiles().ToList();
        Assert.Contains("lib/net6.0/SampleTests.dll", files);
        Assert.Contains("content/Mocks/MainMock.xaml", files);
        Assert.Contains("content/Mocks/mock_config.json", files);
        Assert.Contains("content/.variations/Names.csv", files);
        Assert.Contains("content/.variations/config.json", files);
        Assert.Contains("content/CoverageMergeHelperWorkflow.xaml", files);
        Assert.DoesNotContain("content/PerformanceTestingBootloaderWorkflow.cs", files);
        var packed = JsonNode.Parse(package.GetStream("content/project.json"));
        Assert.Equal("CoverageMergeHelperWorkflow.xaml", (string)packed["coverageMergeWorkflowPath"]);
        // Maps each entry point's file path to its unique id and its isPrivate flag, which reads
        // as null when absent.
        var entryPoints = packed["entryPoints"].AsArray().ToDictionary(e => (string)e["filePath"], e => ((string)e["uniqueId"], (bool?)e["isPrivate"]));
        // The three test cases keep their ids and carry no isPrivate, while each generated setup
        // is marked private.
        Assert.Equal(new Dictionary<string, (string, bool?)>
        {
            ["TestCase.xaml"] = ("0624663a-6ed8-44f7-af39-d8c68ed2e535", null),
            ["QueueTestCase.xaml"] = ("fb16ae3c-5baf-494f-9a71-485c85dcd28b", null),
            ["EntityTestCase.xaml"] = ("6f981353-7ac8-4c33-bb26-ef2c915f3262", null),
            // the setup's id is the one its variation file names
            [".generated/.setup/TestDataSetup_OrdersQueue.xaml"] = ("43892499-fab6-4d52-b982-8638b176ba39", true),
            [".generated/.setup/TestDataSetup_Customers.xaml"] = ("82503792-9616-4c88-8807-b3372d064241", true),
        }, entryPoints);
        // Keyed by file name, so a repeated name in the collection would throw here.
        var infos = packed["designOptions"]["fileInfoCollection"].AsArray().ToDictionary(i => (string)i["fileName"]);
        // a file variation has no setup and stays on its test case; the others move to their setup
        Assert.Equal(".variations/Names.csv", (string)infos["TestCase.xaml"]["dataVariationFilePath"]);
        Assert.Null(infos["QueueTestCase.xaml"]["dataVariationFilePath"]);
        // The queue setup lists the queue test case's id as its only dependent.
        Assert.Equal("fb16ae3c-5baf-494f-9a71-485c85dcd28b", (string)infos[".generated/.setup/TestDataSetup_OrdersQueue.xaml"]["dependentTestCaseIds"].AsArray().Single());
        Assert.Equal("TestDataSetup", (string)infos[".generated/.setup/TestDataSetup_Customers.xaml"]["testCaseType"]);
        var queueSetup = XDocument.Load(package.GetStream("content/.generated/.setup/TestDataSetup_OrdersQueue.xaml"));
        // The setup's literals hold the queue name, the folder and the status filter, in that
        // order.
        Assert.Equal(new[] { "Orders", "Shared", "Only not consumed" },
            queueSetup.Descendants().Where(e => e.Name.LocalName == "Literal").Select(e => e.Value));
        // the project on disk keeps its own entries: the generated setups are gone from it and from its folder
        var saved = ProjectFile(project);
        // Only the three test cases remain in the saved file, and the queue test case at index 1
        // still points at its own variation file.
        Assert.Equal(new[] { "TestCase.xaml", "QueueTestCase.xaml", "EntityTestCase.xaml" },
            saved["designOptions"]["fileInfoCollection"].AsArray().Select(i => (string)i["fileName"]));
        Assert.Equal(".variations/OrdersQueue.json", (string)saved["designOptions"]["fileInfoCollection"][1]["dataVariationFilePath"]);
        Assert.Equal("Main.xaml", (string)saved["entryPoints"].AsArray().Single()["filePath"]);
        // The .generated folder is removed from the project once packing ends.
        Assert.False(Directory.Exists(Path.Combine(project, ".generated")));
    }

    // From UiPath.Testing.Activities 24.10.2 on, a test pack carries the performance-testing bootloader
    // (029 PerformanceTestingWorkflowFactory) and its tag; below it, the coverage-merge workflow alone.
    [Fact]
    public async Task Pack_on_the_newer_testing_activities_adds_the_performance_testing_bootloader_and_its_tag()
    {
        // 24.10.2 is the version from which the bootloader is added.
        var (project, feed) = SampleTests("24.10.2");

        var result = await Pack(project, feed);

        Assert.Equal(0, result.ExitCode);
        using var package = new PackageArchiveReader(result.Message);
        // The tags come as one space-separated string.
        Assert.Contains("UiPathStudioPerformanceTesting", package.NuspecReader.GetTags().Split(' '));
        var packed = JsonNode.Parse(package.GetStream("content/project.json"));
        Assert.Equal("PerformanceTestingBootloaderWorkflow.cs", (string)packed["performanceTestingBootloaderPath"]);
        var bootloader = new StreamReader(package.GetStream("content/PerformanceTestingBootloaderWorkflow.cs")).ReadToEnd();
        // The bootloader class takes the project's name.
        Assert.Contains("public class SampleTests : UiPath.CodedWorkflows.CodedWorkflow", bootloader);
        // The bootloader goes only into the package and is not left in the project folder.
        Assert.False(File.Exists(Path.Combine(project, "PerformanceTestingBootloaderWorkflow.cs")));
    }

    [Fact]
    public async Task Test_cases_sharing_a_queue_variation_get_one_setup_workflow_that_both_depend_on()
    {
        var (project, feed) = SampleTests();
        var json = ProjectFile(project);
        // Points the entity test case at the queue variation, so two test cases share one
        // variation file.
        var entity = json["designOptions"]["fileInfoCollection"].AsArray().Single(i => (string)i["fileName"] == "EntityTestCase.xaml");
        entity["dataVariationFilePath"] = ".variations/OrdersQueue.json";
        WriteProjectFile(project, json);

        var result = await Pack(project, feed);

        Assert.Equal(0, result.ExitCode);
        using var package = new PackageArchiveReader(result.Message);
        // Only the queue setup is generated, because no test case points at the entity variation
        // any more.
        Assert.Equal(new[] { "content/.generated/.setup/TestDataSetup_OrdersQueue.xaml" },
            package.GetFiles().Where(f => f.Contains("/.setup/")));
        var setup = JsonNode.Parse(package.GetStream("content/project.json"))["designOptions"]["fileInfoCollection"].AsArray()
            .Single(i => (string)i["testCaseType"] == "TestDataSetup");
        // Dependents are listed in test case order: the queue test case, then the entity one.
        Assert.Equal(new[] { "fb16ae3c-5baf-494f-9a71-485c85dcd28b", "6f981353-7ac8-4c33-bb26-ef2c915f3262" },
            setup["dependentTestCaseIds"].AsArray().Select(id => (string)id));
    }

    [Fact]
    public async Task A_draft_test_case_is_no_entry_point_and_gets_no_setup_workflow()
    {
        var (project, feed) = SampleTests();
        var json = ProjectFile(project);
        // Marking the entity test case as a draft drops it from the entry points, and its
        // variation gets no setup.
        json["designOptions"]["fileInfoCollection"].AsArray().Single(i => (string)i["fileName"] == "EntityTestCase.xaml")["editingStatus"] = "Draft";
        WriteProjectFile(project, json);

        var result = await Pack(project, feed);

        Assert.Equal(0, result.ExitCode);
        using var package = new PackageArchiveReader(result.Message);
        Assert.Equal(new[] { "TestCase.xaml", "QueueTestCase.xaml", ".generated/.setup/TestDataSetup_OrdersQueue.xaml" },
            JsonNode.Parse(package.GetStream("content/project.json"))["entryPoints"].AsArray().Select(e => (string)e["filePath"]));
        Assert.DoesNotContain("content/.generated/.setup/TestDataSetup_Customers.xaml", package.GetFiles());
    }

    [Fact]
    public async Task Pack_of_a_test_case_whose_data_variation_file_is_missing_fails_and_writes_no_package()
    {
        var (project, feed) = SampleTests();
        // Customers.json is the entity test case's variation file, as the expected error message
        // shows.
        File.Delete(Path.Combine(project, ".variations", "Customers.json"));

        var result = await Pack(project, feed);

        Assert.Equal(1, result.ExitCode);
        Assert.Contains("The data variation files EntityTestCase.xaml are missing.", result.Message);
        // A failed pack leaves the saved project.json with its original single entry point.
        Assert.Equal("Main.xaml", (string)ProjectFile(project)["entryPoints"].AsArray().Single()["filePath"]);
        // Holds when no out folder exists or when it contains no files.
        Assert.False(Directory.Exists(Path.Combine(_folder, "out")) && Directory.EnumerateFiles(Path.Combine(_folder, "out")).Any());
    }

    // A process with test cases packed as a process (029 ProcessPackProcessor over ExcludedFilesFilterService and
    // 026 MockingSettingsReader): the test cases, the mocks with their settings and the data variations stay out.
    [Fact]
    public async Task Pack_of_a_process_that_holds_test_cases_leaves_tests_mocks_and_variations_out()
    {
        var (project, feed) = SampleTests();
        var json = ProjectFile(project);
        // Output type Process, together with packing without -t, runs the process pack instead of
        // the test pack.
        json["designOptions"]["outputType"] = "Process";
        WriteProjectFile(project, json);

        var result = await Pack(project, feed, asTests: false);

        Assert.Equal(0, result.ExitCode);
        using var package = new PackageArchiveReader(result.Message);
        // Files under content/.project/ are left out of the comparison.
        var content = package.GetFiles().Where(f => f.StartsWith("content/") && !f.StartsWith("content/.project/")).ToList();
        // Sorted ordinally, so the comparison does not depend on the order of files in the
        // package.
        Assert.Equal(new[] { "content/Main.xaml", "content/bindings_v2.json", "content/entry-points.json", "content/operate.json",
            "content/package-descriptor.json", "content/project.json", "content/project.uiproj" }, content.Order(StringComparer.Ordinal));
        // The test cases' file info entries are dropped, which leaves the list empty.
        Assert.Empty(JsonNode.Parse(package.GetStream("content/project.json"))["designOptions"]["fileInfoCollection"].AsArray());
    }
}
