using System.IO.Abstractions;
using System.Text.Json.Nodes;
using Microsoft.CodeAnalysis.CSharp;
using NuGet.Packaging;
using NuGet.Versioning;
using UiPath.Analyzer.Shared;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.DataBaseServer.Services;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectCompiler.Models;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.Services;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.WorkflowAnalyzer;
using UiPath.WorkflowCompiler.Core.Services;
using Xunit;
using ProjectPackage = UiPath.Studio.Contracts.Packaging.ProjectPackage;

namespace UiPath.Tests;

// The jobs a pack of a process runs before and around its compile (029 RegisterStandalone ->
// ProjectPackagerService.PackProjectExternal -> PublishService.PerformPrePackOperationsAsync), on copies
// of tests/data/SampleProcess whose dependencies come from a folder feed made here.
[Collection(nameof(PackagerTests))]
public sealed class PackJobsTests : IDisposable
{
    private const string Greeter = """
        using UiPath.CodedWorkflows;
        namespace SampleProcess
        {
            public class Greeter : CodedWorkflow
            {
                [Workflow]
                public string Execute(string name, int times) => "Hello " + name;
            }
        }
        """;

    private readonly string _folder = Directory.CreateTempSubdirectory("pack-jobs").FullName;

    public void Dispose() => Directory.Delete(_folder, recursive: true);

    /// <summary>A package in the feed folder, with the given dependencies and content files.</summary>
    private string Feed(string id, string[] dependencies, params (string Name, string Text)[] content)
    {
        var feed = Path.Combine(_folder, "feed");
        PackSample.MakePackage(feed, id, "1.0.0", dependencies, content);
        return feed;
    }

    /// <summary>A copy of the sample process depending on the given package, with the given project.json edit.</summary>
    private string Project(string dependency, Action<JsonNode> edit = null)
    {
        var project = PackSample.CopyData("SampleProcess", _folder);
        var json = JsonNode.Parse(File.ReadAllText(Path.Combine(project, "project.json")));
        json["dependencies"] = new JsonObject { [dependency] = "[1.0.0]" };
        edit?.Invoke(json);
        File.WriteAllText(Path.Combine(project, "project.json"), json.ToJsonString());
        return project;
    }

    private static IServiceLocator Packager()
    {
        var locator = Studio.App.ServiceLocator.ServiceLocator.New();
        Studio.ProjectPackager.ServiceRegistry.RegisterStandalone(locator);
        return locator;
    }

    /// <summary>The pack the start's pack verb runs, from the given feed alone.</summary>
    private async Task<PackageArchiveReader> Pack(string project, string feed, IServiceLocator locator = null)
    {
        var currentDirectory = Environment.CurrentDirectory;
        var result = await (locator ?? Packager()).ResolveType<IProjectPackagerService>().PackProjectExternal(
            Path.Combine(project, "project.json"), UpdateProjectVersionEnum.PersistAndRestore, new PublishSettings { Author = "tests" },
            packageRestoreContext: new PackageRestoreContext([new PackageSourceInfo(feed, null)], includeConfiguredSources: false),
            destinationFolder: Path.Combine(_folder, "out"));
        Environment.CurrentDirectory = currentDirectory; // the pack works from the project's folder
        Assert.Null(result.Exception);
        return new PackageArchiveReader(result.BuildPackageResult.NuGetFilePath);
    }

    // 023 UpdateArgumentsOnPackBehavior: the arguments the package describes are read from the workflow,
    // not from what project.json last said.
    [Fact]
    public async Task Pack_reads_the_entry_points_arguments_from_the_workflow()
    {
        var project = Project("PackJobs.Plain", json =>
        {
            json["entryPoints"][0]["input"] = new JsonArray(new JsonObject { ["name"] = "in_Gone", ["type"] = "System.String, System.Private.CoreLib" });
            json["entryPoints"][0]["output"] = new JsonArray();
        });

        using var package = await Pack(project, Feed("PackJobs.Plain", []));

        var entryPoint = JsonNode.Parse(package.GetStream("content/entry-points.json"))["entryPoints"][0];
        Assert.Equal(["in_Name", "in_Count"], entryPoint["input"]["properties"].AsObject().Select(p => p.Key));
        Assert.Equal(["out_Items"], entryPoint["output"]["properties"].AsObject().Select(p => p.Key));
    }

    // 023 RuntimeDependencyService over 026 RuntimeMappingReader: a dependency whose package maps its
    // design package to a runtime package makes the process depend on the runtime package.
    [Fact]
    public async Task Pack_depends_on_the_runtime_package_a_dependency_maps_itself_to()
    {
        const string mapping = """{"Mappings":[{"DesignPackage":{"Id":"PackJobs.Design","Version":"1.0.0"},"RuntimePackages":[{"Id":"PackJobs.Design.Runtime","Version":"1.0.0"}]}]}""";
        Feed("PackJobs.Design.Runtime", []);
        var feed = Feed("PackJobs.Design", ["PackJobs.Design.Runtime"], ("Runtime.Mapping.json", mapping));

        using var package = await Pack(Project("PackJobs.Design"), feed);

        var dependency = package.NuspecReader.GetDependencyGroups().Single().Packages.Single();
        Assert.Equal("PackJobs.Design.Runtime", dependency.Id);
        Assert.Equal(VersionRange.Parse("[1.0.0]"), dependency.VersionRange);
    }

    // 005 CodeGenerator through 052 ProjectPreprocessorService: a process with a coded workflow gets the
    // coded-workflow services code (a runner method per workflow) written before its compile.
    [Fact]
    public async Task Pack_of_a_process_with_a_coded_workflow_writes_the_coded_workflow_services_first()
    {
        var project = Project("PackJobs.Plain");
        File.WriteAllText(Path.Combine(project, "Greeter.cs"), Greeter);

        using var package = await Pack(project, Feed("PackJobs.Plain", []));

        Assert.Contains("content/Greeter.cs", package.GetFiles());
        var generated = Path.Combine(project, ".local", ".codedworkflows");
        Assert.Equal(["CodedWorkflow.cs", "ObjectRepository.cs", "WorkflowRunnerService.cs"],
            Directory.GetFiles(generated).Select(Path.GetFileName).Order());
        var runner = File.ReadAllText(Path.Combine(generated, "WorkflowRunnerService.cs"));
        Assert.Contains("public System.String Greeter(System.String name, System.Int32 times", runner);
        Assert.Contains("Main(string in_Name, int in_Count", runner);
    }

    // 018 ProjectCompilerService -> the activity compiler's 031 CodedWorkflows compiler: a Windows project's
    // coded workflows, with the services code its pack generated, are compiled into "<Project>.Core".
    // (The pack itself refuses a Windows project on Linux: 026 ProjectCompatibilityValidator.)
    [Fact]
    public async Task Compile_of_a_windows_process_puts_its_coded_workflows_in_the_core_library()
    {
        var project = Project("PackJobs.Plain");
        var greeter = Path.Combine(project, "Greeter.cs");
        File.WriteAllText(greeter, Greeter);
        var locator = Packager();
        (await Pack(project, Feed("PackJobs.Plain", []), locator)).Dispose();
        File.WriteAllText(Path.Combine(project, "project.json"), File.ReadAllText(Path.Combine(project, "project.json")).Replace("\"Portable\"", "\"Windows\""));
        var windows = new WorkflowProjectRepository().OpenProjectFromPath(Path.Combine(project, "project.json"));
        var output = Path.Combine(_folder, "bin");
        string[] main = [Path.Combine(project, "Main.xaml")];

        var result = await locator.ResolveType<IProjectCompilerService>().CompileAsync(new IProjectCompilerService.ProjectCompilationDependencies(main, main,
            [new CodeSourceFile(greeter, CSharpSyntaxTree.ParseText(Greeter).GetRoot())], [Path.Combine(AppContext.BaseDirectory, "UiPath.CodedWorkflows.dll")], []),
            windows, new ProjectCompilerSettings { OutputDirectory = output });

        Assert.True(result.Success, string.Join(Environment.NewLine, result.CompilerErrors ?? []) + result.Exception);
        Assert.Contains("SampleProcess.Greeter", PackSample.TypeNames(Path.Combine(output, "SampleProcess.Core.dll")));
    }

    // 026 AnalyzerResultsPacker: the results of an analysis run in the same process go into the package,
    // and the project keeps no analysis folder afterwards.
    [Fact]
    public async Task Pack_puts_the_analysis_results_in_the_package_and_removes_them_from_the_project()
    {
        var project = Project("PackJobs.Plain");
        var locator = Packager();
        var packer = (IAnalyzerResultsPacker)locator.ResolveType<IAnalyzerResultsPackerOperations>();
        packer.SetProjectDirectory(project);
        packer.AddEnabledRules([new ConfigurationEntry { Id = "ST-NMG-001", Description = "Variables Naming Convention", DefaultIsEnabled = true }]);
        packer.AddError(new ErrorSource("Bad name", "ST-NMG-001", file: Path.Combine(project, "Main.xaml")));

        using var package = await Pack(project, Feed("PackJobs.Plain", []), locator);

        var rule = JsonNode.Parse(package.GetStream("content/.analysis/project_analysis_results.json")).AsArray().Single();
        Assert.Equal("ST-NMG-001", (string)rule["RuleId"]);
        Assert.Equal("Main.xaml: Bad name", (string)rule["ErrorsDescription"][0]);
        Assert.False(Directory.Exists(Path.Combine(project, ".analysis")));
    }

    // 026 WorkflowReferencesService as the packager's registry makes it over the pack's database session:
    // the compiler's dependency calculation follows the workflows a workflow invokes.
    [Fact]
    public async Task Compilation_dependencies_follow_invoked_workflows_over_the_pack_session()
    {
        const string workflow = """
            <Activity x:Class="Sample.{0}" xmlns="http://schemas.microsoft.com/netfx/2009/xaml/activities"
             xmlns:ui="http://schemas.uipath.com/workflow/activities" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
              <Sequence>{1}</Sequence>
            </Activity>
            """;
        var project = Directory.CreateDirectory(Path.Combine(_folder, "References")).FullName;
        File.WriteAllText(Path.Combine(project, "Caller.xaml"), string.Format(workflow, "Caller", """<ui:InvokeWorkflowFile WorkflowFileName="Child.xaml" />"""));
        File.WriteAllText(Path.Combine(project, "Child.xaml"), string.Format(workflow, "Child", """<WriteLine Text="child" />"""));
        File.WriteAllText(Path.Combine(project, "Other.xaml"), string.Format(workflow, "Other", """<WriteLine Text="other" />"""));
        var locator = Packager();
        var sessions = locator.ResolveType<IPackagerDatabaseSessionFactory>();
        await sessions.BeginSession(new LocalAssembliesResolver(null, new FileSystem()), TargetFramework.Portable, [], project, "StandalonePackager");
        try
        {
            var references = await locator.ResolveType<IProjectCompilerService>().TryCalculateCompilationDependencies(
                "References", project, [Path.Combine(project, "Caller.xaml")], new Dictionary<string, CodeSourceFile>());

            Assert.False(references.IsEntireProject);
            Assert.Equal(["Caller.xaml", "Child.xaml"], references.Workflows.Select(Path.GetFileName));
        }
        finally
        {
            await sessions.EndSesssion();
        }
    }

    // The code-document branch of the argument refresh: a coded workflow entry point is described by
    // its Execute method.
    [Fact]
    public async Task A_coded_workflow_entry_point_is_described_by_its_execute_method()
    {
        var project = Project("PackJobs.Plain", json => json["entryPoints"].AsArray().Add(new JsonObject
        {
            ["filePath"] = "Greeter.cs", ["uniqueId"] = Guid.NewGuid().ToString(), ["input"] = new JsonArray(), ["output"] = new JsonArray()
        }));
        File.WriteAllText(Path.Combine(project, "Greeter.cs"), Greeter);

        using var package = await Pack(project, Feed("PackJobs.Plain", []));

        var entryPoint = JsonNode.Parse(package.GetStream("content/entry-points.json"))["entryPoints"].AsArray()
            .Single(e => (string)e["filePath"] == "Greeter.cs");
        Assert.Equal(["name", "times"], entryPoint["input"]["properties"].AsObject().Select(p => p.Key));
        Assert.Equal(["Output"], entryPoint["output"]["properties"].AsObject().Select(p => p.Key));
    }

    // The runtime mapping's rules: a runtime package the restore did not bring leaves the design
    // package in place; an unmapped package stays as it is.
    [Fact]
    public void A_mapped_runtime_package_the_restore_did_not_bring_leaves_the_design_package()
    {
        var folder = Directory.CreateDirectory(Path.Combine(_folder, "design", "content")).Parent.FullName;
        File.WriteAllText(Path.Combine(folder, "content", "Runtime.Mapping.json"),
            """{"Mappings":[{"DesignPackage":{"Id":"Design","Version":"1.0.0"},"RuntimePackages":[{"Id":"Design.Runtime","Version":"1.0.0"}]}]}""");
        var fileSystem = new FileSystem();
        var service = new RuntimeDependencyService(fileSystem, new RuntimeMappingReader(fileSystem), null);
        var design = new ProjectPackage("Design", "[1.0.0]") { FullPath = folder };
        var plain = new ProjectPackage("Plain", "2.0.0");

        var dependencies = service.GetRuntimeDependencies([design, plain], [design, plain, new ProjectPackage("Design.Runtime", "1.1.0")]);

        Assert.Equal(["Design [1.0.0]", "Plain 2.0.0"], dependencies.Select(p => $"{p.Id} {p.Version}"));
    }
}
