/*
 * Sends JSON requests over an HttpClient whose handler attaches bearer tokens for fixed scopes
 * from the access provider. RequestAsync sends through InternalRequestAsync, turns a failed status
 * into a ConnectionHttpException and returns the body as text. The generic form deserializes that
 * text with Json.NET, and RequestWithRetryAsync wraps it in a retry loop. Service base URLs come
 * from the same access provider, looked up by resource key.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Text;
using UiPath.ConnectionClient.Contracts;
using UiPath.Activities.Api.Base;
using Newtonsoft.Json;
using ErrorCodes = UiPath.ConnectionClient.Contracts.ErrorCodes;

namespace UiPath.ConnectionClient.Helpers;

internal class HttpConnectionServiceClient : IHttpConnectionServiceClient
{
    private const string _connectionServiceKey = "connections";
    private const string _elementsServiceKey = "elements";
    private const string _connectionsServiceScopes = $"ConnectionServiceUser OrchestratorApiUserAccess IdentityServerApi";
    protected readonly HttpClient _httpClient;
    private readonly IAccessProvider _accessProvider;
    protected static readonly string JsonMediaType = "application/json";
    protected static readonly MediaTypeWithQualityHeaderValue JsonMediaTypeHeader = MediaTypeWithQualityHeaderValue.Parse(JsonMediaType);
    private const int RetryCount = 3;

    public HttpConnectionServiceClient(IAccessProvider accessProvider)
    {
        var handler = new BearerTokenHandler((refresh, ct) => accessProvider.GetAccessToken(_connectionsServiceScopes, refresh, ct));
        // The client itself never times out; a per-request timeout is attached as a request
        // property instead.
        _httpClient = new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
        _httpClient.DefaultRequestHeaders.Accept.Add(JsonMediaTypeHeader);
        _accessProvider = accessProvider;
    }

    /// <summary>
    /// Uses the HttpClient as given, without adding the bearer handler or the JSON Accept header.
    /// </summary>
    internal HttpConnectionServiceClient(HttpClient httpClient, IAccessProvider accessProvider)
    {
        _httpClient = httpClient;
        _accessProvider = accessProvider;
    }

    public async Task<T> RequestAsync<T>(Uri uri, HttpMethod method, string content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
        where T : class
    {
        var result = await RequestAsync(uri, method, content, timeout, headers, ct).ConfigureAwait(false);
        // An empty or missing body yields null instead of a deserialization attempt.
        return string.IsNullOrEmpty(result) ? default : JsonConvert.DeserializeObject<T>(result);
    }

    public async Task<string> RequestAsync(Uri uri, HttpMethod method, string content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
    {
        // The response is disposed when this method returns, after its body has been read as a
        // string.
        using var response = await InternalRequestAsync(uri, method, content, timeout, headers, ct).ConfigureAwait(false);

        await response.EnsureConnectionStatusCodeAsync(ct).ConfigureAwait(false);

        return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
    }

    public async Task<T> RequestWithRetryAsync<T>(Uri uri, HttpMethod method, string content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
    where T : class
    {
        var retryCounter = 0;
        // Without a caller timeout, each attempt gets 30 seconds.
        if (timeout == default)
            timeout = new TimeSpan(0, 0, 30);

        while (true)
        {
            Exception capturedException = null;
            try
            {
                return await RequestAsync<T>(uri, method, content, timeout, headers, ct).ConfigureAwait(false);
            }
            catch (ConnectionHttpException ex)
            {
                capturedException = ex;
            }
            catch (Exception ex)
            {
                // Non-HTTP failures are logged and retried at once, with no delay, until the retry
                // count is used up.
                Trace.TraceError(ex.Message);
                retryCounter++;
                if (retryCounter > RetryCount)
                    throw;
            }
            if (capturedException is not null)
            {
                var exception = (ConnectionHttpException)capturedException;
                Trace.TraceError(exception.Message);
                retryCounter++;
                var statusCode = (int)exception.StatusCode;
                // Client errors from 400 up to 428 are thrown at once, and other statuses retry
                // until four attempts have failed. For example, the fourth failure brings the
                // counter to 4, and since 4 > 3 it throws.
                if (retryCounter > RetryCount || (statusCode >= 400 && statusCode < 429))
                {
                    // ExceptionDispatchInfo rethrows the captured exception with its original
                    // stack trace.
                    ExceptionDispatchInfo.Capture(capturedException).Throw();
                }
                if (statusCode == 429)
                {
                    // Exponential backoff for 429 waits 2, 4 and 8 seconds after the first, second
                    // and third failures.
                    await Task.Delay(TimeSpan.FromSeconds(Math.Pow(2, retryCounter)), ct).ConfigureAwait(false);
                }
            }
        }
    }

    protected async Task<HttpResponseMessage> InternalRequestAsync(Uri uri, HttpMethod method, string content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
    {
        // The request is disposed once SendAsync returns, and the caller owns the response.
        using var request = BuildRequest(uri, method, content, headers);
        if (timeout != default)
            request.Properties["RequestTimeout"] = timeout;

        return await _httpClient.SendAsync(request, ct).ConfigureAwait(false);
    }

    private static HttpRequestMessage BuildRequest(Uri uri, HttpMethod method, string content = null, Dictionary<string, string> headers = null)
    {
        var request = new HttpRequestMessage(method, uri);
        if (headers is not null)
        {
            foreach (var header in headers)
            {
                request.Headers.Add(header.Key, header.Value);
            }
        }

        if (content != null)
            request.Content = new StringContent(content, Encoding.UTF8, "application/json");
        return request;
    }

    public async Task<string> GetConnectionServiceUrl(CancellationToken ct = default)
    {
        var url = await _accessProvider.GetResourceUrl(_connectionServiceKey, ct).ConfigureAwait(false);
        if (string.IsNullOrEmpty(url))
        {
            // A missing URL surfaces as a 404 ConnectionHttpException carrying the
            // IntegrationServiceNotFound code.
            throw new ConnectionHttpException(HttpStatusCode.NotFound, Resources.InvalidIntegrationUrl, ErrorCodes.IntegrationServiceNotFound.ToString());
        }
        return url;
    }

    /// <summary>
    /// Unlike GetConnectionServiceUrl, this returns an empty or null URL as is.
    /// </summary>
    public async Task<string> GetElementsServiceUrl(CancellationToken ct = default)
        => await _accessProvider.GetResourceUrl(_elementsServiceKey, ct).ConfigureAwait(false);
}
