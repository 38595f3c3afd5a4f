/*
 * Defines the publish verb: it pushes one .nupkg through the push service to a NuGet feed given as
 * a folder or a URL, and reports the pushed package's id, version and feed. The feed string picks
 * the branch: an absolute non-file URI is passed on as it is, anything else is turned into a full
 * local path.
 */
using CommandLine;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Publish.Services;
using static UiPath.Models.NuGetFeed;

namespace UiPath.Studio.CommandLine;

[Verb("publish", HelpText = "Pushes a package to a NuGet feed: a folder or a feed URL.")]
public sealed class PublishArguments
{
    [Option('f', "file", Required = true, HelpText = "The .nupkg to push.")]
    public string File { get; set; }

    [Option('u', "feed", Required = true, HelpText = "The feed: a folder or a feed URL.")]
    public string Feed { get; set; }

    [Option('k', "api-key", HelpText = "The feed's API key.")]
    public string ApiKey { get; set; }

    /// <summary>
    /// Seconds, passed straight to PushPackageAsync; 300 when the option is not given.
    /// </summary>
    [Option('t', "timeout", Default = 300, HelpText = "The push's timeout in seconds.")]
    public int Timeout { get; set; }
}

/// <summary>The publish verb: <see cref="IProjectPushService.PushPackageAsync"/> to a NuGet feed.</summary>
public sealed class PublishCommandLineHandler : BaseCommandLineHandler<PublishArguments>
{
    private readonly Func<IProjectPushService> _pushService;

    public PublishCommandLineHandler(Func<IProjectPushService> pushService) => _pushService = pushService;

    public override string Selector => "publish";

    protected override PublishArguments GetExampleArguments() => new() { File = "package.nupkg", Feed = "feed" };

    protected override async Task<ICommandLineExecuteResult> Execute(PublishArguments args, ICommandLineExecutionContext executionContext)
    {
        var isUrl = Uri.TryCreate(args.Feed, UriKind.Absolute, out var uri) && !uri.IsFile;
        var request = new PushPackagesRequest
        {
            FeedModel = new FeedModel
            {
                FeedUrl = isUrl ? args.Feed : Path.GetFullPath(args.Feed),
                ApiKey = args.ApiKey,
                PublishMethod = PackagePublishMethod.NuGet
            }
        };
        // The list is filled after the request is built; exactly one package is pushed.
        request.PackagesPaths.Add(Path.GetFullPath(args.File));

        // No cancellation is possible here; the timeout is the only bound on the push.
        var result = await _pushService().PushPackageAsync(request, args.Timeout, CancellationToken.None);
        if (!result.Succeeded)
        {
            return CommandLineExecuteResult.GenericError(result.Exception?.Message);
        }

        // The message names the first package of the result; First throws when the list is empty.
        var package = result.Packages.First();
        return CommandLineExecuteResult.SuccessWithMessage($"{package.Id} {package.Version} -> {request.FeedModel.FeedUrl}");
    }
}
