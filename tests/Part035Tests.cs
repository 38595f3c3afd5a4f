/*
 * Runs the just-in-time assembly services end to end on temporary folders. It covers the
 * generated-assembly repair service with a stub provider, the web-app repair path, typed DataTable
 * and custom-type generation, global variable compilation and XAML assembly-reference rewriting.
 * Each test builds its services through JitServices or GlobalVariablesServices, so "reopening a
 * project" means resolving a generator from a new locator that shares nothing with the first one
 * except the files on disk. The usual order is to generate into a project folder, sometimes delete
 * or edit files, then build a second locator and call the bulk install method to see what it
 * restores from the stored schema.
 */
using System.Activities.DesignViewModels;
using System.Data;
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.AssemblyCompiler.Services;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Services;
using UiPath.Studio.JitAssemblyCompiler;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;
using UiPath.Studio.WebServiceRepair.Services;
using UiPath.Studio.JitAssemblyCompiler.Helpers;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Models;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Shared.Assemblies;
using UiPath.StudioCommon.CustomEntities;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// Generated assemblies (part 035): the repair service has each provider generate its assemblies,
/// copies them into the project folder and removes the copies again.
/// </summary>
public class Part035Tests
{
    /// <summary>
    /// Stub provider that reports one service and one path; generating writes placeholder text to
    /// that path, so the file exists but is not a loadable assembly, which is enough for a test
    /// that only checks copying.
    /// </summary>
    private sealed class Provider(string assembly) : IJitAssemblyProvider
    {
        public int GetNumberOfServices(IWorkflowProject project) => 1;
        public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project) => [assembly];
        public ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string> progress = null, CancellationToken ct = default)
        {
            // The file is written before the path is returned, so later existence checks on the
            // source succeed.
            File.WriteAllText(assembly, "assembly");
            return ValueTask.FromResult<IEnumerable<string>>([assembly]);
        }
    }

    [Fact]
    public async Task Repaired_assemblies_are_copied_to_the_project_folder_and_cleaned_up()
    {
        // One temporary root holds both the project folder and the generated file, so the
        // generated file lies outside the project directory and its copy inside the project can be
        // told apart from it.
        var root = Directory.CreateTempSubdirectory().FullName;
        var project = await new WorkflowProjectRepository().CreateNewJson(new CreateNewJsonArgs
        {
            FolderPath = Path.Combine(root, "Project"),
            Main = "Main.xaml",
            ExpressionLanguage = ExpressionLanguage.CSharp,
            TargetFramework = UiPath.Shared.TargetFramework.Windows,
            OutputType = UiPath.Project.ProjectData.OutputType.Process
        });
        var generated = Path.Combine(root, "Generated.dll");
        // All six constructor dependencies are null; only AddProvider is called afterwards, so the
        // collection holds just the stub.
        var providers = new AssemblyProviderCollection(null, null, null, null, null, null);
        providers.AddProvider(new Provider(generated));
        var service = new GeneratedAssembliesRepairService(new FileSystem(), providers);

        // One provider reporting one service gives a count of 1.
        Assert.Equal(1, service.GetNumberOfServices(project));
        // Progress is passed as null; ToList materializes the result so the same list is both
        // copied and compared.
        var repaired = (await service.RepairAllAssemblies(project, null)).ToList();
        // Copying takes the repaired paths, so it has to follow the repair call.
        service.CopyAssembliesToRoot(project, repaired);

        // The expected copy is the generated file's name placed in the project directory, for
        // example Generated.dll beside the project file.
        var copy = Path.Combine(project.ProjectDirectory, "Generated.dll");
        Assert.Equal([generated], repaired);
        Assert.True(File.Exists(copy));
        // Cleanup is expected to delete the copy in the project folder but leave the source file
        // in the temporary root untouched.
        service.Cleanup();
        Assert.False(File.Exists(copy));
        Assert.True(File.Exists(generated));
    }

    [Fact]
    public async Task A_web_app_whose_schema_names_a_bundle_but_has_no_entities_folder_repairs_nothing()
    {
        var project = await new WorkflowProjectRepository().CreateNewJson(new CreateNewJsonArgs
        {
            FolderPath = Path.Combine(Directory.CreateTempSubdirectory("part035").FullName, "App"),
            Main = "Main.xaml",
            OutputType = UiPath.Project.ProjectData.OutputType.Process
        });
        // AppId is given a value so the project counts as the web app named in the test.
        project.AppId = "app";
        Directory.CreateDirectory(Path.Combine(project.ProjectDirectory, ".project"));
        // The schema names a bundle hash, but no entities folder is created beside it, so the
        // repair is expected to return an empty result rather than fail.
        File.WriteAllText(Path.Combine(project.ProjectDirectory, ".project", "JitCustomTypesSchema.json"), """{ "BundleHash": "h1" }""");

        // The first constructor dependency is null, so this path must finish without resolving it.
        Assert.Empty(new WebAppRepairService(null, new FileSystem()).Repair(project));
    }

    /// <summary>The typed DataTable services as ServiceRegistry registers them, over the real file system.</summary>
    private static Studio.Contracts.IServiceLocator JitServices()
    {
        // A new locator on each call, so no in-memory state carries over between two calls.
        var locator = ServiceLocator.New();
        locator.RegisterInstance<IFileSystem>(new FileSystem());
        // The file system is registered before the registry runs, so the services it registers can
        // resolve it.
        UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.RegisterBeforeProject(locator);
        return locator;
    }

    /// <summary>
    /// The column name "Order Id" contains a space; the generated row exposes it as the property
    /// Order_Id, as used further down.
    /// </summary>
    private static UseTypedDataTableForActivityRequest OrdersRequest() => new()
    {
        Columns = [new DataColumn("Order Id", typeof(int)), new DataColumn("Customer", typeof(string))],
        ReferencedAssemblies = JitAssemblyUtils.GetTypedDataTableDefaultAssemblyReferences(),
    };

    [Fact]
    public async Task A_typed_DataTable_is_generated_loaded_and_found_again_when_the_project_opens()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        // Arguments are the base type, the table name "orders", the hash "h1", the request and a
        // null last argument.
        var generated = await JitServices().ResolveType<ITypedDataTableGenerator>()
            .InstallTypedDataTableAsync(project, typeof(DataTable), "orders", "h1", OrdersRequest(), null);

        // Single throws unless exactly one exported type derives from DataTable, which pins the
        // generated assembly to one table type.
        var table = (DataTable)Activator.CreateInstance(generated.Assembly.GetExportedTypes().Single(t => typeof(DataTable).IsAssignableFrom(t)));
        var row = table.NewRow();
        // Setting the property must write the column named with a space, which the indexer read
        // below confirms.
        row.GetType().GetProperty("Order_Id").SetValue(row, 7);
        row.GetType().GetProperty("Customer").SetValue(row, "Ann");
        table.Rows.Add(row);
        Assert.Equal(7, table.Rows[0]["Order Id"]);
        Assert.Equal("Ann", table.Rows[0]["Customer"]);

        // A new session finds the stored assembly through the project's schema and loads it from disk.
        var reopened = JitServices();
        // Only the project folder is passed, so everything restored here comes from what the first
        // session stored on disk.
        await reopened.ResolveType<ITypedDataTableGenerator>().InstallTypedDataTablesAsync(project);
        // The new repository must hold exactly the one assembly from the first session, and under
        // the same name.
        Assert.Equal([generated.AssemblyName], reopened.ResolveType<IJitAssemblyRepository>().GetJitAssemblies().Select(a => a.AssemblyName));
    }

    [Fact]
    public async Task A_typed_DataTable_whose_assembly_is_gone_is_generated_again_from_the_schema()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        var generated = await JitServices().ResolveType<ITypedDataTableGenerator>()
            .InstallTypedDataTableAsync(project, typeof(DataTable), "orders", "h1", OrdersRequest(), null);
        // Deleting the whole folder holding the assembly forces the reload to regenerate it
        // instead of loading a file.
        Directory.Delete(Path.GetDirectoryName(generated.AssemblyPath), true);

        var reopened = JitServices();
        await reopened.ResolveType<ITypedDataTableGenerator>().InstallTypedDataTablesAsync(project);

        // Assert.Single fails on zero or on duplicate entries.
        var again = Assert.Single(reopened.ResolveType<IJitAssemblyRepository>().GetJitAssemblies());
        Assert.Equal(generated.AssemblyName, again.AssemblyName);
        Assert.True(File.Exists(again.AssemblyPath));
        // The regenerated row type still has the Customer property, so the columns are rebuilt
        // from the stored schema and not from the original request.
        Assert.NotNull(again.Assembly.GetExportedTypes().Single(t => t.Name.StartsWith("TypedDataRow")).GetProperty("Customer"));
    }

    /// <summary>A bundle "Shop" with one entity, Customer { string Name }, under a new assembly name.</summary>
    private static CustomTypeGenerateArgs CustomerArgs(string hash)
    {
        // The entity property's type is given by casting a Type to EntityTypeReference.
        var bundle = new EntitiesBundle([new EntityType { Name = "Customer", Properties = [new EntityProperty { Name = "Name", Type = (EntityTypeReference)typeof(string) }] }]);
        // The bundle is produced lazily by CreateBundle, while EntitiesKey repeats the bundle name
        // and hash and takes its assembly name from "Shop", so two calls with different hashes
        // describe two versions of one bundle.
        return new CustomTypeGenerateArgs
        {
            CustomTypeName = "Customer",
            BundleOptions = new BundleOptions { BundleName = "Shop", Hash = hash, CreateBundle = () => Task.FromResult(bundle) },
            EntitiesKey = new EntityAssemblyKey { Name = "Shop", Hash = hash, AssemblyName = EntityAssemblyKey.CreateAssemblyName("Shop") },
            ReferencedAssemblies = JitAssemblyUtils.GetCustomTypesDefaultAssemblyReferences(),
        };
    }

    [Fact]
    public async Task A_custom_type_is_generated_and_found_again_when_the_project_opens()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        // The third argument is false here; the replacement test passes true for the second
        // version.
        var generated = await JitServices().ResolveType<ICustomTypesGenerator>().InstallCustomTypeAsync(CustomerArgs("v1"), project, false);
        Assert.NotNull(generated.Assembly.GetExportedTypes().Single(t => t.Name == "Customer").GetProperty("Name"));

        var reopened = JitServices();
        await reopened.ResolveType<ICustomTypesGenerator>().InstallCustomTypesAsync(project);
        Assert.Equal([generated.AssemblyName], reopened.ResolveType<IJitAssemblyRepository>().GetJitAssemblies().Select(a => a.AssemblyName));
    }

    [Fact]
    public async Task A_custom_type_with_a_nullable_property_is_generated()
    {
        // Starts from the standard arguments and swaps only the bundle factory, keeping the name
        // "Shop" and hash "v1".
        var args = CustomerArgs("v1");
        var bundle = new EntitiesBundle([new EntityType { Name = "Customer", Properties = [new EntityProperty { Name = "Visits", Type = (EntityTypeReference)typeof(int?) }] }]);
        args.BundleOptions.CreateBundle = () => Task.FromResult(bundle);

        var generated = await JitServices().ResolveType<ICustomTypesGenerator>().InstallCustomTypeAsync(args, Directory.CreateTempSubdirectory("part035").FullName, false);

        // The property type must stay Nullable<int>, not be reduced to int.
        Assert.Equal(typeof(int?), generated.Assembly.GetExportedTypes().Single(t => t.Name == "Customer").GetProperty("Visits")!.PropertyType);
    }

    [Fact]
    public async Task A_regenerated_bundle_replaces_its_assembly_in_the_schema_and_in_the_workflows()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        var services = JitServices();
        // One generator serves both installs, so the second install sees the first one's state.
        var generator = services.ResolveType<ICustomTypesGenerator>();
        var first = await generator.InstallCustomTypeAsync(CustomerArgs("v1"), project, false);
        var main = Path.Combine(project, "Main.xaml");
        // The workflow refers to the first assembly through a clr-namespace xmlns, giving the
        // rewrite something to find.
        File.WriteAllText(main, $"<Activity xmlns:shop=\"clr-namespace:Shop.Bundle;assembly={first.AssemblyName}\" />");

        // Version "v2" with true as the third argument is the call expected to replace the earlier
        // assembly.
        var second = await generator.InstallCustomTypeAsync(CustomerArgs("v2"), project, true);

        // A new bundle version must get a different assembly name, otherwise the rewrite below
        // would be invisible.
        Assert.NotEqual(first.AssemblyName, second.AssemblyName);
        // The whole XAML text must equal the original with only the assembly name swapped.
        Assert.Equal($"<Activity xmlns:shop=\"clr-namespace:Shop.Bundle;assembly={second.AssemblyName}\" />", File.ReadAllText(main));
        // The schema must keep exactly one command for the bundle, now pointing at the second
        // assembly, not one per version.
        var command = Assert.Single(services.ResolveType<IJitAssemblyRepository>().GetJitAssemblySchema(project).JitAssemblyCompilerCommands);
        Assert.Equal(second.AssemblyName, command.EntityAssemblyKey.AssemblyName);
    }

    /// <summary>The loaded assemblies whose files are still there (tests delete generated ones).</summary>
    private sealed class OnDiskAssemblies : IAssemblyContainer
    {
        /// <summary>
        /// No assembly infos are supplied; only GetActivitiesAssemblies and GetType return
        /// anything.
        /// </summary>
        public IEnumerable<IAssemblyInfo> Assemblies => [];
        /// <summary>
        /// Dynamic assemblies and those whose file no longer exists are excluded, since generated
        /// folders are deleted by other tests in the same process.
        /// </summary>
        public IEnumerable<System.Reflection.Assembly> GetActivitiesAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && File.Exists(a.Location));
        /// <summary>
        /// Type.GetType returns null when the name cannot be resolved.
        /// </summary>
        public Type GetType(string fullyQualifiedName) => Type.GetType(fullyQualifiedName);
    }

    /// <summary>The global-variables services as the standalone tools register them, over the given collectible repository.</summary>
    private static Studio.Contracts.IServiceLocator GlobalVariablesServices(ICollectibleAssemblyRepository collectible)
    {
        // Builds on the typed DataTable services and adds the collectible repository, assembly
        // container and AppDomain wrapper before RegisterWithProject runs, so they can be resolved
        // by what it registers.
        var locator = JitServices();
        locator.RegisterInstance(collectible);
        locator.RegisterInstance<IAssemblyContainer>(new OnDiskAssemblies());
        locator.RegisterType<Studio.Contracts.Wrappers.IAppDomain, Studio.App.Wrappers.AppDomainWrapper>();
        UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.RegisterWithProject(locator);
        return locator;
    }

    /// <summary>Compiles a project whose only global variable, Value, has the given JSON members, and reads its value.</summary>
    private static async Task<object> GlobalValue(string members, ExpressionLanguage language)
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        Directory.CreateDirectory(Path.Combine(project, ".project"));
        // The doubled braces produce literal braces, so members "IsLiteral": true yield [{ "Name":
        // "Value", "IsLiteral": true }] in the project file.
        File.WriteAllText(Path.Combine(project, ".project", "globalVariables.json"), $"[{{ \"Name\": \"Value\", {members} }}]");
        // The second element of the returned tuple is discarded.
        var (assembly, _) = await GlobalVariablesServices(new NoOpCollectibleAssemblyRepository())
            .ResolveType<IGlobalVariablesGenerator>().GenerateGlobalVariablesAssembly(project, language);
        // The generated property is static, hence the null target in GetValue.
        return assembly.GetType("GlobalVariablesNamespace.GlobalVariables").GetProperty("Value").GetValue(null);
    }

    [Theory]
    [InlineData(ExpressionLanguage.CSharp)]
    [InlineData(ExpressionLanguage.VisualBasic)]
    public async Task A_literal_global_keeps_its_backslashes_and_quotes(ExpressionLanguage language) =>
        Assert.Equal("C:\\new \"x\"", await GlobalValue("""
            "TypeFullyQualifiedName": "System.String", "IsLiteral": true, "Expression": "C:\\new \"x\""
            """, language));

    /// <summary>
    /// The expression names a type from a presentation assembly; the test expects the resulting
    /// Type to equal the one loaded here.
    /// </summary>
    [Fact]
    public async Task A_CSharp_global_naming_a_type_of_an_unreferenced_assembly_compiles_against_all_assemblies() =>
        Assert.Equal(typeof(System.Activities.Presentation.Common.Constants.WorkflowDesignerFeatureIds), await GlobalValue("""
            "TypeFullyQualifiedName": "System.Object", "Expression": "typeof(System.Activities.Presentation.Common.Constants.WorkflowDesignerFeatureIds)"
            """, ExpressionLanguage.CSharp));

    /// <summary>
    /// Re-listing the interface makes interface calls map to the new Enabled, which returns true,
    /// rather than to the base class member it hides.
    /// </summary>
    private sealed class CollectibleRepository : NoOpCollectibleAssemblyRepository, ICollectibleAssemblyRepository
    {
        public new bool Enabled => true;
    }

    [Fact]
    public void Global_variables_load_into_a_new_collectible_context_after_a_failed_load()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        // One file holds plain text, the other is a copy of the Newtonsoft.Json assembly, so one
        // load fails and one can succeed.
        var (bad, good) = (Path.Combine(project, "Bad.dll"), Path.Combine(project, "Good.dll"));
        File.WriteAllText(bad, "not an assembly");
        File.Copy(typeof(Newtonsoft.Json.JsonConvert).Assembly.Location, good);
        var manager = GlobalVariablesServices(new CollectibleRepository()).ResolveType<IGlobalVariablesAssemblyManager>();

        // The failed load is expected to return null instead of throwing.
        Assert.Null(manager.LoadFromPath(project, bad));
        // The good file must still load after the failure in the same manager.
        Assert.NotNull(manager.LoadFromPath(project, good));
    }

    [Fact]
    public async Task Global_variables_and_constants_are_compiled_from_the_project_file_with_their_values()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        Directory.CreateDirectory(Path.Combine(project, ".project"));
        // Greeting is a non-literal C# expression with quotes, while Limit is a constant given as
        // the literal 3.
        File.WriteAllText(Path.Combine(project, ".project", "globalVariables.json"), """
            [{ "Name": "Greeting", "TypeFullyQualifiedName": "System.String", "Expression": "\"Hello\"" },
             { "Name": "Limit", "Constant": true, "TypeFullyQualifiedName": "System.Int32", "Expression": "3", "IsLiteral": true }]
            """);
        // What the standalone tools' registries add for the generator (038, 029).
        var locator = ServiceLocator.New();
        locator.RegisterInstance<IFileSystem>(new FileSystem());
        locator.RegisterType<ICollectibleAssemblyRepository, NoOpCollectibleAssemblyRepository>();
        locator.RegisterType<Studio.Contracts.Wrappers.IAppDomain, Studio.App.Wrappers.AppDomainWrapper>();
        // Register is called in place of the two-step registration used above, with the
        // collectible repository registered as a type.
        UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.Register(locator);

        var (assembly, _) = await locator.ResolveType<IGlobalVariablesGenerator>().GenerateGlobalVariablesAssembly(project, ExpressionLanguage.CSharp);

        // Variables and constants are expected in separate classes in separate namespaces, both
        // read as static properties.
        Assert.Equal("Hello", assembly.GetType("GlobalVariablesNamespace.GlobalVariables").GetProperty("Greeting").GetValue(null));
        Assert.Equal(3, assembly.GetType("GlobalConstantsNamespace.GlobalConstants").GetProperty("Limit").GetValue(null));
    }

    [Fact]
    public async Task A_typed_DataTable_generated_again_from_the_schema_keeps_its_bundle_type_names()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        // The with expression copies the standard request and sets only the Bundle, whose names
        // for the table and row types must survive regeneration.
        var request = OrdersRequest() with { Bundle = new System.Activities.ViewModels.Interfaces.DataTableBundle { BundleName = "Shop", DataTableName = "Orders", DataRowName = "Order" } };
        var generated = await JitServices().ResolveType<ITypedDataTableGenerator>()
            .InstallTypedDataTableAsync(project, typeof(DataTable), "orders", "h1", request, null);
        Directory.Delete(Path.GetDirectoryName(generated.AssemblyPath), true);

        var reopened = JitServices();
        await reopened.ResolveType<ITypedDataTableGenerator>().InstallTypedDataTablesAsync(project);

        var again = Assert.Single(reopened.ResolveType<IJitAssemblyRepository>().GetJitAssemblies());
        // Sorted full names must match, so the regenerated assembly uses the same bundle type
        // names as the first one.
        Assert.Equal(generated.Assembly.GetExportedTypes().Select(t => t.FullName).Order(), again.Assembly.GetExportedTypes().Select(t => t.FullName).Order());
    }

    [Fact]
    public async Task A_new_typed_DataTable_after_reopening_takes_an_id_above_the_highest_stored_one()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        // An existingIndex of 1000 is stored for the first table.
        await JitServices().ResolveType<ITypedDataTableGenerator>()
            .InstallTypedDataTableAsync(project, typeof(DataTable), "orders", "h1", OrdersRequest(), null, existingIndex: 1000);

        var reopened = JitServices().ResolveType<ITypedDataTableGenerator>();
        await reopened.InstallTypedDataTablesAsync(project);
        // The second table passes no index, so the generator must pick one from what the reload
        // found.
        var added = await reopened.InstallTypedDataTableAsync(project, typeof(DataTable), "invoices", "h2", OrdersRequest(), null);

        // With stored index 1000, the next table is expected to take 1001 and the name
        // TypedDataTable1001.
        Assert.Equal("Studio.Generated.TypedDataTable1001", added.AssemblyName);
    }

    [Fact]
    public async Task Replacing_an_assembly_reference_leaves_an_assembly_whose_name_only_starts_with_it()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        var main = Path.Combine(project, "Main.xaml");
        // One namespace refers to assembly Shop and another to Shop.Extra, which starts with the
        // same text.
        File.WriteAllText(main, "<Activity xmlns:a=\"clr-namespace:A;assembly=Shop\" xmlns:b=\"clr-namespace:B;assembly=Shop.Extra\" />");

        // Every reference to Shop is to become Shop2.
        await new Studio.JitAssemblyCompiler.JitAssemblyStoreServices.JitXamlRefactorService(new FileSystem()).ReplaceAssemblyReferencesAsync(project, ["Shop"], "Shop2");

        // Only the exact match changes; Shop.Extra stays as written.
        Assert.Equal("<Activity xmlns:a=\"clr-namespace:A;assembly=Shop2\" xmlns:b=\"clr-namespace:B;assembly=Shop.Extra\" />", File.ReadAllText(main));
    }

    [Fact]
    public async Task Clearing_previous_workflow_states_has_removed_the_old_bundle_directories_when_it_returns()
    {
        var project = Directory.CreateTempSubdirectory("part035").FullName;
        // An old bundle folder under the local JIT assembly directory, holding a one-byte file so
        // the folder is not empty.
        var old = Directory.CreateDirectory(Path.Combine(JitAssemblyUtils.GetJitAssembliesLocalDirectory(project), "EntitiesBundle_old")).FullName;
        File.WriteAllBytes(Path.Combine(old, "Old.dll"), [1]);

        await JitServices().ResolveType<IJitAssemblyRepository>().ClearPreviousWorkflowStates(project);

        // Checked right after the await, so the deletion must be complete when the task finishes.
        Assert.False(Directory.Exists(old));
    }
}
