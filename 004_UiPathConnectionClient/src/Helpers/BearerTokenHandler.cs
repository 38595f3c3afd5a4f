/*
 * HTTP message handler that stamps each outgoing request with a bearer token from a supplied
 * callback. On a 401 reply it disposes that response and sends the request once more after asking
 * for a refreshed token. The callback's boolean is the refresh flag: false on the first send and
 * true on the retry.
 */
using System.Net;
using System.Net.Http.Headers;

namespace UiPath.ConnectionClient.Helpers;

internal class BearerTokenHandler : DelegatingHandler
{
    private readonly Func<bool, CancellationToken, Task<string>> _getToken;

    public BearerTokenHandler(HttpMessageHandler inner, Func<bool, CancellationToken, Task<string>> getToken)
    : base(inner)
    {
        _getToken = getToken;
    }

    public BearerTokenHandler(Func<bool, CancellationToken, Task<string>> getToken)
        : this(new HttpClientHandler(), getToken)
    {
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var response = await SendAsyncInternal(false).ConfigureAwait(false);

        // With no Authorization header present, because the callback gave null and the caller set
        // none, the first response is returned without a refresh attempt.
        if (request.Headers.Authorization is null)
            return response;

        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            response.Dispose();
            response = await SendAsyncInternal(true).ConfigureAwait(false);
        }

        return response;

        async Task<HttpResponseMessage> SendAsyncInternal(bool refresh)
        {
            var token = await _getToken(refresh, cancellationToken).ConfigureAwait(false);
            if (token is not null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }
    }
}
