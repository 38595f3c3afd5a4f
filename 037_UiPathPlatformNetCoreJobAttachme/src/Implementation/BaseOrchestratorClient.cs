/*
 * Sends JSON requests to Orchestrator and turns the replies into typed objects or an
 * OrchestratorHttpException. Two HttpClients are built lazily: one puts RetryHandler over
 * BearerTokenHandler for Orchestrator calls, and the other has RetryHandler alone for endpoints
 * that need no bearer token. Subclasses choose between them through the protected fields.
 * SendRequestAsync builds the request, adds headers from the workflow runtime's Orchestrator
 * settings and sends it on the authenticated client. The generic overload then deserializes the
 * body with Newtonsoft.Json. Service lookups through ServiceResolver also wait until first use.
 */
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using UiPath.Activities.Api.Base;
using UiPath.Activities.Contracts;
using UiPath.Platform.NetCore.JobAttachments.Contracts;
using UiPath.Platform.NetCore.JobAttachments.Handlers;
using UiPath.Robot.Activities.Api;

namespace UiPath.Platform.NetCore.JobAttachments.Implementation;

internal abstract class BaseOrchestratorClient : IDisposable
{
    private bool _disposed;

    private protected readonly Lazy<HttpClient> _httpClient;
    private protected readonly Lazy<HttpClient> _httpClientWithAuth;
    private protected readonly Lazy<IAccessProvider> _accessProvider;
    private protected readonly Lazy<IWorkflowRuntime> _workflowRuntime;

    protected BaseOrchestratorClient()
    {
        // If no IExecutorRuntime resolves, the ?. makes the access provider null rather than
        // throwing here.
        _accessProvider = new Lazy<IAccessProvider>(() => ServiceResolver.Default.Resolve<IExecutorRuntime>()?.AccessProvider);
        _workflowRuntime = new Lazy<IWorkflowRuntime>(() => ServiceResolver.Default.Resolve<IWorkflowRuntime>());
        // RetryHandler is the outermost handler in both chains. In the authenticated chain,
        // anything it re-sends passes through BearerTokenHandler again.
        _httpClient = new Lazy<HttpClient>(() => new HttpClient(
                new RetryHandler
                {
                    InnerHandler = new SocketsHttpHandler()
                }));
        _httpClientWithAuth = new Lazy<HttpClient>(() => new HttpClient(
                new RetryHandler
                {
                    InnerHandler = new BearerTokenHandler
                    {
                        InnerHandler = new SocketsHttpHandler()
                    }
                }));
    }

    /// <summary>
    /// Lazy&lt;T&gt;(T value) marks each value as already created, so IsValueCreated is true and
    /// Dispose disposes both supplied clients.
    /// </summary>
    private protected BaseOrchestratorClient(IAccessProvider accessProvider, IWorkflowRuntime workflowRuntime, HttpClient httpClient, HttpClient httpClientWithAuth)
    {
        _accessProvider = new Lazy<IAccessProvider>(accessProvider);
        _workflowRuntime = new Lazy<IWorkflowRuntime>(workflowRuntime);
        _httpClient = new Lazy<HttpClient>(httpClient);
        _httpClientWithAuth = new Lazy<HttpClient>(httpClientWithAuth);
    }

    /// <summary>
    /// A 2xx reply with a body that deserializes to null, such as the JSON literal null, still
    /// throws. A non-2xx reply throws with its status code and raw body attached, so callers never
    /// receive a null result.
    /// </summary>
    protected async Task<T> SendRequestAsync<T>(string url, HttpMethod method, string bodyAsJson, CancellationToken cancellationToken)
    {
        // The response is disposed once the body has been read or the exception has been built.
        using var response = await SendRequestAsync(url, method, bodyAsJson, cancellationToken);
        if (response.IsSuccessStatusCode)
        {
            var result = await ReadObjectResponseAsync<T>(response, cancellationToken);
            if (result is not null)
                return result;

            throw new OrchestratorHttpException($"Status code was '{(int)response.StatusCode}', but response was null which was not expected.")
            {
                StatusCode = response.StatusCode
            };
        }

        var ex = new OrchestratorHttpException
        {
            StatusCode = response.StatusCode
        };

        ex.ResponseBody = response.Content is not null
            ? await response.Content.ReadAsStringAsync(cancellationToken)
            : null;

        throw ex;
    }

    /// <summary>
    /// ResponseHeadersRead returns as soon as the headers arrive. The body is still unread, and the
    /// caller owns and must dispose the response.
    /// </summary>
    protected async Task<HttpResponseMessage> SendRequestAsync(string url, HttpMethod method, string bodyAsJson, CancellationToken cancellationToken)
    {
        using var request = new HttpRequestMessage();

        request.Method = method;
        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        request.RequestUri = new Uri(url, UriKind.RelativeOrAbsolute);
        // A null or empty body, as GET callers pass, sends no content and so no Content-Type.
        if (!string.IsNullOrEmpty(bodyAsJson))
        {
            request.Content = new StringContent(bodyAsJson, Encoding.UTF8, "application/json");
        }

        AddDefaultHeaders(request);

        return await _httpClientWithAuth.Value.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
    }

    private void AddDefaultHeaders(HttpRequestMessage request)
    {
        // Headers returned by GetHeaders are added to every Orchestrator request. A missing
        // runtime, missing settings or an empty dictionary adds none.
        var loggingHeadersDict = _workflowRuntime.Value?.OrchestratorSettings?.GetHeaders();
        if (loggingHeadersDict == null || loggingHeadersDict.Count == 0)
            return;
        foreach (var (key, value) in loggingHeadersDict)
        {
            request.Headers.Add(key, value);
        }
    }

    /// <summary>
    /// Returns default(T) when there is no response or content. A JsonException, including a
    /// missing Required.Always property, is rethrown as OrchestratorHttpException carrying the
    /// status and the text that failed to parse.
    /// </summary>
    private static async Task<T?> ReadObjectResponseAsync<T>(HttpResponseMessage response, CancellationToken cancellationToken)
    {
        if (response == null || response.Content == null)
        {
            return default;
        }
        var responseText = await response.Content.ReadAsStringAsync(cancellationToken);
        try
        {
            return JsonConvert.DeserializeObject<T>(responseText);
        }
        catch (JsonException exception)
        {
            throw new OrchestratorHttpException($"Could not deserialize the response bodyAsJson string as {typeof(T).FullName}.", exception)
            {
                StatusCode = response.StatusCode,
                ResponseBody = responseText
            };
        }
    }

    /// <summary>
    /// Both clients are disposed here; the plain one only if it was created, while reading Value
    /// creates the authenticated one first if it was never used.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // Repeat calls do nothing after the first.
        if (_disposed)
            return;

        if (disposing)
        {
            _httpClientWithAuth.Value.Dispose();
            if (_httpClient.IsValueCreated)
                _httpClient.Value.Dispose();
        }

        _disposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
