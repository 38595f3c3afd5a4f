/*
 * Adds an Application Insights exporter to an OpenTelemetry tracer builder. Each call builds its
 * own service container holding the exporter, its serializer and the given options, separate from
 * any host container.
 */
using Microsoft.Extensions.DependencyInjection;
using OpenTelemetry;
using OpenTelemetry.Trace;
using UiPath.OpenTelemetry.ApplicationInsights;

namespace UiPath.OpenTelemetry
{
    public static class ApplicationInsightsExtensions
    {
        public static TracerProviderBuilder AddAppInsightsExporter(this TracerProviderBuilder builder, ApplicationInsightsExporterOptions options)
        {
            var services = new ServiceCollection();
            void ConfigureServices()
            {
                // configure service
                services.AddSingleton<AppInsightsExporter>();
                services.AddSingleton<Serializer>();
                services.AddSingleton(options);
            }
            ConfigureServices();
            // The exporter is resolved from that private container and wrapped in a processor that
            // exports each activity as it ends.
            return builder.AddProcessor(new SimpleActivityExportProcessor(services.BuildServiceProvider().GetRequiredService<AppInsightsExporter>()));
        }
    }
}
