/*
 * Sends Studio telemetry events through a template factory taken from the Studio container of a
 * telemetry client. Construction loads the configuration, falling back to the in-code defaults,
 * and registers the analytics context as an implicit property. That property's value comes from a
 * context provider created on first use. TrackEvent emits an event named by an action name or the
 * enum and carries the extra-properties dictionary. FireEvent emits arbitrary name/value pairs,
 * creating one typed property per name and runtime type through reflection and caching it. Both
 * trace and swallow any exception.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Factories;
using TelemetryClient.Contracts.Properties;
using TelemetryClient.Implementations.Configuration;
using TelemetryClient.Implementations.Configuration.Model;
using UiPath.Shared;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Shared.Analytics.Contracts;
using ITelemetryProvider = UiPath.Studio.Shared.Analytics.Contracts.ITelemetryProvider;

namespace UiPath.Studio.Shared.Analytics
{
    public class UiPathAnalyticsProvider : ITelemetryProvider, IAnalyticsProvider
    {
        /// <summary>
        /// Keyed by name and runtime type, so one name used with an int and with a string yields
        /// two separate properties.
        /// </summary>
        private readonly ConcurrentDictionary<(string Name, RuntimeTypeHandle Type), IProperty> _properties =
            new ConcurrentDictionary<(string Name, RuntimeTypeHandle Type), IProperty>();

        private readonly ITemplateFactory _factory;
        private readonly MethodInfo _createProperty;
        private readonly Lazy<IAnalyticsContextProvider> _analyticsContextProvider;

        public UiPathAnalyticsProvider(
            Func<string, IAnalyticsContextProvider> analyticsContextProviderFactory, 
            string userId)
        {
            // The factory is called only when the first event asks for context, not during
            // construction.
            _analyticsContextProvider = new Lazy<IAnalyticsContextProvider>(() =>
                analyticsContextProviderFactory.Invoke(userId));
            _factory = LoadTelemetryConfiguration();
            // Handle to the private generic CreateProperty, closed over a runtime type in
            // GetOrCreateProperty. Renaming the method or changing its visibility makes GetMethod
            // return null.
            _createProperty = GetType().GetMethod(
                nameof(CreateProperty), 
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
        }

        private ITemplateFactory LoadTelemetryConfiguration()
        {
            var factory = new TelemetryClientBuilder()
                .WithConfig(GetConfig())
                .Build()
                .Get(TelemetryHelpers.StudioContainerName);

            // The context object is fetched through GetAnalyticsContext under the name Context.
            factory.RegisterImplicitProperty<AnalyticsContext>(
                "Context",
                GetAnalyticsContext,
                false);

            return factory;
        }

        private TelemetryConfiguration GetConfig()
        {
            TelemetryConfiguration config = null;
            try
            {
                config = TelemetryHelpers.GetConfiguration(TelemetryHelpers.StudioApplicationName);
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            // Reached both when reading threw and when it returned null, so either case ends with
            // the built-in defaults.
            if (config == null)
            {
                config = TelemetryConfigurationReader.GetDefaultConfiguration();

                Trace.TraceInformation("No telemetry configuration was found, " +
                                        "falling back to defaults");
            }

            return config;
        }

        private AnalyticsContext GetAnalyticsContext() => _analyticsContextProvider.Value.GetAnalyticsContext();

        public Task<bool> TrackEvent(
            AnalyticsEvents evt, 
            AnalyticsPropertiesDictionary extraProperties)
        {
            try
            {
                // An ActionName entry overrides the enum-derived name. A null dictionary throws
                // here and is traced below, so no event is sent.
                extraProperties.TryGetValue(AnalyticsEventsProperties.ActionName, out var actionName);
                var name = actionName ?? evt.ToAnalyticsName();
                var @event = _factory.Event(name, TelemetryHelpers.StudioContainerName);

                @event.Emit(ev => ev.Properties.Set(ExtraProperties, extraProperties));
            }
            catch (Exception e)
            {
                e.Trace();
            }

            // Always completes with true, whether or not the event was emitted.
            return Task.FromResult(true);
        }

        /// <summary>
        /// The property is requested from the factory on every access rather than cached.
        /// </summary>
        private IProperty<AnalyticsPropertiesDictionary> ExtraProperties =>
            _factory.Property<AnalyticsPropertiesDictionary>("ExtraProperties", true);

        private IProperty GetOrCreateProperty(string propertyName, Type propType)
        {
            var key = (propertyName, propType.TypeHandle);
            if (_properties.TryGetValue(key, out var property))
            {
                return property;
            }
            // Example: a value of type int named "Count" closes CreateProperty<int> and invokes it
            // with "Count".
            var genericMethod = _createProperty.MakeGenericMethod(propType);
            property = (IProperty) genericMethod.Invoke(this, new object[] { propertyName });
            // If two threads create the same key at once, TryAdd keeps the first property, and the
            // second caller still uses its own.
            _properties.TryAdd(key, property);
            return property;
        }

        private IProperty CreateProperty<T>(string propertyName)
        {
            return _factory.Property<T>(propertyName);
        }

        public void FireEvent(
            string eventName,
            params (string key, object value)[] objects)
        {
            try
            {
                if (objects == null || objects.Length == 0)
                {
                    // With no pairs, the event is emitted without setting any property.
                    _factory.Event(eventName).Emit();
                }
                else
                {
                    _factory.Event(eventName).Emit(evt =>
                    {
                        foreach (var tuple in objects)
                        {
                            // Null values are skipped, because their runtime type is needed for
                            // the property key.
                            if (tuple.value != null)
                            {
                                var prop = GetOrCreateProperty(tuple.key, tuple.value.GetType());
                                evt.Properties.Set(prop, tuple.value);
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }

        public bool IsEnabled { get; } = true;
    }
}
