/*
 * Public factory for the trace exporter: it hands LazyInitExporter.For a function that registers
 * the options, a Serializer and AppInsightsExporter in a new service collection and resolves the
 * exporter, so its constructor receives both.
 */
using System.Diagnostics;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.Extensions.DependencyInjection;
using OpenTelemetry;
using OpenTelemetry.Trace;

namespace UiPath.OpenTelemetry.ApplicationInsights;

public class ApplicationInsightsExporter
{
    public static BaseExporter<Activity> Create(ApplicationInsightsExporterOptions options)
    {
        return LazyInitExporter.For(() =>
        {
            var services = new ServiceCollection();
            services
                .AddSingleton<AppInsightsExporter>()
                .AddSingleton<Serializer>()
                .AddSingleton(options);
            return services.BuildServiceProvider().GetRequiredService<AppInsightsExporter>();
        });
    }
}
