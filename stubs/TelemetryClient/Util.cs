// Stand-in for the IDE maker's telemetry client library: its small helpers (TelemetryClient.Util).
namespace TelemetryClient.Util;

public static class EnumerableExtensions
{
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
        {
            action(item);
        }
    }
}
