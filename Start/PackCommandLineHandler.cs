/*
 * Defines the pack verb: it resolves the project.json from a folder or file path, asks the
 * packager service to pack it into the output folder, and reports the package path. The static
 * ProjectJson and RestoreContext helpers are also used by the restore verb, so a change to them
 * changes both verbs.
 */
using CommandLine;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.Studio.Workflow.Shared.Utilities;

namespace UiPath.Studio.CommandLine;

[Verb("pack", HelpText = "Packs a project into a .nupkg in the output folder.")]
public sealed class PackArguments
{
    [Option('p', "project-path", Required = true, HelpText = "The project folder or its project.json.")]
    public string ProjectPath { get; set; }

    [Option('o', "output", Required = true, HelpText = "The folder the package is written to.")]
    public string Output { get; set; }

    [Option('s', "source", HelpText = "Package sources (folders or feed URLs) the dependencies are restored from.")]
    public IEnumerable<string> Sources { get; set; }

    [Option('a', "author", HelpText = "The package's author (by default the user running the pack).")]
    public string Author { get; set; }

    [Option('t', "output-type", HelpText = "What to pack the project as (Tests for a test project); by default its own output type.")]
    public PublishOutputType OutputType { get; set; }
}

/// <summary>The pack verb: <see cref="IProjectPackagerService.PackProjectExternal"/> on a project folder.</summary>
public sealed class PackCommandLineHandler : BaseCommandLineHandler<PackArguments>
{
    /// <summary>
    /// A factory called on each run, so the packager's services are only resolved when pack
    /// actually executes.
    /// </summary>
    private readonly Func<IProjectPackagerService> _packager;

    public PackCommandLineHandler(Func<IProjectPackagerService> packager) => _packager = packager;

    public override string Selector => "pack";

    protected override PackArguments GetExampleArguments() => new() { ProjectPath = "project.json", Output = "out" };

    protected override async Task<ICommandLineExecuteResult> Execute(PackArguments args, ICommandLineExecutionContext executionContext)
    {
        var projectJson = ProjectJson(args.ProjectPath);
        // The author falls back to Environment.UserName when --author is omitted; the sources
        // become a restore context as RestoreContext below builds it.
        var result = await _packager().PackProjectExternal(projectJson, UpdateProjectVersionEnum.PersistAndRestore,
            new PublishSettings { Author = args.Author ?? Environment.UserName, PublishOutputType = args.OutputType }, packageRestoreContext: RestoreContext(args.Sources),
            destinationFolder: Path.GetFullPath(args.Output));
        if (!result.Succeeded)
        {
            // The packager's exception message becomes the command's error text.
            return CommandLineExecuteResult.GenericError(result.Exception.Message);
        }

        // The package path is stored under the key "Package" in the execution context as well as
        // printed.
        executionContext.SetValue("Package", result.BuildPackageResult.NuGetFilePath);
        return CommandLineExecuteResult.SuccessWithMessage(result.BuildPackageResult.NuGetFilePath);
    }

    internal static string ProjectJson(string projectPath)
    {
        var path = Path.GetFullPath(projectPath);
        // An existing directory gets project.json appended, e.g. "C:\proj" gives
        // "C:\proj\project.json"; anything else, including a path that does not exist, is taken as
        // the file itself.
        return Directory.Exists(path) ? Path.Combine(path, "project.json") : path;
    }

    /// <summary>The given sources alone; the machine's configured feeds only when none are given.</summary>
    internal static PackageRestoreContext RestoreContext(IEnumerable<string> sources) =>
        new(sources?.Select(s => new PackageSourceInfo(Directory.Exists(s) ? Path.GetFullPath(s) : s, null)).ToList(),
            includeConfiguredSources: sources?.Any() != true);
}
