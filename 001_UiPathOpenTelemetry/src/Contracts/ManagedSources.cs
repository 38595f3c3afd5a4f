/*
 * Builds activity source names by putting a fixed container prefix before the given source.
 */
namespace UiPath.OpenTelemetry.Contracts;

public static class ManagedSources
{
    private const string ActivitySourceNameBase = "UiPath.TelemetryClient.Container:";

    public static string GetActivitySourceName(string source) => $"{ActivitySourceNameBase}{source}";
}
