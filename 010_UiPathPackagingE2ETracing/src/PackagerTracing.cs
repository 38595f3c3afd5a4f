using UiPath.OpenTelemetry.ApplicationInsights;
using UiPath.OpenTelemetry;
using OpenTelemetry.Trace;
using OpenTelemetry.Instrumentation.Http;

namespace UiPath.Packaging.E2ETracing;

public static class PackagerTracing
{
    /// <param name="customize">Only use to enable instrumentation for old ActivitySources that are still used (but prefer to instrument new Tracing APIs instead!)</param>
    /// <param name="sources">Only use this for compatibility with adding legacy ActivitySources</param>
    /// <returns>Host for StartTracer to work</returns>
    public static IActivityTracerHost StartTracer(Action<TracerProviderBuilder>? customize, params string[] sources)
    {
        var config = ConfigurationReader.Configuration.Value;
        var tracingConfig = config?.Tracing;

        return ActivityTracer.Start(builder =>
        {
            customize?.Invoke(builder);
            builder.AddSource(sources)
                .AddHttpClientInstrumentation(options =>
                {
                    // ignore http client requests we produce due to just publishing telemetry
                    options.FilterHttpRequestMessage = _ => !SuppressTracing.IsSuppressed;
                });

            if ((tracingConfig?.Enabled ?? false)
                && !string.IsNullOrWhiteSpace(config?.ConnectionString))
            {
                builder.AddExporter(ApplicationInsightsExporter.Create(new ApplicationInsightsExporterOptions
                {
                    ConnectionString = config.ConnectionString,
                    ExportActivityKindInternalAsDependency = true
                }));
            }
        });
    }
}
