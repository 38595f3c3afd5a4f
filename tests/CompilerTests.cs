using System.Diagnostics;
using System.Runtime.Serialization.Json;
using UiPath.Studio.ProjectCompiler.Models;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// The activity compiler's command line (ActivityCompiler/), run the way 018's ProjectCompilerService
/// runs it: "studio --optionsFile &lt;file&gt;" with the CompilerOptions it writes, its JSON trace
/// messages read from standard output.
/// </summary>
public class CompilerTests
{
    private static (int ExitCode, string Output) RunCompiler(params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "UiPath.ActivityCompiler.CommandLine.dll"));
        foreach (var arg in args) start.ArgumentList.Add(arg);
        using var process = Process.Start(start)!;
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output);
    }

    private static string WriteOptions(CompilerOptions options)
    {
        var path = Path.GetTempFileName();
        using (var stream = File.Create(path))
            new DataContractJsonSerializer(typeof(CompilerOptions)).WriteObject(stream, options);
        return path;
    }

    private static CompilerOptions SampleOptions() => new()
    {
        LibraryName = "SampleProcess",
        ProjectDirectory = Path.Combine(AppContext.BaseDirectory, "data", "SampleProcess"),
        OutputFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()),
        MapperEntries = ["Main.xaml"],
        WorkflowsToCompile = ["Main.xaml"],
        Version = "1.0.0",
    };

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
        Assert.False(Directory.Exists(options.OutputFolder));
    }
}
