/*
 * Wraps an HTTP client for cloud APIs. Callers can add default headers and a status-code handler
 * that takes each response and returns one to use. Requests can then return a deserialized object,
 * a raw string, a stream or the response message. The client is disposable, so its creator owns
 * its lifetime.
 */
using System.Net.Http;
using System.Threading;

namespace UiPath.Studio.OnlineServices.Services;

public interface ICloudApiClient : IDisposable
{
    void AddDefaultRequestHeader(string name, string value);
    void SetStatusCodeHandler(Func<HttpResponseMessage, Task<HttpResponseMessage>> statusCodeHandler);
    /// <summary>
    /// Timeout, extra headers and cancellation are optional. The class constraint limits
    /// deserialized results to reference types.
    /// </summary>
    Task<T> RequestAsync<T>(Uri uri, HttpMethod method, HttpContent content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default) where T : class;
    Task<string> RequestAsync(Uri uri, HttpMethod method, HttpContent content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default);
    Task<Stream> ReadStreamAsync(Uri uri, HttpMethod method, HttpContent content, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default);
    Task<HttpResponseMessage> GetAsync(string requestUri, CancellationToken ct = default);
    Task DeleteAsync(Uri uri, TimeSpan timeout = default, CancellationToken ct = default);
}
