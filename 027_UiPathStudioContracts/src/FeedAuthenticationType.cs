/*
 * Feed authentication options: none, basic, or bearer token.
 */
namespace UiPath.Studio.Contracts
{
    public enum FeedAuthenticationType
    {
        None,
        Basic,
        BearerToken
    }
}
