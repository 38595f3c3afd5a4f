/*
 * Gives the authentication kind that IOrchestratorFeedService.GetFeeds returns for each feed.
 */
namespace UiPath.Studio.Contracts
{
    public enum OrchestratorFeedAuthenticationType
    {
        None = 0,
        Basic = 1,
        BearerToken = 2
    }
}
