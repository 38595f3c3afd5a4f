/*
 * Exercises the project model through its public services: entry-point schema generation, activity
 * binding files, custom entity compilation, project.json creation and migration, NuGet packing,
 * coded-workflow discovery, object repository and workflow runner code generation, settings
 * loading and the design-time builder. Most tests make a throwaway project under a new GUID-named
 * temp folder so each starts from an empty directory. They write the files a service reads, call
 * the service, and assert on what it returns or writes. Code generators are resolved through a
 * standalone service locator built by CodeGenerators, which can take a feature provider that
 * switches generator behaviour. Generated C# is checked by parsing it with Roslyn and requiring no
 * diagnostics.
 */
using System.Activities;
using System.Activities.DesignViewModels;
using System.ComponentModel;
using System.Reflection;
using System.Text.Json.Nodes;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using NuGet.Packaging;
using UiPath.Project.Deploy;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Enums;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.WorkflowProcessor.Common.Utils;
using UiPath.StudioCommon.CustomEntities;
using UiPath.StudioCommon.Expressions;
using UiPath.StudioWeb.StudioCommon.Bindings;
using UiPath.StudioWeb.StudioCommon.Bindings.Json;
using UiPath.StudioWeb.StudioCommon.EntryPoints;
using UiPath.StudioWeb.StudioCommon.SapIntegration;
using Xunit;

namespace UiPath.Tests;

public class ProjectModelTests
{
    /// <summary>
    /// Wraps the given arguments in an automation with one entry point, Main.xaml with id id-1 and
    /// C# expressions. Each schema test then only varies the argument list and reads
    /// entryPoints[0].
    /// </summary>
    private static JsonNode Schema(params UiPathAutomationArgument[] arguments) =>
        EntryPointsSchemaGenerator.GenerateSchema(new UiPathAutomation(
            [new UiPathAutomationEntryPoint("id-1", "Main.xaml", "process", arguments)],
            ExpressionLanguage.CSharp));

    [Fact]
    public void EntryPointSchemaListsInputsWithRequiredAndOutputs()
    {
        // customer is required, retries is optional with the default text "3", and done is an Out
        // argument. In arguments must land under input and Out arguments under output, with string
        // mapped to "string", int to "integer" and bool to "boolean".
        var schema = Schema(
            new UiPathAutomationArgument("customer", typeof(string), ArgumentDirection.In, true),
            new UiPathAutomationArgument("retries", typeof(int), ArgumentDirection.In, false, "3"),
            new UiPathAutomationArgument("done", typeof(bool), ArgumentDirection.Out, false));

        var entryPoint = schema["entryPoints"]![0]!;
        Assert.Equal("Main.xaml", (string)entryPoint["filePath"]!);
        Assert.Equal("id-1", (string)entryPoint["uniqueId"]!);
        var input = entryPoint["input"]!;
        Assert.Equal("string", (string)input["properties"]!["customer"]!["type"]!);
        Assert.Equal("integer", (string)input["properties"]!["retries"]!["type"]!);
        // The default is given as the text "3" but must come out as a JSON number, so the int cast
        // reads 3.
        Assert.Equal(3, (int)input["properties"]!["retries"]!["default"]!);
        // Only arguments whose fourth constructor argument is true appear in required, so retries
        // stays optional even though it has a default.
        Assert.Equal(new[] { "customer" }, input["required"]!.AsArray().Select(n => (string)n!));
        // With no required outputs, the output object has no required array at all, not an empty
        // one.
        Assert.Null(entryPoint["output"]!["required"]);
        // Out arguments must not leak into the input properties.
        Assert.Null(input["properties"]!["done"]);
        Assert.Equal("boolean", (string)entryPoint["output"]!["properties"]!["done"]!["type"]!);
    }

    [Fact]
    public void FloatingPointArgumentsKeepTheirFullRange()
    {
        // ratio is InOut but is read from the input properties, so InOut arguments are expected
        // there just like In ones.
        var properties = Schema(
            new UiPathAutomationArgument("ratio", typeof(double), ArgumentDirection.InOut, false),
            new UiPathAutomationArgument("scale", typeof(float), ArgumentDirection.In, false))
            ["entryPoints"]![0]!["input"]!["properties"]!;

        // Bounds must be the full CLR range of each type. The float maximum is read back as a
        // double, which holds it exactly.
        Assert.Equal(double.MaxValue, (double)properties["ratio"]!["maximum"]!);
        Assert.Equal(double.MinValue, (double)properties["ratio"]!["minimum"]!);
        Assert.Equal(float.MaxValue, (double)properties["scale"]!["maximum"]!);
    }

    [Fact]
    public void DecimalArgumentsAreNumbersNotIntegers()
    {
        var amount = Schema(new UiPathAutomationArgument("amount", typeof(decimal), ArgumentDirection.In, false))
            ["entryPoints"]![0]!["input"]!["properties"]!["amount"]!;

        // decimal maps to the JSON Schema type "number", unlike int, which maps to "integer".
        Assert.Equal("number", (string)amount["type"]!);
    }

    [Fact]
    public void BindingsLoadPerActivityWithDefaultsApplied()
    {
        // Loads the bindings file carried by this test assembly. The activity names and values
        // asserted below come from that file.
        var bindings = ActivityPackageBindings.LoadFrom(typeof(ProjectModelTests).Assembly);

        // One entry per activity, returned in this key order.
        Assert.Equal(new[] { "Pkg.AddQueueItem", "Pkg.GetQueueItem" }, bindings.ActivityBindings.Keys);
        var add = Assert.Single(bindings.ActivityBindings["Pkg.AddQueueItem"]);
        Assert.Null(add.Activities);
        // Defaults are applied after loading: the default value source, the key's source and
        // name's source all become Property, while folder keeps the Constant source and the value
        // Shared it was given.
        Assert.Equal(ValueSource.Property, add.DefaultValueSource);
        Assert.Equal(ValueSource.Property, add.Key.ValueSource);
        Assert.Equal(ValueSource.Property, add.Values["name"].ValueSource);
        Assert.Equal(ValueSource.Constant, add.Values["folder"].ValueSource);
        Assert.Equal("Shared", add.Values["folder"].Value);
        // A sub-binding limited to one activity is kept only under that activity.
        Assert.Equal(new[] { "folder" }, add.SubBindings.Select(b => b.Type));
        var get = Assert.Single(bindings.ActivityBindings["Pkg.GetQueueItem"]);
        // GetQueueItem sees both filter and folder, and the filter sub-binding's key also gets the
        // Property default.
        Assert.Equal(new[] { "filter", "folder" }, get.SubBindings.Select(b => b.Type));
        Assert.Equal(ValueSource.Property, get.SubBindings[0].Key.ValueSource);
    }

    [Fact]
    public void BindingsWithoutTheFileAreNull()
    {
        // An assembly without the bindings file, here the core library, yields null rather than an
        // empty object.
        Assert.Null(ActivityPackageBindings.LoadFrom(typeof(object).Assembly));
    }

    [Fact]
    public void BindingsRoundTripThroughAStreamWithAByteOrderMark()
    {
        var bindings = ActivityPackageBindings.LoadFrom(typeof(ProjectModelTests).Assembly);
        using var stream = new MemoryStream();
        // A UTF-8 byte order mark is written before the JSON, so Deserialize must skip it before
        // parsing.
        stream.Write(System.Text.Encoding.UTF8.GetPreamble());
        bindings.Serialize(stream);
        // Rewinds to the start so Deserialize reads from the preamble onwards.
        stream.Position = 0;

        var read = ActivityPackageBindings.Deserialize(stream);

        Assert.Equal("Shared", read.ActivityBindings["Pkg.GetQueueItem"][0].Values["folder"].Value);
    }

    /// <summary>
    /// Builds metadata references from the runtime's trusted platform assembly list, keyed by file
    /// name without extension. GroupBy keeps the first path when a name repeats, so ToDictionary
    /// cannot throw on a duplicate key.
    /// </summary>
    private static IReadOnlyDictionary<string, MetadataReference> RuntimeReferences() =>
        ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!).Split(Path.PathSeparator)
            .GroupBy(Path.GetFileNameWithoutExtension)
            .ToDictionary(g => g.Key!, g => (MetadataReference)MetadataReference.CreateFromFile(g.First()));

    /// <summary>
    /// Builds a bundle with one type, Person: Name is a string, and Age is an int carrying
    /// [Description("years")]. notify sets whether the generated class raises change notifications.
    /// </summary>
    private static EntitiesBundle PersonBundle(bool notify) => new([
        new EntityType
        {
            Name = "Person",
            GenerateChangeNotifications = notify,
            Properties =
            [
                new EntityProperty { Name = "Name", Type = (EntityTypeReference)typeof(string) },
                new EntityProperty
                {
                    Name = "Age", Type = (EntityTypeReference)typeof(int),
                    Attributes = [new EntityAttribute
                    {
                        Type = (EntityTypeReference)typeof(DescriptionAttribute),
                        ConstructorArguments = [new EntityAttributeValue { Type = (EntityTypeReference)typeof(string), Value = "years" }],
                    }],
                },
            ],
        }]);

    private static Type CompilePerson(bool notify)
    {
        // A GUID-suffixed assembly name gives every compiled assembly a distinct identity, because
        // several tests compile Person in the same process.
        var result = new CustomEntityCompilerService().Compile(PersonBundle(notify), new CustomDataTypesCompilerOptions
        {
            AssemblyName = "CustomTypes" + Guid.NewGuid().ToString("N"),
            Namespace = "My.Types",
            AvailableReferences = RuntimeReferences(),
        });

        // On failure, the compiler errors become the assertion message, one per line.
        Assert.True(result.Success, string.Join(Environment.NewLine, result.CompilationErrors));
        // Loads the emitted bytes and picks Person by simple name. Single fails if the assembly
        // holds no such type or more than one.
        return Assembly.Load(result.Bytes).GetTypes().Single(t => t.Name == "Person");
    }

    [Fact]
    public void CustomEntitiesCompileToTypesWithTheirPropertiesAndAttributes()
    {
        var person = CompilePerson(notify: false);

        Assert.Equal(typeof(string), person.GetProperty("Name")!.PropertyType);
        // The string constructor argument from the bundle must become the attribute's Description
        // text.
        Assert.Equal("years", person.GetProperty("Age")!.GetCustomAttribute<DescriptionAttribute>()!.Description);
    }

    [Fact]
    public void NotifyingCustomEntitiesRaiseChangingAndChangedWithOldAndNewValues()
    {
        var person = Activator.CreateInstance(CompilePerson(notify: true))!;
        var seen = new List<string>();
        ((INotifyPropertyChanging)person).PropertyChanging += (_, e) => seen.Add("changing " + e.PropertyName + " " + ((System.Runtime.CompilerServices.ITuple)e)[0]);
        ((INotifyPropertyChanged)person).PropertyChanged += (_, e) => seen.Add("changed " + e.PropertyName + " " + ((System.Runtime.CompilerServices.ITuple)e)[1]);

        // Setting Age from its default 0 to 5 must raise changing with 0 first, then changed with
        // 5.
        person.GetType().GetProperty("Age")!.SetValue(person, 5);

        Assert.Equal(new[] { "changing Age 0", "changed Age 5" }, seen);
        Assert.Equal(5, person.GetType().GetProperty("Age")!.GetValue(person));
    }

    [Fact]
    public void CustomEntitiesNeedTheirReferences()
    {
        // With an empty reference set, Compile throws ArgumentException instead of returning a
        // result that lists errors.
        Assert.Throws<ArgumentException>(() => new CustomEntityCompilerService().Compile(PersonBundle(false),
            new CustomDataTypesCompilerOptions { AssemblyName = "A", Namespace = "N", AvailableReferences = new Dictionary<string, MetadataReference>() }));
    }

    /// <summary>
    /// Returns a path under a new GUID-named temp folder without creating it. The last segment is
    /// the name the tests expect as the project name.
    /// </summary>
    private static string NewFolder(string name) =>
        Path.Combine(Path.GetTempPath(), "project-model-" + Guid.NewGuid().ToString("N"), name);

    /// <summary>
    /// Writes a new project.json for a C# process project whose main is Main.xaml. The target
    /// framework defaults to Windows.
    /// </summary>
    private static Task<Project.WorkflowProject> CreateProject(string folder, TargetFramework targetFramework = TargetFramework.Windows) =>
        new Project.WorkflowProjectRepository().CreateNewJson(new Project.CreateNewJsonArgs
        {
            FolderPath = folder,
            Main = "Main.xaml",
            ExpressionLanguage = Project.ExpressionLanguage.CSharp,
            TargetFramework = targetFramework,
            OutputType = Project.ProjectData.OutputType.Process
        });

    [Fact]
    public async Task ProjectIsCreatedSavedAndOpenedAgain()
    {
        var folder = NewFolder("Invoices");
        var repository = new Project.WorkflowProjectRepository();
        var created = await CreateProject(folder);

        // Newly created projects are written at schema version 4.0.
        Assert.Contains("\"schemaVersion\": \"4.0\"", File.ReadAllText(Path.Combine(folder, "project.json")));
        var opened = repository.OpenProjectFromPath(created.FilePath);
        // The name read back must equal the folder's last segment, Invoices.
        Assert.Equal("Invoices", opened.Name);
        Assert.Equal("Main.xaml", opened.Main);
        Assert.Equal(Project.ExpressionLanguage.CSharp, opened.ExpressionLanguage);

        opened.Description = "Reads invoices";
        // Save writes the edited description to disk, so opening the project a second time sees
        // it.
        repository.Save(opened);
        Assert.Equal("Reads invoices", repository.OpenProjectFromPath(created.FilePath).Description);
        // Creating a project in a folder that already holds project.json is refused with
        // NotSupportedException.
        await Assert.ThrowsAsync<NotSupportedException>(() => CreateProject(folder));
    }

    [Fact]
    public void OlderProjectFileIsMigratedAndUnknownOnesRefused()
    {
        var repository = new Project.WorkflowProjectRepository();
        var path = Path.Combine(NewFolder("Old"), "project.json");

        // A 3.2 file uses projectType instead of designOptions.outputType. On open it must be
        // upgraded: Library becomes the output type, and the main and the dependency id carry
        // over.
        var project = repository.OpenProjectFromText(
            """{ "name": "Old", "schemaVersion": "3.2", "projectType": "Library", "main": "Flow.xaml", "dependencies": { "UiPath.System.Activities": "[22.4.1]" } }""",
            path);

        Assert.Equal(Project.ProjectData.OutputType.Library, project.DesignOptions.OutputType);
        Assert.Equal("Flow.xaml", project.Main);
        Assert.Equal(new[] { "UiPath.System.Activities" }, project.Dependencies.Select(d => d.Id));
        // Serializing the migrated project writes schema 4.0.
        Assert.Contains("\"schemaVersion\": \"4.0\"", project.ToJson());
        // A file with no schemaVersion is rejected.
        Assert.Throws<NotSupportedException>(() => repository.OpenProjectFromText("""{ "name": "x" }""", path));
    }

    [Fact]
    public void ProjectFileWithAnUnreadableTestCaseIdOpensWithANewId()
    {
        // "case-1" is not a GUID. The entry must still load as a TestCaseFileInfo, keeping its
        // file name and getting a new non-empty id in place of the unreadable one.
        var project = new Project.WorkflowProjectRepository().OpenProjectFromText(
            """{ "name": "T", "schemaVersion": "4.0", "main": "Main.xaml", "designOptions": { "outputType": "Tests", "fileInfoCollection": [ { "testCaseId": "case-1", "fileName": "Case.xaml" } ] } }""",
            Path.Combine(NewFolder("T"), "project.json"));

        var testCase = Assert.IsType<Project.ProjectData.Metadata.TestCaseFileInfo>(Assert.Single(project.DesignOptions.FileInfoCollection));
        Assert.Equal("Case.xaml", testCase.FileName);
        Assert.NotEqual(Guid.Empty, testCase.TestCaseId);
    }

    [Fact]
    public async Task PackageHoldsTheProjectFiles()
    {
        var folder = NewFolder("Invoices");
        // A legacy project packs its files as they are (a Windows one packs what the compiler made).
        var project = await CreateProject(folder, TargetFramework.Legacy);
        // Sets the folder inside the package where project files land. The entries asserted below
        // carry this prefix.
        project.PackageLibFolder = "lib/net45";
        File.Copy(Path.Combine("data", "SampleSequence.xaml"), Path.Combine(folder, "Main.xaml"));

        // The package is written to an out folder beside the project, with the release notes
        // passed here. The id must come from the project name, and the version must come out as
        // 1.0.0.
        var result = new ProjectPackageManager(new FileSystemService())
            .BuildPackage(project, null, Path.Combine(folder, "..", "out"), "First release", "Finance");

        using var package = new PackageArchiveReader(result.NuGetFilePath);
        Assert.Equal("Invoices", package.NuspecReader.GetId());
        Assert.Equal("1.0.0", package.NuspecReader.GetVersion().ToNormalizedString());
        Assert.Equal("First release", package.NuspecReader.GetReleaseNotes());
        Assert.Contains("lib/net45/Main.xaml", package.GetFiles());
        Assert.Contains("lib/net45/project.json", package.GetFiles());
    }

    [Fact]
    public void CodedWorkflowsAreFoundFromTheEntryPointsWithTheWorkflowsTheyRun()
    {
        var folder = NewFolder("Coded");
        Directory.CreateDirectory(folder);
        // Only Process.cs among the entry points is a coded workflow. It is never written to disk,
        // so discovery is expected to work from project.json alone.
        File.WriteAllText(Path.Combine(folder, "project.json"),
            """{ "name": "Coded", "schemaVersion": "4.0", "main": "Main.xaml", "entryPoints": [ { "filePath": "Main.xaml" }, { "filePath": "Process.cs" } ] }""");
        // Parsed in memory below. The RunWorkflow("Sub.xaml") call is what must be reported as
        // this workflow's dependency.
        const string code = """
            public class Process : CodedWorkflow
            {
                [Workflow]
                public void Execute() { RunWorkflow("Sub.xaml"); }
            }
            """;
        var discovery = CodedWorkflowSharedFactory.CreateStandaloneCodedWorkflowDiscoveryService(new System.IO.Abstractions.FileSystem());

        // asRelativePath returns paths relative to the project folder rather than absolute ones.
        Assert.Equal(new[] { "Process.cs" }, discovery.GetAllCodedWorkflowFiles(folder, asRelativePath: true));
        var source = new CodeSourceFile(Path.Combine(folder, "Process.cs"), CSharpSyntaxTree.ParseText(code).GetRoot());
        Assert.Equal(new[] { "Sub.xaml" }, discovery.GetDependencies(folder, source));
    }

    [Fact]
    public async Task WorkflowArgumentsGoIntoTheProjectWithTheirDisplayNames()
    {
        var folder = NewFolder("Args");
        var project = await CreateProject(folder);
        var main = Path.Combine(folder, "Main.xaml");
        File.Copy(Path.Combine("data", "SampleSequence.xaml"), main);
        // A side file next to the workflow gives a display name and tooltip for in_Name only.
        // GetAdditionalInfoFromJson merges these into the arguments read from the XAML.
        File.WriteAllText(main + ".json", """{ "Arguments": [ { "Name": "in_Name", "DisplayName": "Name", "Tooltip": "Who to greet" } ] }""");

        var arguments = WorkflowContentExtractor.GetWorkflowArgumentsFast(main)
            .Select(a => a.SerializableInfo).GetAdditionalInfoFromJson(main + ".json").ToList();
        Project.WorkflowArgumentsExtensions.SetProjectArguments(project, arguments);

        var input = project.Arguments.Input;
        // io_Data is InOut and is expected in both Input and Output.
        Assert.Equal(new[] { "in_Name", "in_Count", "io_Data" }, input.Select(a => a.Name));
        Assert.Equal(("Name", "Who to greet"), (input[0].DisplayName, input[0].Tooltip));
        // in_Count has no side entry, so its display name stays null. Its type is stored as an
        // assembly-qualified name and its default as text.
        Assert.Null(input[1].DisplayName);
        Assert.Equal(typeof(int).AssemblyQualifiedName, input[1].Type);
        Assert.True(input[1].HasDefault);
        Assert.Equal("3", input[1].DefaultValue);
        Assert.Equal(new[] { "out_Items", "io_Data" }, project.Arguments.Output.Select(a => a.Name));
        // Passing null clears the project's arguments entirely.
        Project.WorkflowArgumentsExtensions.SetProjectArguments(project, null);
        Assert.Null(project.Arguments);
    }

    [Fact]
    public void ArgumentDefaultsWrittenSideBySideAreAllReadByTheFastPath()
    {
        var folder = NewFolder("Defaults");
        Directory.CreateDirectory(folder);
        var main = Path.Combine(folder, "Main.xaml");
        // Both defaults are written on one line as adjacent elements. The fast reader must still
        // mark both arguments as having a default.
        File.WriteAllText(main, """
            <Activity x:Class="Main" xmlns="http://schemas.microsoft.com/netfx/2009/xaml/activities" xmlns:this="clr-namespace:" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
              <x:Members>
                <x:Property Name="in_First" Type="InArgument(x:Int32)" />
                <x:Property Name="in_Second" Type="InArgument(x:Int32)" />
              </x:Members>
              <this:Main.in_First><InArgument x:TypeArguments="x:Int32">1</InArgument></this:Main.in_First><this:Main.in_Second><InArgument x:TypeArguments="x:Int32">2</InArgument></this:Main.in_Second>
              <TextExpression.NamespacesForImplementation />
              <Sequence />
            </Activity>
            """);

        Assert.Equal(new[] { true, true }, WorkflowContentExtractor.GetWorkflowArgumentsFast(main).Select(a => a.HasDefault));
    }

    /// <summary>
    /// Each call builds a new service locator with the real file system and the standalone
    /// registrations, so each test resolves its own generators. A feature provider, when given, is
    /// registered after the standard registrations.
    /// </summary>
    private static ICodeGeneratorServiceRepository CodeGenerators(ICodedWorkflowFeatureProvider features = null)
    {
        var serviceLocator = Studio.App.ServiceLocator.ServiceLocator.New();
        serviceLocator.RegisterType<System.IO.Abstractions.IFileSystem, System.IO.Abstractions.FileSystem>();
        ServiceRegistry.Register(serviceLocator, isStandalone: true);
        if (features != null)
            serviceLocator.RegisterInstance(features);
        return serviceLocator.ResolveType<ICodeGeneratorServiceRepository>();
    }

    /// <summary>
    /// Returns the same flag for both features, so the theory below switches them together.
    /// </summary>
    private sealed class Features(bool libraryAsServiceV2) : ICodedWorkflowFeatureProvider
    {
        public bool IsLibraryAsServiceV2Available() => libraryAsServiceV2;
        public bool IsAsyncInvokeWithAssemblyNameAvailable() => libraryAsServiceV2;
    }

    /// <summary>
    /// An object repository node is a folder holding a .metadata JSON file. Nesting the folders
    /// gives the app, version, screen and element hierarchy.
    /// </summary>
    private static void AddObject(string folder, string json)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, ".metadata"), json);
    }

    /// <summary>
    /// Builds app Web Shop, version 1.0.0, screen Login and element User name, each folder nested
    /// in the previous one. It also adds an empty Process class at the project root.
    /// </summary>
    private static string ObjectRepositoryProject()
    {
        var folder = NewFolder("Shop");
        var app = Path.Combine(folder, ".objects", "app");
        AddObject(app, """{ "Reference": "app-1", "Name": "Web Shop", "Type": "App" }""");
        AddObject(Path.Combine(app, "v1"), """{ "Reference": "ver-1", "Name": "1.0.0", "Type": "AppVersion" }""");
        AddObject(Path.Combine(app, "v1", "login"), """{ "Reference": "scr-1", "Name": "Login", "Type": "Screen" }""");
        AddObject(Path.Combine(app, "v1", "login", "user"), """{ "Reference": "el-1", "Name": "User name", "Type": "Element" }""");
        File.WriteAllText(Path.Combine(folder, "Process.cs"), "public class Process { }");
        return folder;
    }

    [Fact]
    public async Task ObjectRepositoryBecomesDescriptorClassesPerApplicationScreenAndElement()
    {
        var folder = ObjectRepositoryProject();

        var response = await CodeGenerators().GenerateCodeAsync(CodeGenerationType.ObjectRepositoryGeneratorType, new GenerateCodeOptions(folder, "Shop"));

        Assert.True(response.Success, response.FailedReason);
        Assert.Empty(CSharpSyntaxTree.ParseText(response.Code).GetDiagnostics());
        // Spaces in names become underscores, so Web Shop yields Web_Shop. Implementation types
        // sit under _Implementation, with added leading underscores as in __Login.
        Assert.Contains("public static class Web_Shop", response.Code);
        Assert.Contains("public static _Implementation._Web_Shop.__Login Login { get; private set; }", response.Code);
        Assert.Contains("User_name = new _Implementation._Web_Shop._Login.__User_name(this, null);", response.Code);
        // The element's reference, not its name, is written into the descriptor.
        Assert.Contains("Reference = \"el-1\"", response.Code);
        // By default the generated code is also written to
        // .local/.codedworkflows/ObjectRepository.cs, and the file must match the returned code.
        Assert.Equal(response.Code, File.ReadAllText(Path.Combine(folder, ".local", ".codedworkflows", "ObjectRepository.cs")));
    }

    [Fact]
    public async Task RenamedObjectsAreReportedBeforeTheRepositoryCodeChanges()
    {
        var folder = ObjectRepositoryProject();
        var generator = CodeGenerators().GetGenerator<IObjectRepositoryCodeGeneratorService>();
        var changes = new List<Dictionary<string, string>>();
        // The handler records each map of reference to new name it is given.
        generator.BeforeObjectRepositoryChanged += (_, renamed) => { changes.Add(renamed); return Task.CompletedTask; };
        // With WriteToPath false, the code is returned without being written to disk.
        var options = new GenerateCodeOptions(folder, "Shop") { WriteToPath = false };

        // The first generation must not raise the event. Only the rename between the two runs
        // should, which is why changes is expected to hold a single entry.
        await generator.GenerateCodeAsync(options);
        // Renames el-1 to 1st field, whose leading digit cannot start a C# identifier.
        AddObject(Path.Combine(folder, ".objects", "app", "v1", "login", "user"), """{ "Reference": "el-1", "Name": "1st field", "Type": "Element" }""");
        // An app with no version folder must be left out of the generated code.
        AddObject(Path.Combine(folder, ".objects", "other"), """{ "Reference": "app-2", "Name": "No Versions", "Type": "App" }""");
        var code = (await generator.GenerateCodeAsync(options)).Code;

        Assert.Equal(new Dictionary<string, string> { ["el-1"] = "1st field" }, Assert.Single(changes));
        Assert.Contains("public class ___1st_field : IElementDescriptor", code);
        Assert.DoesNotContain("No_Versions", code);
        // The reference path runs from the project name through app, screen and element, skipping
        // the version. A leading underscore makes 1st field a valid identifier.
        Assert.Equal("Shop.ObjectRepository.Descriptors.Web_Shop.Login._1st_field",
            generator.GetObjectReferenceSyntax([new("app-1", "Web Shop", "App", null, null, null), new("ver-1", "1.0.0", "AppVersion", null, null, null),
                new("scr-1", "Login", "Screen", null, null, null), new("el-1", "1st field", "Element", null, null, null)], "Shop"));
    }

    [Fact]
    public async Task AnApplicationNamedLikeOneOfItsScreensIsReferencedByItsGeneratedClass()
    {
        var folder = ObjectRepositoryProject();
        // Adds a second screen also named Web Shop, which clashes with the app's class name. The
        // app's class is then expected as __Web_Shop, with the screen keeping Web_Shop inside it.
        AddObject(Path.Combine(folder, ".objects", "app", "v1", "home"), """{ "Reference": "scr-2", "Name": "Web Shop", "Type": "Screen" }""");
        var generator = CodeGenerators().GetGenerator<IObjectRepositoryCodeGeneratorService>();

        var code = (await generator.GenerateCodeAsync(new GenerateCodeOptions(folder, "Shop") { WriteToPath = false })).Code;

        Assert.Contains("public static class __Web_Shop", code);
        Assert.Equal("Shop.ObjectRepository.Descriptors.__Web_Shop.Web_Shop",
            generator.GetObjectReferenceSyntax([new("app-1", "Web Shop", "App", null, null, null), new("ver-1", "1.0.0", "AppVersion", null, null, null),
                new("scr-2", "Web Shop", "Screen", null, null, null)], "Shop"));
    }

    [Fact]
    public void SettingsAreReadPerConfigurationSkippingUnreadableFiles()
    {
        var folder = NewFolder("Settings");
        var release = Path.Combine(folder, ".settings", "Release");
        Directory.CreateDirectory(release);
        // Values are kept as raw expression text, so the URL keeps its quotes. Broken.json is not
        // valid JSON and must be skipped without making Load fail.
        File.WriteAllText(Path.Combine(release, "Web.json"), """{ "Url": "\"https://shop\"", "Retries": "3" }""");
        File.WriteAllText(Path.Combine(release, "Mail.json"), """{ "Sender": "\"bot\"" }""");
        File.WriteAllText(Path.Combine(release, "Broken.json"), "{ not json");
        var reader = new Project.ProjectSettings.SettingsReader(new FileSystemService());

        reader.Load(folder);

        var values = reader.GetConfiguration(Project.ProjectConfiguration.Release);
        Assert.Equal("\"https://shop\"", values.GetValue("Url"));
        // Files come back sorted by name, and the broken one is missing.
        Assert.Equal(new[] { "Mail.json", "Web.json" }, values.EnumerateFiles().Select(f => f.FileName));
        // Given that sort, Last() is Web.json, whose two keys are compared in order.
        Assert.Equal(new[] { "Retries", "Url" }, values.EnumerateFiles().Last().GetValues().Keys.Order());
        // There is no Debug folder, so the Debug configuration is empty and CanLoad reports false.
        Assert.Empty(reader.GetConfiguration(Project.ProjectConfiguration.Debug).EnumerateFiles());
        Assert.False(reader.CanLoad(folder, Project.ProjectConfiguration.Debug));
    }

    [Fact]
    public async Task WorkflowRunnerGetsATypedMethodPerWorkflow()
    {
        var folder = NewFolder("Runner");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "project.json"), """{ "name": "Runner", "schemaVersion": "4.0", "main": "Main.xaml", "expressionLanguage": "CSharp" }""");
        File.Copy(Path.Combine("data", "SampleSequence.xaml"), Path.Combine(folder, "Main.xaml"));
        File.WriteAllText(Path.Combine(folder, "Process.cs"), "public class Process { }");

        var response = await CodeGenerators().GenerateCodeAsync(CodeGenerationType.ExtensionRunWorkflowFile, new GenerateCodeOptions(folder, "Runner"));

        Assert.True(response.Success, response.FailedReason);
        // Out arguments of the sample workflow become a returned tuple and In arguments become
        // typed parameters. Their values are passed to RunWorkflow in a dictionary keyed by
        // argument name.
        Assert.Contains("public (System.Collections.Generic.List<string> out_Items, ", response.Code);
        Assert.Contains(" Main(string in_Name, int in_Count, ", response.Code);
        Assert.Contains("RunWorkflow(@\"Main.xaml\", new Dictionary<string, object> { { \"in_Name\", in_Name }, { \"in_Count\", in_Count }", response.Code);
        // The runner is also written to .local/.codedworkflows/WorkflowRunnerService.cs.
        Assert.True(File.Exists(Path.Combine(folder, ".local", ".codedworkflows", "WorkflowRunnerService.cs")));
    }

    [Fact]
    public void EntryPointActivityKeepsAUsingWhoseNameHoldsStatic()
    {
        var folder = NewFolder("Usings");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, "Process.cs");
        // Acme.Ecstatic holds the letters static inside a word. The generator must copy it as a
        // normal using and keep the real using static too.
        const string code = """
            using Acme.Ecstatic;
            using static System.Math;
            namespace Usings { public class Process : CodedWorkflow { [Workflow] public void Execute() { } } }
            """;
        File.WriteAllText(file, code);
        var entryPoint = Studio.CodedWorkflow.Shared.Extensions.SyntaxNodeExtensions.ParseEntryPoint(CSharpSyntaxTree.ParseText(code).GetRoot(), file);

        // GenerateEnrichedEntryPoints returns the paths of the files it writes. One entry point
        // must yield exactly one file.
        var generated = File.ReadAllText(CodeGenerators().GetGenerator<IEntrypointCodeGeneratorServiceV2>()
            .GenerateEnrichedEntryPoints(new GenerateCodeOptions(folder, "Usings"), [entryPoint]).Single());

        Assert.Contains("using Acme.Ecstatic;", generated);
        Assert.Contains("using static System.Math;", generated);
        Assert.Empty(CSharpSyntaxTree.ParseText(generated).GetDiagnostics());
    }

    [Fact]
    public void EntryPointActivityOfAWorkflowClassOutsideAnyNamespaceIsValidCode()
    {
        var folder = NewFolder("Rootless");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, "Process.cs");
        // Process sits outside any namespace, yet the generated entry point must still parse
        // without diagnostics.
        const string code = "using UiPath.CodedWorkflows; public class Process : CodedWorkflow { [Workflow] public void Execute() { } }";
        File.WriteAllText(file, code);
        var entryPoint = Studio.CodedWorkflow.Shared.Extensions.SyntaxNodeExtensions.ParseEntryPoint(CSharpSyntaxTree.ParseText(code).GetRoot(), file);

        var generated = File.ReadAllText(CodeGenerators().GetGenerator<IEntrypointCodeGeneratorServiceV2>()
            .GenerateEnrichedEntryPoints(new GenerateCodeOptions(folder, "Rootless"), [entryPoint]).Single());

        Assert.Empty(CSharpSyntaxTree.ParseText(generated).GetDiagnostics());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task WorkflowRunnerOfAWorkflowClassOutsideAnyNamespaceIsValidCode(bool libraryAsServiceV2)
    {
        var folder = NewFolder("Rootless");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "project.json"), """{ "name": "Rootless", "schemaVersion": "4.0", "main": "Process.cs", "expressionLanguage": "CSharp" }""");
        File.WriteAllText(Path.Combine(folder, "Process.cs"), "using UiPath.CodedWorkflows; public class Process : CodedWorkflow { [Workflow] public void Execute() { } }");

        // Under either feature setting, the runner must get a method named after Process and parse
        // without diagnostics.
        var response = await CodeGenerators(new Features(libraryAsServiceV2)).GenerateCodeAsync(CodeGenerationType.ExtensionRunWorkflowFile, new GenerateCodeOptions(folder, "Rootless"));

        Assert.True(response.Success, response.FailedReason);
        Assert.Contains(" Process(", response.Code);
        Assert.Empty(CSharpSyntaxTree.ParseText(response.Code).GetDiagnostics());
    }

    [Fact]
    public void DesignTimeBuildSeesDeclarationsOnly()
    {
        var folder = NewFolder("Design");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, "Process.cs");
        // Execute has a body returning 1. The design-time tree must replace method bodies with a
        // throw, so only declarations remain.
        File.WriteAllText(file, "public class Process { public int Execute() { return 1; } }");
        var serviceLocator = Studio.App.ServiceLocator.ServiceLocator.New();
        serviceLocator.RegisterType<System.IO.Abstractions.IFileSystem, System.IO.Abstractions.FileSystem>();
        ServiceRegistry.Register(serviceLocator, isStandalone: true);
        var builder = serviceLocator.ResolveType<Studio.CodedWorkflow.Shared.Services.Jit.IDesignTimeCodeBuilderService>();

        // Picks the tree for this file by its path from the builder's set for the project.
        var process = builder.GetSyntaxTrees(folder, "Design").syntaxTrees.Single(t => t.Path == file).SyntaxTree.ToString();
        Assert.Contains("throw new System.NotImplementedException()", process);
        Assert.DoesNotContain("return 1", process);

        // Writes new source, marks the file dirty so the builder rereads it, and returns the cache
        // version of the rebuilt set.
        int? Rebuilt(string code)
        {
            File.WriteAllText(file, code);
            builder.MarkDirty(folder, file);
            return builder.GetSyntaxTrees(folder, "Design").cacheVersion;
        }
        var hash = Rebuilt("public class Process { public int Execute() { return 2; } }");
        // Changing only the body, from 2 to 3, must leave the version unchanged because bodies are
        // stripped. Changing the return type to string alters a declaration, so the version must
        // change.
        Assert.Equal(hash, Rebuilt("public class Process { public int Execute() { return 3; } }"));
        Assert.NotEqual(hash, Rebuilt("public class Process { public string Execute() { return null; } }"));
    }
}
