/*
 * Tests the database service of a pack session on small XAML projects written into a temporary
 * folder. It covers workflow references that follow invoked files, workflow model reads and their
 * refresh after a file changes, package binding references, and the bindings file. Each instance
 * registers the database server services and an assembly loader into a new locator, then builds a
 * session with its server disabled. Start starts the session and then sets the project data.
 * DisposeAsync disposes the session, then the locator, then deletes the folder.
 */
using System.IO.Abstractions;
using System.Text.Json.Nodes;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.App.Analytics;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.DataBaseServer.Services;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Extensions;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Models.Workflow;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Plugin.Workflow.Shared.Api;
using UiPath.Studio.Workflow.Shared.Execution;
using UiPath.WorkflowCompiler.Bindings.Services;
using Xunit;

namespace UiPath.Tests;

/// <summary>The database service of a pack session, on a small project written to a temporary folder.</summary>
public sealed class Part011Tests : IAsyncDisposable
{
    /// <summary>
    /// {0} becomes the class name and {1} the activities inside the Body sequence. The imported
    /// System and System.Linq namespaces are what the model test expects back.
    /// </summary>
    private const string Header = """
        <Activity x:Class="Sample.{0}" xmlns="http://schemas.microsoft.com/netfx/2009/xaml/activities"
         xmlns:sco="clr-namespace:System.Collections.ObjectModel;assembly=System.Private.CoreLib"
         xmlns:ui="http://schemas.uipath.com/workflow/activities" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
          <TextExpression.NamespacesForImplementation>
            <sco:Collection x:TypeArguments="x:String"><x:String>System</x:String><x:String>System.Linq</x:String></sco:Collection>
          </TextExpression.NamespacesForImplementation>
          <Sequence DisplayName="Body">{1}</Sequence>
        </Activity>
        """;

    private readonly string _project = Directory.CreateTempSubdirectory("part011").FullName;
    private readonly Studio.Contracts.IServiceLocator _locator = ServiceLocator.New();
    private readonly LocalDatabaseInitService _session;

    public Part011Tests()
    {
        Studio.DataBaseServer.ServiceRegistry.Register(_locator);
        _locator.RegisterInstance<IAssemblyLoader>(new LocalAssembliesResolver(null, new FileSystem()));
        // EnableServer is false and the locator is supplied through a lambda.
        _session = new LocalDatabaseInitService(() => _locator, () => null, new DataBaseLocalProxyFactory()) { EnableServer = false };
    }

    private string Write(string name, string body)
    {
        var path = Path.Combine(_project, name);
        // The class name is the file name without its extension, so Sub\Leaf.xaml gives
        // Sample.Leaf.
        File.WriteAllText(path, string.Format(Header, Path.GetFileNameWithoutExtension(name), body));
        return path;
    }

    private async Task<IDataBaseService> Start()
    {
        // The session must be started before project data is set. The adapter is returned only
        // after both steps.
        await _session.Start();
        await _session.SetProjectData(new DbProjectDataArgs(_project, []));
        return _session.Adapter;
    }

    /// <summary>What an activities package registers for its SendMail activity: a connection keyed by ConnectionId.</summary>
    private void RegisterConnectionBinding() =>
        _locator.ResolveType<IPackageBindingsApiService>().AddPackageBindingMetadata(new PackageBindingMetadata
        {
            ActivityType = "SendMail",
            BindingType = "Connection",
            Key = new PropertyMetadata { ContractName = "ConnectionId", PropertyName = "ConnectionId" },
            PropertiesMetadata = [new PropertyMetadata { ContractName = "folder", PropertyName = "Folder" }]
        });

    /// <summary>
    /// The project folder is the root against which references are resolved.
    /// </summary>
    private Task<WorkflowReferences> References(IDataBaseService db, params string[] workflows) =>
        new WorkflowReferencesService(() => db, new FileSystem(), new PerformanceLogNoOp()).GetWorkflowReferences(workflows, _project);

    [Fact]
    public async Task WorkflowReferencesFollowInvokedFiles()
    {
        // Main invokes Child, and Child invokes Sub\Leaf. Unused is never invoked and must not
        // appear; the expected order follows the invocation chain.
        var main = Write("Main.xaml", """<ui:InvokeWorkflowFile DisplayName="Invoke" WorkflowFileName="Child.xaml" />""");
        Write("Child.xaml", """<ui:InvokeWorkflowFile DisplayName="Invoke" WorkflowFileName="Sub\Leaf.xaml" />""");
        Directory.CreateDirectory(Path.Combine(_project, "Sub"));
        Write(Path.Combine("Sub", "Leaf.xaml"), """<WriteLine Text="leaf" />""");
        Write("Unused.xaml", """<WriteLine Text="never invoked" />""");

        var references = await References(await Start(), main);

        Assert.False(references.IsEntireProject);
        Assert.Equal(new[] { "Main.xaml", "Child.xaml", Path.Combine("Sub", "Leaf.xaml") },
            references.Workflows.Select(w => Path.GetRelativePath(_project, w)));
    }

    [Fact]
    public async Task InvokedFileNamedByAnExpressionMeansTheWholeProject()
    {
        // The file name is a bracketed expression, so references cannot be followed and the whole
        // project counts.
        var main = Write("Main.xaml", """<ui:InvokeWorkflowFile DisplayName="Invoke" WorkflowFileName="[folder + &quot;\Child.xaml&quot;]" />""");

        var references = await References(await Start(), main);

        Assert.True(references.IsEntireProject);
    }

    [Fact]
    public async Task WithoutAProjectTheReferencesAreTheWholeProjectAndQueriesFail()
    {
        var main = Write("Main.xaml", """<WriteLine Text="x" />""");
        // Start alone, without SetProjectData, leaves the session with no project.
        await _session.Start();

        Assert.True((await References(_session.Adapter, main)).IsEntireProject);
        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            _session.Adapter.Query(new QueryWorkflowModelArgs { Workflows = [main] }, new DataBaseServiceCallArgs<QueryWorkflowModelResult>()));
        // Without a project, the try-method returns false and a null list.
        Assert.Equal((false, null), await _session.Adapter.TryGetWorkflowModels([main]));
    }

    [Fact]
    public async Task WorkflowModelIsReadAgainWhenTheFileChanges()
    {
        var main = Write("Main.xaml", """<WriteLine DisplayName="First" Text="x" />""");
        var db = await Start();
        // Missing.xaml does not exist and yields no model, so the earlier read holds only
        // Main.xaml.
        var (_, before) = await db.TryGetWorkflowModels([main, Path.Combine(_project, "Missing.xaml")]);

        Write("Main.xaml", """<WriteLine DisplayName="Second" Text="x" />""");
        // The write time moves one minute ahead, so the rewritten file's timestamp differs from
        // the one read before.
        File.SetLastWriteTimeUtc(main, DateTime.UtcNow.AddMinutes(1));
        var (success, after) = await db.TryGetWorkflowModels([main]);

        var model = Assert.Single(before);
        Assert.Equal("Main.xaml", model.RelativePath);
        Assert.Equal(new[] { "System", "System.Linq" }, model.ImportedNamespaces);
        Assert.Equal("First", model.Root.Children.Single().DisplayName);
        Assert.True(success);
        Assert.Equal("Second", after.Single().Root.Children.Single().DisplayName);
    }

    [Fact]
    public async Task PackageBindingReferencesTakeTheValuesTheActivitySets()
    {
        var main = Write("Main.xaml", """<ui:SendMail DisplayName="Send" ConnectionId="conn-1" Folder="[inbox]" />""");
        RegisterConnectionBinding();
        var results = new List<QueryPackageBindingReferencesResult>();

        // Results come back in chunks, and each chunk is appended to the list.
        await (await Start()).Query(new QueryPackageBindingReferencesArgs { Workflows = [main] },
            new DataBaseServiceCallArgs<QueryPackageBindingReferencesResult> { OnResultChunkReceived = results.AddRange });

        var binding = Assert.Single(Assert.Single(results).References);
        // The literal ConnectionId is a plain value. The bracketed Folder="[inbox]" comes back as
        // "inbox" with IsExpression true.
        Assert.Equal(("Connection", "Send", "conn-1", false), (binding.BindingType, binding.ActivityDisplayName, binding.Key.Value, binding.Key.IsExpression));
        var folder = Assert.Single(binding.Properties);
        Assert.Equal(("folder", "inbox", true), (folder.Name, folder.Value, folder.IsExpression));
    }

    [Fact]
    public async Task PackageBindingsFileListsEachBoundResourceOnce()
    {
        // Three SendMail activities, two of which share conn-1, should produce two resources.
        var main = Write("Main.xaml", """<ui:SendMail DisplayName="Send" ConnectionId="conn-1" /><ui:SendMail DisplayName="Again" ConnectionId="conn-1" /><ui:SendMail DisplayName="Other" ConnectionId="conn-2" />""");
        RegisterConnectionBinding();
        var file = Path.Combine(_project, ".project", "bindings.json");
        var db = await Start();

        await new PackageBindingsGeneratorService(() => db, new PerformanceLogNoOp(), new FileSystem())
            .GeneratePackageBindingsFile([main], [], file, _project);

        var resources = JsonNode.Parse(File.ReadAllText(file))!["resources"]!.AsArray();
        // Order() sorts the entries, so the order in the file does not matter.
        Assert.Equal(new[] { "Connection.conn-1", "Connection.conn-2" },
            resources.Select(r => $"{r!["resource"]}.{r["key"]}").Order());
    }

    public async ValueTask DisposeAsync()
    {
        await _session.DisposeAsync();
        _locator.Dispose();
        Directory.Delete(_project, true);
    }
}
