/*
 * Defines the restore verb: it finds the project folder the same way pack does, resolves the
 * destination, and asks the packager service to restore the project's dependencies into it with
 * the same source rules as pack. The service returns only a success flag, reported as the
 * destination path or as a generic error.
 */
using CommandLine;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using UiPath.Studio.ProjectPackager.Packager.Services;

namespace UiPath.Studio.CommandLine;

[Verb("restore", HelpText = "Restores a project's dependencies into a folder.")]
public sealed class RestoreArguments
{
    [Option('p', "project-path", Required = true, HelpText = "The project folder or its project.json.")]
    public string ProjectPath { get; set; }

    [Option('d', "destination", Required = true, HelpText = "The folder the dependencies' packages are put in.")]
    public string Destination { get; set; }

    [Option('s', "source", HelpText = "Package sources (folders or feed URLs) the dependencies are restored from.")]
    public IEnumerable<string> Sources { get; set; }
}

/// <summary>The restore verb: <see cref="IProjectPackagerService.RestoreProject"/>.</summary>
public sealed class RestoreCommandLineHandler : BaseCommandLineHandler<RestoreArguments>
{
    private readonly Func<IProjectPackagerService> _packager;

    public RestoreCommandLineHandler(Func<IProjectPackagerService> packager) => _packager = packager;

    public override string Selector => "restore";

    protected override RestoreArguments GetExampleArguments() => new() { ProjectPath = "project.json", Destination = "packages" };

    protected override async Task<ICommandLineExecuteResult> Execute(RestoreArguments args, ICommandLineExecutionContext executionContext)
    {
        // ProjectJson yields the project.json path, so its directory is the project folder whether
        // a folder or a file was passed; "proj" and "proj/project.json" both give the full path of
        // proj.
        var projectFolder = Path.GetDirectoryName(PackCommandLineHandler.ProjectJson(args.ProjectPath));
        var destination = Path.GetFullPath(args.Destination);
        var restored = await _packager().RestoreProject(
            new RestoreCommandArgs(projectFolder, destination, PackCommandLineHandler.RestoreContext(args.Sources)), CancellationToken.None);
        // RestoreProject gives no failure detail back, so the error can only name the folder.
        return restored
            ? CommandLineExecuteResult.SuccessWithMessage(destination)
            : CommandLineExecuteResult.GenericError($"The dependencies of {projectFolder} could not be restored.");
    }
}
