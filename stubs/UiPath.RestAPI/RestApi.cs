// Stands in for the REST API client library's plain REST calls: a GET against the connected
// server, relative paths taken from the connection settings' server URL, with the bearer token of
// the access token provider. Answers come back as RestSharp responses, as the library's do.
using RestSharp;

namespace UiPath.RestAPI;

/// <summary>What the REST calls need to know of the connection: the server's URL.</summary>
public interface IConnectionSettings
{
    string ServerUrl { get; }
}

public interface IRestApi
{
    Task<RestResponse> ExecuteGetRequestAsync(IConnectionSettings settings, string apiUrl, CancellationToken ct = default);
}

public sealed class RestApi : IRestApi
{
    private readonly IAccessTokenProvider _tokenProvider;

    public RestApi(IAccessTokenProvider tokenProvider) => _tokenProvider = tokenProvider;

    public async Task<RestResponse> ExecuteGetRequestAsync(IConnectionSettings settings, string apiUrl, CancellationToken ct = default)
    {
        var url = Uri.IsWellFormedUriString(apiUrl, UriKind.Absolute) ? apiUrl : settings.ServerUrl.TrimEnd('/') + "/" + apiUrl.TrimStart('/');
        using var client = new RestClient();
        var request = new RestRequest(url);
        var token = await _tokenProvider.GetAccessToken(false, ct);
        if (!string.IsNullOrEmpty(token))
        {
            request.AddHeader("Authorization", "Bearer " + token);
        }
        return await client.ExecuteGetAsync(request, ct);
    }
}
