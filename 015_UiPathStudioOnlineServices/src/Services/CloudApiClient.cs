/*
 * Wraps an HttpClient, with a localization handler around a bearer-token handler, to send JSON
 * requests to cloud services and return the body as a string, a deserialized object, a stream or
 * the raw response. The request methods build an HttpRequestMessage through BuildRequest, apply an
 * optional per-request timeout and send it. They then await _statusCodeHandler before reading any
 * content. The default handler throws CloudHttpException on non-success statuses, and
 * SetStatusCodeHandler replaces it for every later call on the same instance. Disposal disposes
 * the HttpClient once.
 */
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.RestAPI;
using UiPath.Service.Api;
using UiPath.Shared;
using UiPath.Studio.OnlineServices.Helpers;
using UiPath.Studio.OnlineServices.Models;

namespace UiPath.Studio.OnlineServices.Services;

/// <summary>
/// Cloud Api Client implementation
/// </summary>
public class CloudApiClient : ICloudApiClient
{
    /// <summary>
    /// Created by the public constructor; the protected parameterless constructor leaves it null,
    /// so a derived class must assign it before any request or Dispose.
    /// </summary>
    protected HttpClient _httpClient;
    /// <summary>
    /// Runs on every response before content is read, and anything it throws reaches the caller;
    /// only GetAsync returns its result.
    /// </summary>
    protected Func<HttpResponseMessage, Task<HttpResponseMessage>> _statusCodeHandler;
    private const string JsonMediaType = "application/json";
    private static readonly MediaTypeWithQualityHeaderValue JsonMediaTypeHeader = MediaTypeWithQualityHeaderValue.Parse(JsonMediaType);
    /// <summary>
    /// Keeps OnDispose from running more than once.
    /// </summary>
    private bool _isDisposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="CloudApiClient"/> class.
    /// </summary>
    /// <param name="tokenProvider">Define access tokens for api requests.</param>
    public CloudApiClient(IAccessTokenProvider tokenProvider)
    {
        // The token provider's GetAccessToken is handed over as a delegate rather than called
        // here, so no token value is captured at construction.
        var authenticatedHandler = new LocalizationHttpClientHandler(new BearerTokenHandler(tokenProvider.GetAccessToken));
        _httpClient = CreateHttpClient(authenticatedHandler);
        _statusCodeHandler = DefaultStatusCodeHandlerAsync;
    }

    /// <summary>
    /// Protected constructor for unit test mocking
    /// </summary>
    protected CloudApiClient()
    {
        _statusCodeHandler = DefaultStatusCodeHandlerAsync;
    }

    /// <inheritdoc/>
    public void AddDefaultRequestHeader(string name, string value)
    {
        // TryAddWithoutValidation skips format checks and returns false instead of throwing; the
        // result is ignored, and an added header goes out with every later request from this
        // client.
        _httpClient.DefaultRequestHeaders.TryAddWithoutValidation(name, value);
    }

    /// <inheritdoc/>
    public void SetStatusCodeHandler(Func<HttpResponseMessage, Task<HttpResponseMessage>> statusCodeHandler) => _statusCodeHandler = statusCodeHandler;

    /// <inheritdoc/>
    public async Task<T> RequestAsync<T>(Uri uri, HttpMethod method, HttpContent content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
        where T : class
    {
        var json = await RequestAsync(uri, method, content, timeout, headers, ct);

        T obj = null;
        // A null or empty body, such as a 204 response, gives null instead of a parse attempt.
        if (!string.IsNullOrEmpty(json))
        {
            obj = JsonParser.DeserializeObject<T>(json, TypeNameHandling.None);
        }

        return obj;
    }

    /// <inheritdoc/>
    public async Task<string> RequestAsync(Uri uri, HttpMethod method, HttpContent content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
    {
        // The body is read inside InternalRequestAsync, while the response is still alive.
        return await InternalRequestAsync(uri, method, content, response => response.Content.ReadAsStringAsync(), timeout, headers, ct);
    }

    /// <inheritdoc/>
    public async Task<Stream> ReadStreamAsync(Uri uri, HttpMethod method, HttpContent content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
    {
        var request = BuildRequest(uri, method, content, headers);
        if (timeout != default)
        {
            request.SetTimeout(timeout);
        }

        // ResponseHeadersRead returns once headers arrive, so the body is streamed instead of
        // buffered; on success the response is left undisposed so the returned stream stays
        // readable.
        var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, ct);
        try
        {
            await _statusCodeHandler(response);

            return await response.Content.ReadAsStreamAsync();
        }
        catch
        {
            // If the status check or the stream read fails, the connection is released before
            // rethrowing; a bare throw keeps the original stack trace.
            response.Dispose();
            throw;
        }
    }

    /// <inheritdoc/>
    public async Task DeleteAsync(Uri uri, TimeSpan timeout = default, CancellationToken ct = default)
    {
        using var request = BuildRequest(uri, HttpMethod.Delete);
        if (timeout != default)
        {
            request.SetTimeout(timeout);
        }

        // No content is returned; the status handler is the only way a failed delete becomes
        // visible.
        using var response = await _httpClient.SendAsync(request, ct);
        await _statusCodeHandler(response);
    }

    /// <inheritdoc/>
    public async Task<HttpResponseMessage> GetAsync(string requestUri, CancellationToken ct = default)
    {
        // No per-request timeout or extra headers here; with the client timeout infinite, only ct
        // can stop a hung request.
        var response = await _httpClient.GetAsync(requestUri, ct);

        try
        {
            // The default handler returns this same response, which the caller then must dispose.
            return await _statusCodeHandler(response);
        }
        catch
        {
            response.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Shared send-check-parse pipeline for the string and typed RequestAsync overloads.
    /// </summary>
    private async Task<T> InternalRequestAsync<T>(Uri uri, HttpMethod method, HttpContent content,
        Func<HttpResponseMessage, Task<T>> parseResponse, TimeSpan timeout = default,
        Dictionary<string, string> headers = null, CancellationToken ct = default)
    {
        using var request = BuildRequest(uri, method, content, headers);

        if (timeout != default)
        {
            request.SetTimeout(timeout);
        }

        using var response = await _httpClient.SendAsync(request, ct);

        // this method will throw CloudHttpException for unsuccessful HTTP status
        // we need to await the result to avoid disposing the HTTP request object
        await _statusCodeHandler(response);

        // Awaiting parseResponse here, instead of returning its task, keeps the response
        // undisposed until the body has been read.
        return await parseResponse(response);
    }

    private static HttpRequestMessage BuildRequest(Uri uri, HttpMethod method, HttpContent content = null, Dictionary<string, string> headers = null)
    {
        var request = new HttpRequestMessage(method, uri);

        if (headers != null)
        {
            foreach (var (key, value) in headers)
            {
                // Headers.Add validates names and values and throws for invalid ones or for
                // content headers such as Content-Type.
                request.Headers.Add(key, value);
            }
        }

        if (content != null)
        {
            request.Content = content;
        }

        return request;
    }

    protected static HttpClient CreateHttpClient(DelegatingHandler orchestratorHttpHandler)
    {
        // The infinite timeout turns off HttpClient's default 100-second limit, leaving limits to
        // per-request SetTimeout values and cancellation tokens.
        var httpClient = new HttpClient(orchestratorHttpHandler)
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan,
            DefaultRequestHeaders = { Accept = { JsonMediaTypeHeader } },
        };
        return httpClient;
    }

    protected virtual async Task<HttpResponseMessage> DefaultStatusCodeHandlerAsync(HttpResponseMessage response)
    {
        if (response.IsSuccessStatusCode)
        {
            return response;
        }

        // The body is not read; ReasonPhrase may be null.
        throw new CloudHttpException(response.StatusCode, response.ReasonPhrase);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDisposing)
    {
        if (_isDisposed)
        {
            return;
        }

        // The flag is set before OnDispose runs, so a second call returns early even if the first
        // one threw.
        _isDisposed = true;
        if (isDisposing)
        {
            OnDispose();
        }
    }

    protected virtual void OnDispose()
    {
        // HttpClient built from a handler disposes that handler chain along with itself.
        _httpClient.Dispose();
    }
}
