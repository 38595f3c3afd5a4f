/*
 * Holds the attribute key strings for service identity, HTTP request and response, server endpoint
 * and span status.
 */
namespace UiPath.OpenTelemetry;

public static class ResourcesNames
{
    public const string ServiceName = "service.name";
    public const string ServiceInstance = "service.instance.id";
    /// <summary>
    /// Constant names do not always match their values: HttpUrl holds "url.full", not an
    /// http-prefixed key.
    /// </summary>
    public const string HttpUrl = "url.full";
    public const string OtelStatusCode = "otel.status_code";
    public const string HttpMethod = "http.request.method";
    public const string HttpStatusCode = "http.response.status_code";
    public const string HttpHost = "http.host";
    public const string ServerAddress = "server.address";
    public const string ServerPort = "server.port";
}
