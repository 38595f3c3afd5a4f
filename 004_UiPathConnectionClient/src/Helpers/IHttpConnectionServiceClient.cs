namespace UiPath.ConnectionClient.Helpers;

/// <summary>JSON requests to the connection and elements services (HttpConnectionServiceClient).</summary>
internal interface IHttpConnectionServiceClient
{
    Task<T> RequestAsync<T>(Uri uri, HttpMethod method, string content = null, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
        where T : class;

    Task<string> RequestAsync(Uri uri, HttpMethod method, string content = null, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default);

    Task<T> RequestWithRetryAsync<T>(Uri uri, HttpMethod method, string content = null, TimeSpan timeout = default, Dictionary<string, string> headers = null, CancellationToken ct = default)
        where T : class;

    Task<string> GetConnectionServiceUrl(CancellationToken ct = default);

    Task<string> GetElementsServiceUrl(CancellationToken ct = default);
}
