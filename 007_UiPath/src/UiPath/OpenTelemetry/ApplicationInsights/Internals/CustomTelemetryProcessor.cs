/*
 * Telemetry processor that runs a given action on each item and then hands the item to the next
 * processor; Configure adds it to a configuration's chain builder, and an exception from the
 * action stops the item there.
 */
using System;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility;

namespace UiPath.OpenTelemetry.ApplicationInsights.Internals;

internal sealed class CustomTelemetryProcessor(
    ITelemetryProcessor nextProcessor,
    Action<ITelemetry> process)
    : ITelemetryProcessor
{
    public void Process(ITelemetry item)
    {
        process(item);
        nextProcessor.Process(item);
    }
    
    internal static void Configure(TelemetryConfiguration config, Action<ITelemetry> process)
    {
        config.TelemetryProcessorChainBuilder.Use(nextProcessor => new CustomTelemetryProcessor(nextProcessor, process));
    }
}
