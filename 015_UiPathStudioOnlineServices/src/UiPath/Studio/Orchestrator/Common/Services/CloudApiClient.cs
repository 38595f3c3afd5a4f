/*
 * Sends JSON HTTP requests through one HttpClient and passes each response through a replaceable
 * status check before using it. The public constructor builds the client on a localization handler
 * wrapping a bearer token handler; the protected one leaves the client for a derived class to
 * supply. RequestAsync and DeleteAsync build a request, apply an optional per-request timeout,
 * send it, run the status handler, then read or drop the response. GetAsync instead returns the
 * checked response to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.RestAPI;
using UiPath.Service.Api;
using UiPath.Shared;
using UiPath.Studio.OnlineServices.Helpers;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services;

namespace UiPath.Studio.Orchestrator.Common.Services;

public class CloudApiClient : ICloudApiClient
{
    private const string JsonMediaType = "application/json";
    private static readonly System.Net.Http.Headers.MediaTypeWithQualityHeaderValue JsonMediaTypeHeader = System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse(JsonMediaType);

    protected HttpClient _httpClient;
    /// <summary>
    /// The returned response is used only by GetAsync; the other request paths ignore it, so a
    /// handler must throw to stop them.
    /// </summary>
    protected Func<HttpResponseMessage, Task<HttpResponseMessage>> _statusCodeHandler;
    private bool _isDisposed;

    public CloudApiClient(IAccessTokenProvider tokenProvider)
    {
        // GetAccessToken is passed as a delegate, so no token value is captured at construction.
        var handler = new LocalizationHttpClientHandler(new BearerTokenHandler(tokenProvider.GetAccessToken));
        _httpClient = CreateHttpClient(handler);
        _statusCodeHandler = DefaultStatusCodeHandlerAsync;
    }

    /// <summary>
    /// Leaves _httpClient null; a derived class must assign it before any request, header change or
    /// Dispose.
    /// </summary>
    protected CloudApiClient()
    {
        _statusCodeHandler = DefaultStatusCodeHandlerAsync;
    }

    public void AddDefaultRequestHeader(string name, string value)
    {
        // Affects every later request on this client; a rejected header is skipped silently
        // because the bool result is ignored.
        _httpClient.DefaultRequestHeaders.TryAddWithoutValidation(name, value);
    }

    public void SetStatusCodeHandler(Func<HttpResponseMessage, Task<HttpResponseMessage>> statusCodeHandler)
    {
        _statusCodeHandler = statusCodeHandler;
    }

    public async Task<T> RequestAsync<T>(
        Uri uri,
        HttpMethod method,
        HttpContent content,
        TimeSpan timeout = default,
        Dictionary<string, string> headers = null,
        CancellationToken ct = default)
        where T : class
    {
        var response = await RequestAsync(uri, method, content, timeout, headers, ct);
        // A null or empty body yields null rather than a parse error.
        return string.IsNullOrEmpty(response)
            ? default
            : JsonParser.DeserializeObject<T>(response, TypeNameHandling.None);
    }

    public async Task<string> RequestAsync(
        Uri uri,
        HttpMethod method,
        HttpContent content,
        TimeSpan timeout = default,
        Dictionary<string, string> headers = null,
        CancellationToken ct = default) =>
        await InternalRequestAsync(uri, method, content, async response => await response.Content.ReadAsStringAsync(), timeout, headers, ct);

    public async Task DeleteAsync(Uri uri, TimeSpan timeout = default, CancellationToken ct = default)
    {
        using var request = BuildRequest(uri, HttpMethod.Delete, null, null);

        if (timeout != default)
        {
            request.SetTimeout(timeout);
        }

        using var response = await _httpClient.SendAsync(request, ct);
        await _statusCodeHandler(response);
    }

    public async Task<HttpResponseMessage> GetAsync(string requestUri)
    {
        var response = await _httpClient.GetAsync(requestUri);
        try
        {
            // On success the caller owns the response and must dispose it; it is disposed here
            // only if the status handler throws.
            return await _statusCodeHandler(response);
        }
        catch
        {
            response.Dispose();
            throw;
        }
    }

    public void Dispose()
    {
        Dispose(isDisposing: true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDisposing)
    {
        // Repeated Dispose calls return here, so the HttpClient is released at most once.
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        if (isDisposing)
        {
            OnDispose();
        }
    }

    protected virtual void OnDispose()
    {
        _httpClient.Dispose();
    }

    private async Task<T> InternalRequestAsync<T>(
        Uri uri,
        HttpMethod method,
        HttpContent content,
        Func<HttpResponseMessage, Task<T>> parseResponse,
        TimeSpan timeout = default,
        Dictionary<string, string> headers = null,
        CancellationToken ct = default)
    {
        using var request = BuildRequest(uri, method, content, headers);
        
        if (timeout != default)
        {
            request.SetTimeout(timeout);
        }

        // The response is disposed on return, so parseResponse must finish reading first; the
        // status check runs before parsing, so under the default handler error bodies are never
        // parsed.
        using var response = await _httpClient.SendAsync(request, ct);
        await _statusCodeHandler(response);
        return await parseResponse(response);
    }

    private static HttpRequestMessage BuildRequest(Uri uri, HttpMethod method, HttpContent content = null, Dictionary<string, string> headers = null)
    {
        var request = new HttpRequestMessage(method, uri);

        if (headers != null)
        {
            foreach (var kvp in headers)
            {
                // Add validates, unlike the default-header path, so an invalid name or value
                // throws here.
                request.Headers.Add(kvp.Key, kvp.Value);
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
        // The client-wide timeout is disabled; a limit applies only when a caller passes a
        // non-default timeout.
        return new HttpClient(orchestratorHttpHandler)
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan,
            DefaultRequestHeaders = { Accept = { JsonMediaTypeHeader } },
        };
    }

    protected virtual async Task<HttpResponseMessage> DefaultStatusCodeHandlerAsync(HttpResponseMessage response)
    {
        if (response.IsSuccessStatusCode)
        {
            return response;
        }

        // The body is not read; only the status code and reason phrase reach the exception.
        throw new CloudHttpException(response.StatusCode, response.ReasonPhrase);
    }
}
