/*
 * Tests several pieces of the workflow tooling: test-data setup workflows written from a variation
 * file, the order of an activity's direct children, the forms step of a pack, execution templates,
 * activities metadata and saving package bindings. OpenProject writes a project.json text into a
 * fresh temp folder and opens it. Its dependencies are given as raw JSON members, so each test can
 * choose the testing activities version it needs. Small classes at the end implement the assembly,
 * package path and tag interfaces these tests pass in.
 */
using System.Activities;
using System.Activities.Statements;
using System.IO.Abstractions;
using System.Xml.Linq;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.DynamicTestData;
using UiPath.Studio.Workflow.Shared.Extensions;
using UiPath.WorkflowCompiler.Core.Services;
using Xunit;

namespace UiPath.Tests;

/// <summary>026 test-data setup workflows and child activities, 023 forms step of a pack, 005 execution templates, 028 activities metadata.</summary>
public sealed class Part026Tests
{
    private static Project.IWorkflowProject OpenProject(string dependencies)
    {
        // A unique folder per call keeps each test's project files apart.
        var folder = Path.Combine(Path.GetTempPath(), "part026-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // The dependencies text is placed inside the dependencies object as is, so an empty string
        // gives a project with no dependencies.
        return new Project.WorkflowProjectRepository().OpenProjectFromText(
            $$"""{ "name": "Tests", "schemaVersion": "4.0", "main": "Main.xaml", "targetFramework": "Windows", "expressionLanguage": "CSharp", "dependencies": { {{dependencies}} } }""",
            Path.Combine(folder, "project.json"));
    }

    [Fact]
    public void TestDataQueueSetupWorkflowIsWrittenFromTheVariationFile()
    {
        var project = OpenProject("\"UiPath.Testing.Activities\": \"[22.7.0]\"");
        File.WriteAllText(Path.Combine(project.ProjectDirectory, "Invoices.json"),
            """{ "TestDataQueueName": "Invoice Items", "FolderPath": "Shared", "Filters": "{ \"Start\": 5, \"Limit\": 10 }", "QueueItemsStatus": "All" }""");
        var setup = Path.Combine(project.ProjectDirectory, ".setup", "SetupInvoices.xaml");

        // The .setup folder does not exist yet. The generator returns true and the file can then
        // be loaded from that path.
        Assert.True(new TestDataQueueWorkflowGenerator(new FileSystem()).GenerateDataWorkflow(setup, "Invoices.json", project));

        var xaml = XDocument.Load(setup).Root!;
        XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
        // The class is Setup followed by the queue name with its space kept. The property is the
        // queue name with a lower-case first letter and the space turned into an underscore, so
        // Invoice Items gives invoice_Items.
        Assert.Equal("SetupInvoice Items", (string)xaml.Attribute(x + "Class"));
        Assert.Equal("invoice_Items", (string)xaml.Descendants(x + "Property").Single().Attribute("Name"));
        // A variable's value is taken from its Default attribute or, when there is none, from its
        // trimmed element text.
        var values = xaml.Descendants().Where(e => e.Name.LocalName == "Variable").ToDictionary(
            e => (string)e.Attribute("Name")!, e => (string?)e.Attribute("Default") ?? e.Value.Trim());
        Assert.Equal(("Invoice Items", "Shared", "5", "10"), (values["QueueName"], values["FolderPath"], values["Skip"], values["Top"]));
    }

    [Fact]
    public void EntitySetupWorkflowNeedsTheTestingActivities()
    {
        // With the testing activities at 22.3.0, the entity generator is expected to throw a
        // RecoverableException and leave no workflow file behind.
        var project = OpenProject("\"UiPath.Testing.Activities\": \"[22.3.0]\"");

        Assert.Throws<RecoverableException>(() =>
            new EntitiesDataWorkflowGenerator(new FileSystem()).GenerateDataWorkflow(Path.Combine(project.ProjectDirectory, "S.xaml"), "E.json", project));
        Assert.False(File.Exists(Path.Combine(project.ProjectDirectory, "S.xaml")));
    }

    [Fact]
    public void TryCatchChildrenComeAsTryThenHandlersThenFinally()
    {
        var tryBody = new Sequence();
        var handler = new Sequence();
        var last = new Sequence();
        // The catch's handler sits inside an ActivityAction, so the child reached is the handler
        // sequence rather than the Catch.
        var activity = new TryCatch
        {
            Try = tryBody,
            Catches = { new Catch<Exception> { Action = new ActivityAction<Exception> { Handler = handler } } },
            Finally = last,
        };

        // Children come as Try, then each catch handler in turn, then Finally.
        Assert.Equal(new Activity[] { tryBody, handler, last }, activity.GetDirectChildren());
    }

    [Fact]
    public async Task PackRegistryMakesTheFormsStepAndAProjectWithoutFormsGetsNoTag()
    {
        var locator = ServiceLocator.New();
        locator.RegisterInstance<IFileSystem>(new FileSystem());
        UiPath.WorkflowCompiler.Core.ServiceRegistry.Register(locator);
        var tags = new Tags();

        // The project has no dependencies and the only package path given leads nowhere, so the
        // forms step adds no tag.
        await locator.ResolveType<IFormsPackProcessor>().ExecuteAsync(OpenProject(""), [("UiPath.System.Activities", "/no/such/folder")], tags);

        Assert.Empty(tags.Added);
    }

    [Theory]
    [InlineData(TargetFramework.Windows, ExpressionLanguage.CSharp)]
    [InlineData(TargetFramework.Legacy, ExpressionLanguage.VisualBasic)]
    public void ApiExecutionTemplateLoadsItsBaseAndNeedsTheSystemActivities(TargetFramework framework, ExpressionLanguage language)
    {
        // The target framework is a global setting, so each case sets it before building, and it
        // stays set after the test.
        ActivityPreprocessor.Utils.GlobalSettings.TargetFramework = framework;

        // The argument holds package file, package id and main workflow separated by semicolons.
        // The build is expected to fail with a MissingDependenciesException whose message names
        // the system activities package.
        var error = Assert.ThrowsAny<Exception>(() =>
            ActivityPreprocessor.WorkflowBuilder.CompiledTemplateBuilder.CreateCompiledExecutionTemplate("t.nupkg;My.Templates;My.Templates.Main", language));
        Assert.Equal(("MissingDependenciesException", true), (error.GetType().Name, error.Message.Contains("UiPath.System.Activities")));
    }

    [Fact]
    public void ATestCaseTemplateWithoutATypeIsLoadedAsADocumentForTheBuilder()
    {
        var folder = Directory.CreateTempSubdirectory("part026-").FullName;
        // The same sample workflow serves as both the template and the test case.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "SampleSequence.xaml"), Path.Combine(folder, "Template.xaml"));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "SampleSequence.xaml"), Path.Combine(folder, "TestCase.xaml"));
        var factory = new ActivityPreprocessor.Options.DocumentTemplateMergeRequestFactory(ExpressionLanguage.CSharp,
            new WorkflowProcessor.Common.Preprocessing.WorkflowDocumentPreprocessor(folder, "Tests"), null);

        // 019 reads a test case with a template path and no type as Local
        var request = factory.Create(new Studio.Workflow.Shared.ExecutionTemplates.ExecutionTemplateMergeRequest
        {
            Type = Project.ProjectData.Metadata.ExecutionTemplateType.Local,
            TemplatePath = Path.Combine(folder, "Template.xaml"),
            WorkflowPath = Path.Combine(folder, "TestCase.xaml"),
        });

        // The template's path comes back relative to the folder handed to the preprocessor.
        Assert.Equal("Template.xaml", request.Template.RelativePath);
    }

    [Fact]
    public void AnExecutionTemplateFromAPackageIsFoundUnderTheContentFilesFolders()
    {
        var project = OpenProject("");
        var package = Directory.CreateTempSubdirectory("part026-").FullName;
        // The template sits under contentFiles/any/any/.templates, then framework, then language.
        // Windows and CSharp match the project opened above.
        var template = Path.Combine(package, "contentFiles", "any", "any", ".templates", "Windows", "CSharp", "Main.xaml");
        Directory.CreateDirectory(Path.GetDirectoryName(template)!);
        File.WriteAllText(template, "<Activity />");

        // PackageFolder answers every package id with the same folder, so the lookup lands in the
        // folder built above.
        Assert.Equal(template, Studio.Workflow.Shared.ExecutionTemplates.ExecutionTemplateExtensions.GetExecutionTemplatePath(new FileSystem(),
            "t.nupkg;My.Templates;Main.xaml", Project.ProjectData.Metadata.ExecutionTemplateType.REFrameworkFromPackage, project, new PackageFolder(package)));
    }

    [Fact]
    public void ActivitiesMetadataServiceKeepsTheBindingsOfANewAssemblyWithoutActivities()
    {
        var service = new Studio.Plugin.Workflow.Project.Services.ActivitiesMetadataService(
            new Studio.Workflow.Shared.ActivitiesMetadata.ActivitiesMetadataReader(), new Studio.App.Analytics.PerformanceLogNoOp());
        var context = new Studio.Workflow.ActivitiesMetadata.ActivitiesMetadataContext();
        // The test assembly itself is added, and it is expected to yield exactly one bindings
        // entry.
        context.AddAssemblies([new LoadedAssembly(typeof(Part026Tests).Assembly)]);

        // Activity factories and resources are skipped, and bindings are still gathered.
        service.Initialize(context, initializeActivitiesFactories: false, loadResources: false);

        Assert.Single(service.GetBindingsMetadata());
    }

    [Fact]
    public async Task SavingThePackageBindingsAgainAddsNoCopiesOfAnActivitysBindings()
    {
        var folder = Directory.CreateTempSubdirectory("part026-").FullName;
        // Each call builds a new package with one Connection binding for SendMail, so the two
        // packages carry equal but separate bindings.
        StudioWeb.StudioCommon.Bindings.ActivityPackageBindings Package() =>
            new() { ActivityBindings = new() { ["SendMail"] = [new() { Type = "Connection" }] } };
        IEnumerable<StudioWeb.StudioCommon.Bindings.ActivityPackageBindings> packages = [Package(), Package()];
        var metadata = new Studio.Workflow.Shared.PackageBindings.PackageBindingsMetadataService();
        var serializer = new Studio.ActivitiesMetadata.PackageBindings.PackageBindingsSerializer(new FileSystem(),
            new Activities.Api.Workflow.PackageBindings.PackageBindingsApiService(), metadata);

        // The same two packages are saved twice, and the count of two for SendMail after both
        // saves shows the second save added no copies.
        Assert.True(await serializer.SavePackageBindings(folder, packages));
        Assert.True(await serializer.SavePackageBindings(folder, packages));

        Assert.Equal(2, metadata.Items.ActivityBindings["SendMail"].Count);
    }

    /// <summary>An assembly as the designer host hands it in (loaded once, for running and for reflection).</summary>
    private sealed class LoadedAssembly(System.Reflection.Assembly assembly) : Studio.Shared.Assemblies.IAssemblyInfo
    {
        /// <summary>
        /// Both the run and reflection views return the same assembly, and GetReflectionType maps
        /// each type to itself.
        /// </summary>
        public System.Reflection.Assembly Assembly => assembly;
        public System.Reflection.Assembly ReflectionAssembly => assembly;
        public string Name => assembly.GetName().Name!;
        public string FullName => assembly.FullName!;
        public string Path => assembly.Location;
        public IEnumerable<Type> ExportedTypes => assembly.ExportedTypes;
        public IEnumerable<Type> ReflectionExportedTypes => assembly.ExportedTypes;
        public Type GetReflectionType(Type type) => type;
    }

    private sealed class PackageFolder(string folder) : IPackagePathResolver
    {
        /// <summary>
        /// Returns the same folder whatever id is asked for.
        /// </summary>
        public string GetPackagePath(string packageId) => folder;
    }

    private sealed class Tags : IPackageTags
    {
        /// <summary>
        /// Records each tag passed to AddTag, in call order.
        /// </summary>
        public List<string> Added { get; } = [];

        public void AddTag(string forms) => Added.Add(forms);
    }
}
