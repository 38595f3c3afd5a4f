/*
 * Describes a NuGet feed: its URL, display name, kind, how restore authenticates, how packages are
 * published, and the API key and relative URL used for publishing.
 */
namespace UiPath.Models;

public sealed class NuGetFeed
{
    public enum AuthenticationForRestore
    {
        /// <summary>
        /// RestoreDisabled is value 0, so it is what a newly created feed holds until
        /// Authentication is set.
        /// </summary>
        RestoreDisabled = 0,
        Orchestrator = 1,
        None = 2
    }
    public enum PackagePublishMethod
    {
        Disabled = 0,
        ThroughService = 1,
        UsingApiKey = 2,

        // The names the Studio side uses for the same methods.
        None = Disabled,
        /// <summary>
        /// Aliases share values with the names above, so a value converted with ToString may come
        /// back as either name.
        /// </summary>
        Orchestrator = ThroughService,
        NuGet = UsingApiKey,
        /// <summary>
        /// NuGet and CustomServer both equal UsingApiKey (2), so the two cannot be told apart once
        /// assigned.
        /// </summary>
        CustomServer = UsingApiKey
    }
    public enum FeedType
    {
        Processes = 0,
        Activities = 1,
        /// <summary>
        /// Implicitly numbered after Activities, so Shared is 2 and User is 3.
        /// </summary>
        Shared,
        User
    }
    public string Url { get; set; }
    public string DisplayName { get; set; }
    public FeedType Type { get; set; }
    public bool OrchestratorProvided { get; set; }
    public AuthenticationForRestore Authentication { get; set; }
    public PackagePublishMethod PublishMethod { get; set; }
    public string ApiKey { get; set; }
    public string PublishRelativeUrl { get; set; }
}
