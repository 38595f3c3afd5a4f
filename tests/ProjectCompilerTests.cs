/*
 * Compiles a copied sample project with the project compiler service and checks what comes out. It
 * checks the produced library's type names, the compilation cache's view of changed workflows
 * after split compilation, the wrappers written for coded workflow entry points, and the
 * dependency calculation that starts from one coded workflow. CopyProject gives each test its own
 * copy of the sample with a new project file, and CreateService returns the compiler together with
 * its cache so tests can query the cache after compiling. Workflows lists the sample's two XAML
 * files, so a test compiles the whole project unless it edits a file.
 */
using System.IO.Abstractions;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.Studio.App.Analytics;
using UiPath.Studio.App.Desktop.NoOpImplementations;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.ProjectCompiler.Models;
using UiPath.Studio.ProjectCompiler.Services;
using UiPath.Studio.ProjectPackager;
using UiPath.Studio.ProjectPackager.Standalone;
using UiPath.WorkflowProcessor.Common.Preprocessing;
using Xunit;
using static UiPath.Studio.ProjectCompiler.Interfaces.IProjectCompilerService;

namespace UiPath.Tests;

/// <summary>
/// 018's ProjectCompilerService compiling a project: it writes the options, starts the activity
/// compiler's command line found beside the library and reads its messages; its compilation cache
/// then tells which workflows changed since.
/// </summary>
public class ProjectCompilerTests
{
    /// <summary>
    /// One file system instance is shared by every test and every service built here.
    /// </summary>
    private static readonly FileSystem FileSystem = new();

    private static async Task<WorkflowProject> CopyProject()
    {
        // Each call copies the sample into a new temporary folder, so tests do not see each
        // other's edits.
        var folder = PackSample.CopyData("CompileProject", Directory.CreateTempSubdirectory().FullName);

        var project = await new WorkflowProjectRepository().CreateNewJson(new CreateNewJsonArgs
        {
            FolderPath = folder, Main = "Main.xaml", ExpressionLanguage = ExpressionLanguage.VisualBasic,
            TargetFramework = TargetFramework.Windows, OutputType = OutputType.Process
        });
        // The local data directory is placed inside the copied folder.
        project.LocalDataDirectory = Path.Combine(folder, ".local");
        return project;
    }

    private static (ProjectCompilerService Service, CompilationCache Cache) CreateService()
    {
        var logger = new NoOpOutputLoggerService();
        // The cache's third dependency is null.
        var cache = new CompilationCache(FileSystem, new AssemblyXamlHashExtractor(), null);
        // The preprocessor factory builds a new preprocessor for each path and name; most other
        // dependencies are null, no-op or lambdas returning null.
        var service = new ProjectCompilerService(FileSystem, logger, null, cache, new NoOpLoadingFormService(),
            new LoggerUserMessageService(logger), null, null, (path, name) => new WorkflowDocumentPreprocessor(path, name),
            new PackagerProfile(), () => null, () => null, null, () => null, new PerformanceLogNoOp());
        return (service, cache);
    }

    private static ProjectCompilationDependencies Workflows(IWorkflowProject project)
    {
        string[] workflows = [Path.Combine(project.ProjectDirectory, "Main.xaml"), Path.Combine(project.ProjectDirectory, "Flows", "Child.xaml")];
        // The same two paths are passed as both the workflows to compile and the full workflow
        // list; the remaining three collections, including the mapper entries, are empty.
        return new ProjectCompilationDependencies(workflows, workflows, [], [], []);
    }

    [Fact]
    public async Task CompileAsync_runs_the_activity_compiler_and_the_project_library_comes_out()
    {
        var project = await CopyProject();
        var output = Directory.CreateTempSubdirectory().FullName;

        var result = await CreateService().Service.CompileAsync(Workflows(project), project, new ProjectCompilerSettings { OutputDirectory = output });

        // The failure message joins the compiler errors, or nothing when there are none, followed
        // by any exception.
        Assert.True(result.Success, string.Join(Environment.NewLine, result.CompilerErrors ?? []) + result.Exception);
        var types = PackSample.TypeNames(Path.Combine(output, "CompileProject.dll"));
        // Type names come from the project name plus the folder path, so Flows/Child.xaml becomes
        // CompileProject.Flows.Child.
        Assert.Contains("CompileProject.Main", types);
        Assert.Contains("CompileProject.Flows.Child", types);
    }

    [Fact]
    public async Task After_a_split_compilation_only_a_changed_workflow_is_compiled_again()
    {
        var project = await CopyProject();
        var (service, cache) = CreateService();
        // Split compilation writes into the project's execution install directory, which the cache
        // is then asked about.
        var settings = new ProjectCompilerSettings { OutputDirectory = project.ExecutionInstallDirectory, EnableSplitCompilation = true };
        var deps = Workflows(project);

        var result = await service.CompileAsync(deps, project, settings);
        Assert.True(result.Success, string.Join(Environment.NewLine, result.CompilerErrors ?? []) + result.Exception);
        // Right after a successful compile the cache should report no workflow needing
        // compilation.
        Assert.Empty(cache.GetWorkflowsForCompilation(project, deps.workflowsToCompile));
        Assert.True(cache.MapperAssemblyExists(project.Name, project.ExecutionInstallDirectory, deps.mapperEntries));

        // Appending a newline changes the file's content, so the cache must treat it as changed
        // even though its workflow is the same.
        File.AppendAllText(deps.workflowsToCompile.Last(), Environment.NewLine);
        // Only Child.xaml, the edited file, comes back; Main.xaml stays cached.
        Assert.Equal(new[] { deps.workflowsToCompile.Last() }, cache.GetWorkflowsForCompilation(project, deps.workflowsToCompile));
    }

    [Fact]
    public async Task A_coded_workflow_entry_point_gets_an_activity_wrapper_with_its_arguments()
    {
        var project = await CopyProject();
        var codeFile = Path.Combine(project.ProjectDirectory, "Flows", "Greeter.cs");
        var code = """
            using UiPath.CodedWorkflows;
            namespace CompileProject.Flows
            {
                public class Greeter : CodedWorkflow
                {
                    [Workflow]
                    public string Execute(string name, int count) => name;
                }
            }
            """;
        File.WriteAllText(codeFile, code);

        // The code file is passed already parsed; Single requires that exactly one wrapper file is
        // written for the one entry point.
        var written = new EntryPointEnricherService(FileSystem, project, [new CodeSourceFile(codeFile, CSharpSyntaxTree.ParseText(code).GetRoot())])
            .GenerateEnrichedEntryPoints(EntrypointEnricherMode.V2).Single();

        // The wrapper is written under the execution install directory, mirroring the Flows
        // subfolder, with the name Greeter+GreeterActivity.cs.
        Assert.Equal(Path.Combine(project.ExecutionInstallDirectory, "Flows", "Greeter+GreeterActivity.cs"), written);
        var root = CSharpSyntaxTree.ParseText(File.ReadAllText(written)).GetRoot();
        Assert.Empty(root.GetDiagnostics());
        var wrapper = root.DescendantNodes().OfType<ClassDeclarationSyntax>().Single(c => c.Identifier.Text == "GreeterActivity");
        Assert.Equal("CompileProject.Flows", root.DescendantNodes().OfType<BaseNamespaceDeclarationSyntax>().Single().Name.ToString());
        // Superset allows the wrapper extra properties but requires one for each Execute
        // parameter.
        Assert.Superset(new HashSet<string> { "name", "count" }, wrapper.Members.OfType<PropertyDeclarationSyntax>().Select(p => p.Identifier.Text).ToHashSet());
    }

    /// <summary>The text of the entry point wrapper written for the coded workflow Greeter.cs at the project root.</summary>
    private static async Task<string> GreeterEntryPointWrapper(string code, EntrypointEnricherMode mode)
    {
        var project = await CopyProject();
        var codeFile = Path.Combine(project.ProjectDirectory, "Greeter.cs");
        File.WriteAllText(codeFile, code);

        // Written in the given mode, so the tests below can compare V1 and V2 output.
        var written = new EntryPointEnricherService(FileSystem, project, [new CodeSourceFile(codeFile, CSharpSyntaxTree.ParseText(code).GetRoot())])
            .GenerateEnrichedEntryPoints(mode).Single();
        return File.ReadAllText(written);
    }

    [Theory]
    [InlineData(EntrypointEnricherMode.V1)]
    [InlineData(EntrypointEnricherMode.V2)]
    public async Task The_entry_point_wrapper_passes_a_bound_argument_on_and_an_unbound_one_as_a_new_argument(EntrypointEnricherMode mode)
    {
        // An extra using directive in the source must be carried into the wrapper.
        var generated = await GreeterEntryPointWrapper("using UiPath.CodedWorkflows; using Acme.Ecstatic; namespace CompileProject { public class Greeter : CodedWorkflow { [Workflow] public string Execute(string name) => name; } }", mode);
        Assert.Contains("using Acme.Ecstatic;", generated);

        // Finds the assignment to name whose right side is a parenthesized conditional; Single
        // fails if there is none or more than one.
        var choice = CSharpSyntaxTree.ParseText(generated).GetRoot().DescendantNodes().OfType<AssignmentExpressionSyntax>()
            .Where(a => a.Left.ToString() == "name").Select(a => a.Right).OfType<ParenthesizedExpressionSyntax>()
            .Select(p => (ConditionalExpressionSyntax)p.Expression).Single();
        var test = (BinaryExpressionSyntax)choice.Condition;
        // Accepts either form of the test: with this.name == null the false branch is the bound
        // one, with != it is the true branch.
        var (bound, unbound) = test.OperatorToken.Text == "==" ? (choice.WhenFalse, choice.WhenTrue) : (choice.WhenTrue, choice.WhenFalse);
        // The condition must compare this.name with null.
        Assert.Equal("this.name null", test.Left + " " + test.Right);
        Assert.Contains("(Argument)this.name", bound.ToString());
        Assert.Contains("new InArgument<string>()", unbound.ToString());
    }

    [Theory]
    [InlineData(EntrypointEnricherMode.V1)]
    [InlineData(EntrypointEnricherMode.V2)]
    public async Task The_entry_point_wrapper_of_a_workflow_class_outside_any_namespace_creates_it_from_the_root_in_valid_code(EntrypointEnricherMode mode)
    {
        // The class is declared outside any namespace, so the wrapper must reach it through the
        // global:: qualifier.
        var generated = CSharpSyntaxTree.ParseText(await GreeterEntryPointWrapper("using UiPath.CodedWorkflows; public class Greeter : CodedWorkflow { [Workflow] public string Execute(string name) => name; }", mode));

        Assert.Contains("new global::Greeter()", generated.ToString());
        Assert.Empty(generated.GetDiagnostics());
    }

    [Fact]
    public async Task A_coded_workflow_brings_the_workflows_it_runs_and_the_code_it_uses_into_the_compilation()
    {
        var project = await CopyProject();
        // Greeter calls Helper, Helper runs Flows/Child.xaml, and Unused runs Main.xaml but is
        // reached from nothing.
        var files = new Dictionary<string, string>
        {
            ["Greeter.cs"] = "public class Greeter : CodedWorkflow { [Workflow] public void Execute() => new Helper().Run(); }",
            ["Helper.cs"] = "public class Helper : CodedWorkflow { public void Run() => RunWorkflow(\"Flows/Child.xaml\"); }",
            ["Unused.cs"] = "public class Unused : CodedWorkflow { public void Run() => RunWorkflow(\"Main.xaml\"); }",
        };
        // Source files are keyed by full path, matching the path passed as the starting file.
        var codeSourceFiles = files.ToDictionary(f => Path.Combine(project.ProjectDirectory, f.Key),
            f => new CodeSourceFile(Path.Combine(project.ProjectDirectory, f.Key), CSharpSyntaxTree.ParseText(f.Value).GetRoot()));

        // The calculation starts only from Greeter.cs.
        var references = await CreateService().Service.TryCalculateCompilationDependencies(project.Name, project.ProjectDirectory,
            [Path.Combine(project.ProjectDirectory, "Greeter.cs")], codeSourceFiles);

        Assert.False(references.IsEntireProject);
        // Child.xaml is reached through Helper; Main.xaml is left out because only Unused runs it.
        Assert.Equal([Path.Combine(project.ProjectDirectory, "Flows", "Child.xaml")], references.Workflows);
    }
}
