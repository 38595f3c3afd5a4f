using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts.Utils;
using Xunit;

namespace UiPath.Tests;

public class SmallMendsTests
{
    // The start run as a program in a folder, its home folder (NuGet configuration, log) in another.
    private static (int ExitCode, string Output) RunStart(string folder, string home, string commandLine) =>
        CompilerTests.RunProgram("UiPath.Studio.CommandLine.dll", commandLine.Split(' ', StringSplitOptions.RemoveEmptyEntries), start =>
        {
            start.WorkingDirectory = folder;
            start.Environment["HOME"] = home;
            start.Environment[CommandLineExecutionContext.ENV_VAR_DISABLE_REDIRECTED_INPUT] = "1";
        });

    [Fact]
    public void Each_usage_line_the_start_prints_runs_as_printed()
    {
        // A folder holding what the lines name (project.json, package.nupkg, a feed folder); the feed, with the
        // sample's one dependency, is the only feed the home folder's NuGet configuration names (restore takes those).
        var project = PackSample.CopyData("SampleProcess", Directory.CreateTempSubdirectory().FullName);
        var feed = Path.Combine(project, "feed");
        PackSample.MakePackage(feed, "Sample.Dependency", "1.0.0");
        File.Move(PackSample.MakePackage(project, "Sample.Usage", "1.0.0"), Path.Combine(project, "package.nupkg"));
        var home = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(home, ".nuget", "NuGet"));
        File.WriteAllText(Path.Combine(home, ".nuget", "NuGet", "NuGet.Config"),
            $"<configuration><packageSources><clear /><add key=\"feed\" value=\"{feed}\" /></packageSources></configuration>");

        var usage = RunStart(project, home, string.Empty);
        var lines = usage.Output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        Assert.Equal(127, usage.ExitCode);
        Assert.Equal(new[] { "analyze", "pack", "restore", "publish" }, lines.Select(line => line.Split(' ')[0]));
        Assert.All(lines, line => Assert.Equal((line, 0), (line, RunStart(project, home, line).ExitCode)));
    }

    [Fact]
    public void ProgressTracker_reports_a_set_count_of_done_items_as_its_percentage()
    {
        double? reported = null;
        var tracker = new ProgressTracker((value, _) => reported = value, 8);
        tracker.IncrementDoneItems();

        tracker.SetDoneItems(6);

        Assert.Equal(75, reported);
    }
}
