// Stands in for the REST API client library's access token contract: what hands the clients the
// bearer token for a call, refreshed on request, for the default scope or a named one.
namespace UiPath.RestAPI;

public interface IAccessTokenProvider
{
    Task<string> GetAccessToken(bool forceRefresh, CancellationToken cancellationToken = default) =>
        GetAccessToken(forceRefresh, null, cancellationToken);

    Task<string> GetAccessToken(bool shouldRefresh, string scope, CancellationToken cancellationToken = default);
}
