/*
 * Checks two users of a project's assemblies: the design-time build of coded workflows, and a pack
 * that takes activity bindings from its dependencies. Every test works under one temporary folder,
 * created per test instance and deleted in Dispose. The pack test first compiles an activities
 * library with Roslyn and packs it with PackageBuilder into a local feed. It then runs the pack
 * verb against that feed and reads the bindings files out of the package it produces. Sharing the
 * PackagerTests collection keeps these tests from running in parallel with the packager tests.
 */
using System.Text.Json.Nodes;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using NuGet.Packaging;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// The project's assemblies by source (019 WorkflowProjectAssemblyEnumerator) as their callers take them: the
/// design-time build of coded workflows, and the package bindings of a pack (the bindings repair, the workflow
/// database of the pack session).
/// </summary>
[Collection(nameof(PackagerTests))]
public sealed class AssemblySourceTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this initializer gives every test its own
    /// folder.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("assembly-source").FullName;

    [Fact]
    public async Task The_design_time_build_of_coded_workflows_compiles_against_the_restored_dependencies()
    {
        // Creates a new project.json in a subfolder, and the returned project supplies the
        // ProjectDirectory that the sources are written to.
        var project = await new UiPath.Project.WorkflowProjectRepository().CreateNewJson(
            new UiPath.Project.CreateNewJsonArgs { FolderPath = Path.Combine(_folder, "Coded"), TargetFramework = UiPath.Shared.TargetFramework.Portable });
        foreach (var name in new[] { "Invoices", "Orders" })
        {
            // Each source declares one class deriving from CodedWorkflowBase with a [Workflow]
            // Execute method, so both classes must appear as types in the built assembly.
            File.WriteAllText(Path.Combine(project.ProjectDirectory, name + ".cs"),
                $"using UiPath.CodedWorkflows; namespace Coded {{ public class {name} : CodedWorkflowBase {{ [Workflow] public int Execute() {{ return 1; }} }} }}");
        }
        // The package reference points at the CodedWorkflows assembly in the test output folder,
        // so the build compiles against that file directly.
        project.SetReferencedPackages([new UiPath.Studio.Contracts.Packaging.ProjectPackage("UiPath.CodedWorkflows", "24.10.1", [Path.Combine(AppContext.BaseDirectory, "UiPath.CodedWorkflows.dll")])]);

        // A fresh service locator is wired with the real file system and with the compiler and
        // coded-workflow services registered for standalone use, and the generator is then
        // resolved from it.
        var locator = UiPath.Studio.App.ServiceLocator.ServiceLocator.New();
        locator.RegisterType<System.IO.Abstractions.IFileSystem, System.IO.Abstractions.FileSystem>();
        UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.RegisterBeforeProject(locator);
        UiPath.Studio.CodedWorkflow.Shared.ServiceRegistry.Register(locator, isStandalone: true);
        var generator = locator.ResolveType<UiPath.Studio.JitAssemblyCompiler.CodedWorkflow.IDesignTimeBuildGenerator>();
        // Single asserts that both sources end up in one assembly.
        var assembly = Assert.Single(await generator.GenerateAssemblies(project, null));

        // Superset lets the assembly hold further generated types besides the two workflow
        // classes.
        Assert.Superset(new HashSet<string> { "Coded.Invoices", "Coded.Orders" }, PackSample.TypeNames(assembly).ToHashSet());
    }

    /// <summary>
    /// A package whose activities AddQueueItem and GetQueueItem (namespace Pkg) declare a queue binding on their
    /// QueueName (tests/data/ActivitiesBindings.json as the assembly's ActivitiesBindings resource).
    /// </summary>
    private static void MakeActivitiesPackage(string feed)
    {
        const string source = """
            namespace Pkg
            {
                public class AddQueueItem : System.Activities.CodeActivity
                {
                    public System.Activities.InArgument<string> QueueName { get; set; }
                    protected override void Execute(System.Activities.CodeActivityContext context) { }
                }
                public class GetQueueItem : AddQueueItem { }
            }
            """;
        // References every dll in the runtime's folder plus the workflow-activities assembly,
        // which is enough to compile the two activity classes.
        var references = Directory.GetFiles(Path.GetDirectoryName(typeof(object).Assembly.Location), "*.dll")
            .Append(typeof(System.Activities.CodeActivity).Assembly.Location)
            .Select(path => MetadataReference.CreateFromFile(path));
        var bindings = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "ActivitiesBindings.json"));
        using var library = new MemoryStream();
        // The bindings JSON is embedded as a public manifest resource whose name is the assembly
        // name prefixed to ActivitiesBindings.json.
        var emitted = CSharpCompilation.Create("Queues.Activities", [CSharpSyntaxTree.ParseText(source)], references, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary))
            .Emit(library, manifestResources: [new ResourceDescription("Queues.Activities.ActivitiesBindings.json", () => new MemoryStream(bindings), true)]);
        // On failure the compiler's diagnostics become the assertion message.
        Assert.True(emitted.Success, string.Join(Environment.NewLine, emitted.Diagnostics));

        var builder = new PackageBuilder { Id = "Queues.Activities", Version = global::NuGet.Versioning.NuGetVersion.Parse("1.0.0"), Description = "Queue activities" };
        builder.Authors.Add("tests");
        // The dll goes under lib/net6.0, so the package offers it for that target framework.
        builder.Files.Add(new PhysicalPackageFile(new MemoryStream(library.ToArray())) { TargetPath = "lib/net6.0/Queues.Activities.dll" });
        // CreateDirectory returns the feed folder and creates it first if needed, so the package
        // can be written into a feed that did not exist yet.
        using var package = File.Create(Path.Combine(Directory.CreateDirectory(feed).FullName, "Queues.Activities.1.0.0.nupkg"));
        builder.Save(package);
    }

    [Fact]
    public async Task A_pack_takes_the_bindings_of_the_activities_its_workflows_use_from_the_dependencies()
    {
        var feed = Path.Combine(_folder, "feed");
        MakeActivitiesPackage(feed);
        var project = PackSample.CopyData(Path.Combine("AssemblySource", "QueuesProcess"), _folder);

        // "-s" names the local feed as the package source, so the pack can resolve
        // Queues.Activities from it.
        var result = await PackSample.RunVerb("pack", "-p", project, "-o", Path.Combine(_folder, "out"), "-s", feed);

        Assert.Equal(0, result.ExitCode);
        // On success the verb's message is the path of the package it created.
        using var package = new PackageArchiveReader(result.Message);
        var resources = JsonNode.Parse(package.GetStream("content/bindings_v2.json"))["resources"].AsArray();
        // Each resource becomes "resource.key", e.g. queue.Invoices, and the names are sorted so
        // the check does not depend on the order the pack writes them in.
        Assert.Equal(new[] { "queue.Invoices", "queue.Orders" }, resources.Select(r => $"{r["resource"]}.{r["key"]}").Order());
        var metadata = JsonNode.Parse(package.GetStream("content/.project/PackageBindingsMetadata.json"))["ActivityBindings"].AsObject();
        // The metadata is keyed by activity type full name, so the check expects one entry per
        // activity class of the package.
        Assert.Equal(new[] { "Pkg.AddQueueItem", "Pkg.GetQueueItem" }, metadata.Select(binding => binding.Key));
    }

    /// <summary>
    /// Removes the folder along with everything the test wrote into it.
    /// </summary>
    public void Dispose() => Directory.Delete(_folder, recursive: true);
}
