/*
 * Stores and reads a per-request timeout in the request's Options bag under a fixed key.
 * GetTimeout returns null both when no timeout was set and when null was set explicitly.
 */
namespace UiPath.Studio.OnlineServices.Helpers;

internal static class HttpRequestMessageExtensions
{
    static readonly string TimeoutPropertyKey = "RequestTimeout";
    static readonly HttpRequestOptionsKey<TimeSpan?> TimeoutOptionsKey = new HttpRequestOptionsKey<TimeSpan?>(TimeoutPropertyKey);

    public static void SetTimeout(this HttpRequestMessage request, TimeSpan? timeout)
        => request.Options.Set(TimeoutOptionsKey, timeout);

    public static TimeSpan? GetTimeout(this HttpRequestMessage request)
    {
        if (request.Options.TryGetValue(TimeoutOptionsKey, out TimeSpan? value))
        {
            return value;
        }

        return null;
    }
}
