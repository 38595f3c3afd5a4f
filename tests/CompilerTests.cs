/*
 * Runs the activity compiler's command-line program as a child dotnet process and checks its exit
 * code and standard output. Each test builds CompilerOptions, writes them to a DataContract JSON
 * file and passes that file with "studio --optionsFile". Bad arguments, a missing or non-JSON
 * file, a missing folder, a bad name or version, or a bad IdRef must end with exit code 1 and a
 * matching message. Successful compiles are checked by reading the output library's metadata with
 * PEReader: the assembly version, type names and property names. Split compilation is also checked
 * for the XAML hash stamped into a workflow's library.
 */
using System.Diagnostics;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Runtime.Serialization.Json;
using UiPath.Studio.ProjectCompiler.Models;
using UiPath.Studio.ProjectCompiler.Services;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// The activity compiler's command line (ActivityCompiler/), run the way 018's ProjectCompilerService
/// runs it: "studio --optionsFile &lt;file&gt;" with the CompilerOptions it writes, its JSON trace
/// messages read from standard output.
/// </summary>
public class CompilerTests
{
    /// <summary>
    /// Every compiler test goes through this helper with the compiler's program file.
    /// </summary>
    private static (int ExitCode, string Output) RunCompiler(params string[] args) => RunProgram("UiPath.ActivityCompiler.CommandLine.dll", args);

    /// <summary>A program of the tests' output run through dotnet (set up further by <paramref name="setUp"/>), with what it writes to standard output.</summary>
    internal static (int ExitCode, string Output) RunProgram(string program, IEnumerable<string> args, Action<ProcessStartInfo> setUp = null)
    {
        // Redirecting output requires UseShellExecute to be false; standard error is not
        // redirected, so only standard output is captured.
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        // ArgumentList passes each argument separately, so paths containing spaces arrive intact.
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, program));
        foreach (var arg in args) start.ArgumentList.Add(arg);
        setUp?.Invoke(start);
        using var process = Process.Start(start)!;
        // Reading all the output before WaitForExit keeps the child from blocking on a full output
        // pipe.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output);
    }

    private static string WriteOptions(CompilerOptions options)
    {
        // The options are written to a temporary file that the test leaves in place.
        var path = Path.GetTempFileName();
        using (var stream = File.Create(path))
            new DataContractJsonSerializer(typeof(CompilerOptions)).WriteObject(stream, options);
        return path;
    }

    /// <summary>
    /// Points at data/UnresolvedType, whose workflow fails to compile, so the validation tests that
    /// use these options must be refused before compiling.
    /// </summary>
    private static CompilerOptions SampleOptions() => new()
    {
        LibraryName = "SampleProcess",
        ProjectDirectory = Path.Combine(AppContext.BaseDirectory, "data", "UnresolvedType"),
        OutputFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()),
        MapperEntries = ["Main.xaml"],
        WorkflowsToCompile = ["Main.xaml"],
        Version = "1.0.0",
    };

    /// <summary>
    /// No arguments, "studio" alone, and a wrong option name must all be refused during
    /// initialization.
    /// </summary>
    [Theory]
    [InlineData]
    [InlineData("studio")]
    [InlineData("studio", "--settingsFile", "options.json")]
    public void Arguments_other_than_studio_and_an_options_file_are_refused(params string[] args)
    {
        var (exitCode, output) = RunCompiler(args);
        Assert.Equal(1, exitCode);
        Assert.Contains("Invalid arguments", output);
        Assert.Contains("INITIALIZATION", output);
    }

    [Fact]
    public void A_missing_options_file_is_refused()
    {
        var missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var (exitCode, output) = RunCompiler("studio", "--optionsFile", missing);
        Assert.Equal(1, exitCode);
        Assert.Contains("does not exist", output);
    }

    [Fact]
    public void An_options_file_that_is_not_json_is_refused()
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "not json");
        var (exitCode, output) = RunCompiler("studio", "--optionsFile", path);
        Assert.Equal(1, exitCode);
        Assert.Contains("is not valid", output);
    }

    [Fact]
    public void A_project_folder_that_does_not_exist_is_refused()
    {
        var options = SampleOptions();
        options.ProjectDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var (exitCode, output) = RunCompiler("studio", "--optionsFile", WriteOptions(options));
        Assert.Equal(1, exitCode);
        Assert.Contains("path to compile is invalid", output);
    }

    [Theory]
    [InlineData("Bad/Name", "1.0.0", "Invalid characters in the library name")]
    [InlineData("SampleProcess", "one", "version is invalid")]
    public void Library_name_and_version_are_checked(string libraryName, string version, string message)
    {
        var options = SampleOptions();
        options.LibraryName = libraryName;
        options.Version = version;
        var (exitCode, output) = RunCompiler("studio", "--optionsFile", WriteOptions(options));
        Assert.Equal(1, exitCode);
        Assert.Contains(message, output);
        // The absent output folder shows that validation stops the run before anything is written.
        Assert.False(Directory.Exists(options.OutputFolder));
    }

    /// <summary>
    /// Two workflows, one of them in a subfolder, with the mapper function embedded.
    /// </summary>
    private static CompilerOptions CompileProjectOptions() => new()
    {
        LibraryName = "CompileProject",
        ProjectDirectory = Path.Combine(AppContext.BaseDirectory, "data", "CompileProject"),
        OutputFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()),
        MapperEntries = ["Main.xaml", Path.Combine("Flows", "Child.xaml")],
        WorkflowsToCompile = ["Main.xaml", Path.Combine("Flows", "Child.xaml")],
        Version = "1.2.3",
        EmbedMapperFunction = true,
    };

    /// <summary>
    /// Reads the library's metadata straight from the file through PEReader, without loading it
    /// into the test process.
    /// </summary>
    private static (Version Version, HashSet<string> Types, HashSet<string> Properties) Read(string assemblyPath)
    {
        using var pe = new PEReader(File.OpenRead(assemblyPath));
        var reader = pe.GetMetadataReader();
        // Names are built as "Namespace.Name", so a type without a namespace gets a leading dot.
        var types = reader.TypeDefinitions.Select(h => reader.GetTypeDefinition(h))
            .Select(t => $"{reader.GetString(t.Namespace)}.{reader.GetString(t.Name)}").ToHashSet();
        // Only property names are kept, not their declaring types, so the arguments are checked as
        // one set across all types.
        var properties = reader.PropertyDefinitions.Select(h => reader.GetString(reader.GetPropertyDefinition(h).Name)).ToHashSet();
        return (reader.GetAssemblyDefinition().Version, types, properties);
    }

    [Fact]
    public void A_project_compiles_into_one_library_with_a_class_per_workflow_and_the_path_mapper()
    {
        var options = CompileProjectOptions();
        var (exitCode, output) = RunCompiler("studio", "--optionsFile", WriteOptions(options));
        // The compiler's output is the failure message, so compile errors show whenever the exit
        // code is not 0.
        Assert.True(exitCode == 0, output);

        var (version, types, properties) = Read(Path.Combine(options.OutputFolder, "CompileProject.dll"));
        Assert.Equal(new Version(1, 2, 3, 0), version);
        Assert.Contains("CompileProject.Main", types);
        // The subfolder becomes a namespace part: Flows/Child.xaml maps to
        // CompileProject.Flows.Child.
        Assert.Contains("CompileProject.Flows.Child", types);
        // Only the prefix of the mapper class name is matched.
        Assert.Contains(types, t => t.StartsWith("UiPath.MapFilePathToActivity_"));
        // Superset allows other properties besides these workflow argument names.
        Assert.Superset(new HashSet<string> { "in_Name", "in_Count", "out_Items", "in_Text" }, properties);
    }

    [Fact]
    public void Split_compilation_writes_one_library_per_workflow_stamped_with_the_hash_018_checks()
    {
        var options = CompileProjectOptions();
        options.SplitCompilation = true;
        var (exitCode, output) = RunCompiler("studio", "--optionsFile", WriteOptions(options));
        Assert.True(exitCode == 0, output);

        // The per-workflow library name joins the library name and the workflow's path parts with
        // underscores.
        var child = Path.Combine(options.OutputFolder, "CompileProject_Flows_Child.dll");
        Assert.Contains("CompileProject.Flows.Child", Read(child).Types);
        Assert.True(File.Exists(Path.Combine(options.OutputFolder, "CompileProject.dll")));
        using var xaml = File.OpenRead(Path.Combine(options.ProjectDirectory, "Flows", "Child.xaml"));
        // The expected hash is the lowercase hex SHA-256 of the XAML file's bytes, compared with
        // what AssemblyXamlHashExtractor reads from the child's library.
        Assert.Equal(Convert.ToHexStringLower(System.Security.Cryptography.SHA256.HashData(xaml)), new AssemblyXamlHashExtractor().GetXamlHashFromAssembly(child));
    }

    [Fact]
    public void A_workflow_whose_argument_type_is_not_loaded_fails_with_the_compile_errors()
    {
        var (exitCode, output) = RunCompiler("studio", "--optionsFile", WriteOptions(SampleOptions()));
        Assert.Equal(1, exitCode);
        Assert.Contains("Compile errors", output);
    }

    [Fact]
    public void An_activity_IdRef_that_is_no_identifier_is_refused()
    {
        var options = CompileProjectOptions();
        // Copies Main.xaml into an empty temporary folder, replacing the IdRef "WriteLine_1" with
        // "Write Line", which contains a space.
        options.ProjectDirectory = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(options.ProjectDirectory, "Main.xaml"),
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "CompileProject", "Main.xaml")).Replace("\"WriteLine_1\"", "\"Write Line\""));
        // Only Main.xaml is listed, because the new folder has no Flows subfolder.
        options.MapperEntries = options.WorkflowsToCompile = ["Main.xaml"];
        var (exitCode, output) = RunCompiler("studio", "--optionsFile", WriteOptions(options));
        Assert.Equal(1, exitCode);
        Assert.Contains("'Write Line' of activity 'WriteLine' is not a valid identifier", output);
    }
}
