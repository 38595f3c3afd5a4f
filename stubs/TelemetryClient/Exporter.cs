// Stand-in for the IDE maker's telemetry client library: the Application Insights exporter
// (TelemetryClient.Exporter.ApplicationInsights). Nothing leaves this machine: the outlet writes
// each item, with the instrumentation key it is meant for, to the trace listeners.
using System.Diagnostics;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Outlets;
using TelemetryClient.Contracts.Outlets.BuiltinOutlets;
using TelemetryClient.Implementations.Configuration.Model;

namespace TelemetryClient.Exporter.ApplicationInsights;

public class AppInsightsOutletConfiguration : OutletConfiguration
{
    public string InstrumentationKey { get; set; }

    internal override IOutlet CreateOutlet(IReadOnlyDictionary<string, Lazy<IOutlet>> outlets) => new AppInsightsOutlet(InstrumentationKey);
}

internal sealed class AppInsightsOutlet(string instrumentationKey) : IOutlet
{
    public void PushEvent(IEvent telemetryEvent) =>
        Trace.WriteLine($"Application Insights ({instrumentationKey}) event: {TraceOutlet.Describe(telemetryEvent)}");

    public void PushOperation(IOperation telemetryOperation) =>
        Trace.WriteLine($"Application Insights ({instrumentationKey}) dependency, {(telemetryOperation.Success ? "succeeded" : "failed")} in {telemetryOperation.Duration.TotalMilliseconds:0} ms: {TraceOutlet.Describe(telemetryOperation)}");
}
