/*
 * Builds the telemetry client configuration for an application by choosing its outlets and a
 * composed outlet. The composed outlet's pipeline string sends each item through the internal
 * chain, through one chain per client key, through both, or through nothing.
 * GetConfigurationForRequiredEndpoints combines the enabled flag, that pipeline, the outlet list
 * and one container whose default event and operation outlet is the composed outlet.
 * GetConfiguration and CreateTelemetryClient use it with internal telemetry on and client
 * telemetry off. Client outlet names and pipeline entries are both numbered by split position, so
 * both helpers must split the key string the same way.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Outlets.BuiltinOutlets;
using TelemetryClient.Contracts.PredefinedTelemetry;
using TelemetryClient.Exporter.ApplicationInsights;
using TelemetryClient.Implementations.Configuration.Model;
using TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets;
using TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets.FilterRules;
using TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets.FilterRules.PiiRules;


namespace UiPath.Service.Api;


public static class TelemetryHelpers
{
    public static readonly string StudioContainerName = "StudioTelemetryContainer";
    public static readonly string StudioApplicationName = "UiPath.Studio";

    public static readonly string AssistantApplicationName = "UiPath.Assistant";
    public static readonly string RemoteDebuggingApplicationName = "UiPath.RemoteDebugging.Agent";
    public static readonly string RemoteAgentApplicationName = "UiPath.RemoteAgent";
    public static readonly string PackagerApplicationName = "UiPath.ProjectPackager";
    public static readonly string ClientInstrumentationKeyRuleId = "instrumentation-keys";


#pragma warning disable SA1600 // Elements should be documented
    internal static readonly string StudioKeyDev = "<studio-dev-instrumentation-key>";
    internal static readonly string StudioKeyProd = "<studio-prod-instrumentation-key>";
    
    /// <summary>
    /// Outlet names within one chain are joined with '|'. Whole chains are joined with ';' when
    /// combined, the same format GetClientOnlyPipeline produces.
    /// </summary>
    internal static readonly string InternalOnylPipeline = "PIIFilterOutlet|StudioAppInsightsOutlet";

    internal static readonly string EmptyPipeline = "";

    internal static readonly string PIIFormatterOutletName = "PIIFormatterOutlet";

    internal static readonly string ClientOutletDefaultName = "ClientAppInsightsOutlet";
#pragma warning restore SA1600 // Elements should be documented


    /// <summary>
    /// Uses the default configuration, so the composed pipeline is the internal chain alone.
    /// </summary>
    public static ITelemetryClient? CreateTelemetryClient(string applicationName)
    {
        var config = GetConfiguration(applicationName);
        var builder = new TelemetryClient.Contracts.TelemetryClientBuilder().WithConfig(config);
        return builder.Build();
    }

    private static string? GetClientOnlyPipeline(string? clientInstrumentationKeys)
    {
        var pipelines = new StringBuilder("");
        // Only the count is used. For "k1;k2,k3" it is 3, which yields
        // "PIIFormatterOutlet|ClientAppInsightsOutlet0;…1;…2". A null argument throws here.
        var numClientKeys = clientInstrumentationKeys!.Split(new[] { ';', ',' }).Length;
        for (int index = 0; index < numClientKeys; index++)
        {
            pipelines.Append(string.Format("{0}|{1}{2};", PIIFormatterOutletName, ClientOutletDefaultName, index));
        }

        // Split always returns at least one element, so there is always a trailing ';' to remove.
        pipelines.Remove(pipelines.Length - 1, 1);
        return pipelines.ToString();
    }


    private static string GetComposedOutletPipeline(bool isInternalTelemetryEnabled, bool isClientTelemetryEnabled, string? clientInstrumentationKeys)
    {

        if (isClientTelemetryEnabled && isInternalTelemetryEnabled)
        {
            // The internal chain comes first, followed by the client chains.
            return InternalOnylPipeline + ";" + GetClientOnlyPipeline(clientInstrumentationKeys);
        }

        if (isClientTelemetryEnabled)
        {
            return GetClientOnlyPipeline(clientInstrumentationKeys)!;
        }

        if (isInternalTelemetryEnabled)
        {
            return InternalOnylPipeline;
        }

        // With neither flag set, the composed outlet gets no chains.
        return EmptyPipeline;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this is client || (internal &amp;&amp; shared setting).
    /// Client telemetry turns the configuration on regardless of the shared setting.
    /// </summary>
    private static bool GetIsTelemetryEnabled(bool isInternalTelemetryEnabled, bool isClientTelemetryEnabled) => isClientTelemetryEnabled || isInternalTelemetryEnabled && UiPath.Shared.Configuration.SharedAppConfiguration.TelemetrySettings.IsEnabled;

    private static List<OutletConfiguration> GetClientOnlyOutlets(string? clientInstrumentationKeys)
    {
        // Uses the same separators as GetClientOnlyPipeline and keeps empty segments, so the
        // indices stay aligned with the pipeline names. Each key is trimmed.
        var clientKeys = clientInstrumentationKeys!.Split(new[] { ';', ',' });
        var clientOutlets = new List<OutletConfiguration>();
        for (int index = 0; index < clientKeys.Length; index++)
        {
            clientOutlets.Add(new AppInsightsOutletConfiguration { Name = ClientOutletDefaultName + index, InstrumentationKey = (clientKeys.GetValue(index) as string)!.Trim() });
        }
        return clientOutlets;
    }

    private static List<OutletConfiguration> GetOutlets(string? clientInstrumentationKeys, string pipeline, bool isPreRelease)
    {
        // Debug telemetry or a pre-release build selects the dev key; otherwise the prod key is
        // used.
        var instrumentationKey = (Shared.UiPathTelemetry.IsDebugTelemetryEnabled || isPreRelease) ? StudioKeyDev : StudioKeyProd;
        var outlets = new List<OutletConfiguration>
        {
            new AppInsightsOutletConfiguration { Name = "StudioAppInsightsOutlet", InstrumentationKey = instrumentationKey },
            new PIIFilterOutletConfiguration{ Name =  "PIIFilterOutlet" },
            new PIIFormatterOutletConfiguration { Name = "PIIFormatterOutlet" },
            new ComposedOutletConfiguration { Name = "ComposedOutlet", Pipeline = pipeline }
        };
        // Client outlets are added whatever the flags say. The pipeline references them only when
        // client telemetry is on, and null keys would throw here even when it is off.
        var clientOutlets = GetClientOnlyOutlets(clientInstrumentationKeys);
        outlets.AddRange(clientOutlets);

        return outlets;
    }

    private static List<TelemetryConfigurationContainer> GetTelemetryContainers(bool isClientTelemetryEnabled)
    {
        return new List<TelemetryConfigurationContainer>
        {
            new TelemetryConfigurationContainer
            {
                Name = StudioContainerName,
                DefaultEventOutlet = "ComposedOutlet",
                DefaultOperationOutlet = "ComposedOutlet",
                IsPIISent = isClientTelemetryEnabled
            }
        };
    }

    /// <summary>
    /// The overall enabled flag, the pipeline and the PII flag are each derived separately from the
    /// two booleans. Callers enabling client telemetry must pass the key string in the same ';' or
    /// ',' separated format.
    /// </summary>
    public static TelemetryConfiguration GetConfigurationForRequiredEndpoints(
             string applicationName,
             bool isInternalTelemetryEnabled,
             bool isClientTelemetryEnabled,
             string? clientInstrumentationKeys = "",
             bool isPreRelease = false)
    {
        var isTelemetryEnabled = GetIsTelemetryEnabled(isInternalTelemetryEnabled, isClientTelemetryEnabled);
        var composedOutletPipeline = GetComposedOutletPipeline(isInternalTelemetryEnabled, isClientTelemetryEnabled, clientInstrumentationKeys);
        var outlets = GetOutlets(clientInstrumentationKeys, composedOutletPipeline, isPreRelease);
        var containers = GetTelemetryContainers(isClientTelemetryEnabled);
        return new TelemetryConfiguration
        {
            ApplicationName = applicationName,
            IsEnabled = isTelemetryEnabled,
            Outlets = outlets,
            Containers = containers
        };
    }

    public static TelemetryConfiguration GetConfiguration(string applicationName) => GetConfigurationForRequiredEndpoints(applicationName, true, false);

    public static string GetClientInstrumentationKey(Dictionary<string, string>? telemetryOptionsDictionary)
    {
        string? clientInstrumentationKeys = null;
        // A missing dictionary or a missing entry both yield an empty string.
        telemetryOptionsDictionary?.TryGetValue(ClientInstrumentationKeyRuleId, out clientInstrumentationKeys);
        return clientInstrumentationKeys ?? string.Empty;

    }
}
