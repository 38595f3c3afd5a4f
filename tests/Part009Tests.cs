/*
 * Tests how local triggers are merged into one generated workflow, using the TriggersProcess and
 * SampleProcess sample projects in the test output's data folder. The tests cover a full pack
 * through the command line, the TriggerTransform called directly, and trigger discovery in a
 * single workflow. Each instance gets its own temporary folder, which Dispose deletes. Being in
 * the PackagerTests collection means these tests do not run in parallel with that collection's
 * other tests.
 */
using System.IO.Abstractions;
using System.Xml.Linq;
using NuGet.Packaging;
using UiPath.Studio.Plugin.Workflow.LocalTriggers.Transforms;
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.TriggersProcessor.LocalTriggers.Models;
using UiPath.TriggersProcessor.LocalTriggers.Transforms;
using UiPath.TriggersProcessor.LocalTriggers.XmlTransform;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// Local triggers merged into one workflow (009 TriggerTransform), on tests/data/TriggersProcess: Main
/// starts the triggers, Flows/OnFileCreated.xaml holds one local trigger.
/// </summary>
[Collection(nameof(PackagerTests))]
public sealed class Part009Tests : IDisposable
{
    private static readonly string Data = Path.Combine(AppContext.BaseDirectory, "data");
    private readonly string _folder = Directory.CreateTempSubdirectory("part009").FullName;

    public void Dispose() => Directory.Delete(_folder, recursive: true);

    private static TriggerTransform Transform(string projectDirectory)
    {
        // The stream provider is initialized with the project directory, the folder the workflows'
        // relative paths belong to.
        var streams = new StandaloneWorkflowStreamProvider(new FileSystem());
        streams.Initialize(projectDirectory);
        return new TriggerTransform(new TransformCacheService(), new TriggerXmlParser(streams), new TriggerXmlGenerator(new DuplicateTriggerIdService()));
    }

    [Fact]
    public async Task Pack_compiles_the_generated_triggers_workflow_into_the_package()
    {
        // Pack runs on a copy, so the .local folder it generates stays out of the shared data
        // folder.
        var project = PackSample.CopyData("TriggersProcess", _folder);
        var feed = Directory.CreateDirectory(Path.Combine(_folder, "feed")).FullName;

        // An empty folder serves as the package source.
        var result = await PackSample.RunVerb("pack", "-p", project, "-o", Path.Combine(_folder, "out"), "-s", feed, "-a", "tests");

        Assert.Equal(0, result.ExitCode);
        // The merged workflow is written into the project under .local/generated.
        var generated = XDocument.Load(Path.Combine(project, ".local", "generated", "Triggers.Generated.xaml"));
        XNamespace ui = "http://schemas.uipath.com/workflow/activities";
        Assert.Equal("Flows/OnFileCreated.xaml", generated.Descendants(ui + "InvokeWorkflowFile").Single().Attribute("WorkflowFileName").Value);
        Assert.Single(generated.Descendants(ui + "FileChangeTrigger"));

        // result.Message is used as the path of the produced package.
        using var package = new PackageArchiveReader(result.Message);
        var library = Path.Combine(_folder, "TriggersProcess.dll");
        package.ExtractFile("lib/net6.0/TriggersProcess.dll", library, null);
        var types = PackSample.TypeNames(library);
        // The generated file's path .local/generated/Triggers.Generated.xaml becomes the type name
        // segment _local.generated.Triggers_Generated.
        Assert.Contains("TriggersProcess._local.generated.Triggers_Generated", types);
        Assert.Contains("TriggersProcess.Flows.OnFileCreated", types);
    }

    [Fact]
    public async Task A_starting_workflow_with_its_own_trigger_is_replaced_by_one_that_runs_it_in_a_trigger_scope()
    {
        using var output = new MemoryStream();

        // The starting workflow is the one that holds the trigger, so the transform replaces it
        // with the generated workflow.
        var result = await Transform(Path.Combine(Data, "TriggersProcess")).Transform(new TransformArgs
        {
            StartingWorkflow = new InputWorkflowInfo { RelativePath = "Flows/OnFileCreated.xaml" },
            OtherWorkflows = [new InputWorkflowInfo { RelativePath = "Main.xaml" }],
            GeneratedWorkflowOutputStream = output,
        });

        Assert.True(result.Generated);
        Assert.True(result.ReplaceStartingWorkflow);
        var generated = XDocument.Parse(System.Text.Encoding.UTF8.GetString(output.ToArray()));
        XNamespace ui = "http://schemas.uipath.com/workflow/activities";
        var scope = generated.Descendants(ui + "TriggerScope").Single();
        Assert.Equal("Flows/OnFileCreated.xaml", scope.Descendants(ui + "InvokeWorkflowFile").Single().Attribute("WorkflowFileName").Value);
        // The trigger copied into the scope gets the view-state id "Generated_0".
        Assert.Equal("Generated_0", scope.Descendants(ui + "FileChangeTrigger").Single()
            .Attribute(XName.Get("WorkflowViewState.IdRef", "http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation")).Value);
    }

    [Fact]
    public void A_commented_out_trigger_does_not_hide_the_workflows_own_trigger()
    {
        var workflow = XDocument.Load(Path.Combine(Data, "TriggersProcess", "Flows", "OnFileCreated.xaml"));
        XNamespace ui = "http://schemas.uipath.com/workflow/activities";
        var trigger = workflow.Descendants(ui + "FileChangeTrigger").Single();
        // A copy of the trigger, given a new TriggerId, is placed inside a CommentOut just before
        // the original. The model must still return the live original element itself, not an equal
        // copy.
        var disabled = new XElement(trigger);
        disabled.SetAttributeValue("TriggerId", Guid.NewGuid().ToString());
        trigger.AddBeforeSelf(new XElement(ui + "CommentOut", new XElement(ui + "CommentOut.Body", disabled)));

        Assert.Same(trigger, new TriggerWorkflowModel(workflow, "Flows/OnFileCreated.xaml").TriggerActivity.XElement);
    }

    [Fact]
    public async Task Workflows_without_triggers_generate_nothing()
    {
        using var output = new MemoryStream();

        var result = await Transform(Path.Combine(Data, "SampleProcess")).Transform(new TransformArgs
        {
            StartingWorkflow = new InputWorkflowInfo { RelativePath = "Main.xaml" },
            OtherWorkflows = [],
            GeneratedWorkflowOutputStream = output,
        });

        // Without triggers, the result says nothing was generated and the output stream stays
        // empty.
        Assert.False(result.Generated);
        Assert.Equal(0, output.Length);
    }
}
