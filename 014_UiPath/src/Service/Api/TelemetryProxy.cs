/*
 * Accepts serialized telemetry text, turns it into an event or an operation, and pushes it to the
 * outlet configured for its container. Send swaps the OS version string, deserializes, and
 * resolves the container by name, falling back to the Studio container. SendEvent or SendOperation
 * then picks a named outlet from the lazily built map, or falls back to a trace outlet. Before
 * pushing, each item receives the optional context property, the common top-level properties and
 * ApplicationName, without overwriting keys it already has.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Exceptions;
using TelemetryClient.Contracts.Properties;
using TelemetryClient.Contracts.Store;
using TelemetryClient.Implementations.Configuration.Model;
using TelemetryClient.Implementations.Outlets;
using TelemetryClient.Implementations.Properties;
using TelemetryClient.Implementations.Serialization;
using UiPath.Activities.Contracts.Telemetry;
using UiPath.Shared;
using UiPath.Shared.Configuration;
using TelemetryClient.Contracts.Outlets;
using TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets;
using TelemetryClient.Contracts.Outlets.BuiltinOutlets;
using TelemetryClient.Exporter.ApplicationInsights;

namespace UiPath.Service.Api;

public sealed class TelemetryProxy : ITelemetryProxy
{
    private readonly TelemetryConfiguration _telemetryConfiguration;
    private readonly Func<IReadOnlyCollection<(string name, object value)>>? _commonTopLevelPropertiesProvider;
    private readonly IImplicitProperty _contextProperty;
    /// <summary>
    /// Outlets are built once per proxy, created lazily on first use and shared across sends.
    /// </summary>
    private readonly IReadOnlyDictionary<string, Lazy<IOutlet>> _outletFactories;
    private readonly bool _isEnabled;
    private static readonly TelemetrySerializer _telemetrySerializer = new TelemetrySerializer();

    public TelemetryProxy(TelemetryConfiguration config, Func<object>? contextProvider = null, Func<IReadOnlyCollection<(string name, object value)>>? commonPropertiesProvider = null)
    {
        _telemetryConfiguration = config;
        _commonTopLevelPropertiesProvider = commonPropertiesProvider;

        // A configuration that leaves IsEnabled unset counts as enabled.
        _isEnabled = config.IsEnabled ?? true;
        // Without a provider there is no context property, and AppendContextProperty does nothing.
        _contextProperty = contextProvider == null ? null : new ImplicitProperty<object>("Context", contextProvider);

        _outletFactories = new OutletFactoriesBuilder().Build(_telemetryConfiguration.Outlets);
    }

    public bool Send(string telemetry)
    {
        ITelemetry telemetryItem;
        try
        {
            telemetryItem = _telemetrySerializer.Deserialize(OverrideOSVersion(telemetry));
        }
        catch (TelemetryException ex)
        {
            // Only TelemetryException is handled; the failure is traced and reported as false.
            ex.Trace();
            return false;
        }

        TelemetryConfigurationContainer? container = _telemetryConfiguration.Containers.Find(c => c.Name == telemetryItem.Container);

        if (container is null)
        {
            // The container can still be null if the Studio container is absent. The send methods
            // then fall back to _isEnabled and the trace outlet.
            container = _telemetryConfiguration.Containers.Find(c => c.Name == TelemetryHelpers.StudioContainerName);
        }

        if (telemetryItem is IEvent telemetryEvent)
        {

            SendEvent(container, telemetryEvent);
        }
        else if (telemetryItem is IOperation telemetryOperation)
        {
            SendOperation(container, telemetryOperation);
        }
        // Items that are neither events nor operations are not pushed but still return true.
        return true;
    }

    private void SendEvent(TelemetryConfigurationContainer? container, IEvent telemetryEvent)
    {
        // The trace outlet is used when telemetry is disabled, when no outlet name resolves, or
        // when the name is not in the map.
        Lazy<IOutlet> outlet = new(() => new TraceOutlet());

        bool isTelemetryEnabled = container?.IsEnabled ?? _isEnabled;
        // A per-event entry matched by name overrides the container's default event outlet.
        var outletName = container?.Events.Find(t => t.Name == telemetryEvent.Name)?.Outlet ?? container?.DefaultEventOutlet;

        if (isTelemetryEnabled && outletName is not null && _outletFactories.TryGetValue(outletName, out var activeOutlet))
        {
            outlet = activeOutlet;
        }

        AppendCommonProperties(telemetryEvent.Properties);

        // Reading Value creates the outlet on first use.
        outlet.Value.PushEvent(telemetryEvent);
    }

    private void SendOperation(TelemetryConfigurationContainer? container, IOperation telemetryOperation)
    {
        Lazy<IOutlet> outlet = new(() => new TraceOutlet());

        bool isTelemetryEnabled = container?.IsEnabled ?? _isEnabled;
        // Same resolution as for events, using the Operations list and the default operation
        // outlet.
        var outletName = container?.Operations.Find(t => t.Name == telemetryOperation.Name)?.Outlet ?? container?.DefaultOperationOutlet;

        if (isTelemetryEnabled && outletName is not null && _outletFactories.TryGetValue(outletName, out var activeOutlet))
        {
            outlet = activeOutlet;
        }

        AppendCommonProperties(telemetryOperation.Properties);

        outlet.Value.PushOperation(telemetryOperation);
    }


    private static string OverrideOSVersion(string telemetry)
    {
        try
        {
            // Both sides are JSON-quoted, so only a complete string value matching the runtime OS
            // version is replaced. Any failure is traced and the unchanged text is returned.
            telemetry = telemetry.Replace(JsonConvert.ToString(Environment.OSVersion.ToString()), JsonConvert.ToString(Ntdll.OSVersion));
        }
        catch (Exception ex)
        {
            ex.Trace();
        }

        return telemetry;
    }

    private void AppendCommonProperties(IPropertyStore store)
    {
        AppendContextProperty(store);
        AppendTopLevelProperties(store);
    }

    private void AppendContextProperty(IPropertyStore store)
    {
        try
        {
            _contextProperty?.Store(store);
        }
        catch (Exception ex)
        {
            // Context failures are traced so the item is still sent.
            ex.Trace("Unable to set context to activity telemetry");
        }
    }

    private void AppendTopLevelProperties(IPropertyStore properties)
    {
        var topLevelProperties = _commonTopLevelPropertiesProvider?.Invoke();

        if (topLevelProperties is null)
        {
            return;
        }

        try
        {
            // ApplicationName is appended last. Existing keys and null values are skipped, so when
            // the provider supplies a duplicate name, the first occurrence wins.
            foreach (var prop in topLevelProperties.Concat(new[] { (name: "ApplicationName", value: (object)_telemetryConfiguration.ApplicationName) }))
            {
                var name = prop.name;
                var value = prop.value;

                if (!properties.PropertyKeys.Contains(name) && value != null)
                {
                    properties[name] = new PropertyValue<object>(value);
                }
            }
        }
        catch (Exception ex)
        {
            ex.Trace();
        }
    }

}
