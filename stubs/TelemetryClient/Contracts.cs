// Stand-in for the IDE maker's telemetry client library: the contracts (TelemetryClient.Contracts.*)
// that callers build events and operations on, and the builder of the client.
using TelemetryClient.Contracts.Factories;
using TelemetryClient.Contracts.Model;
using TelemetryClient.Contracts.Properties;
using TelemetryClient.Contracts.Store;
using TelemetryClient.Implementations;
using TelemetryClient.Implementations.Configuration.Model;

namespace TelemetryClient.Contracts
{
    /// <summary>An event or an operation as it goes to the outlets.</summary>
    public interface ITelemetry
    {
        string Name { get; }

        string Container { get; }

        IPropertyStore Properties { get; }
    }

    public interface IEvent : ITelemetry
    {
    }

    /// <summary>A started operation; End (or Dispose) measures it and sends it.</summary>
    public interface IOperation : ITelemetry, IDisposable
    {
        bool Success { get; set; }

        TimeSpan Duration { get; }

        void End();
    }

    public interface ITelemetryClient
    {
        /// <summary>Sends the event with its [TelemetryProperty] members.</summary>
        void TrackEvent(TelemetryEvent telemetryEvent);

        /// <summary>Starts timing; the operation's [TelemetryProperty] members are read when it ends.</summary>
        IOperation StartOperation(TelemetryOperation telemetryOperation);

        /// <summary>A factory of events sent in the given container.</summary>
        ITemplateFactory Get(string container);
    }

    public sealed class TelemetryClientBuilder
    {
        private TelemetryConfiguration _config;

        public TelemetryClientBuilder WithConfig(TelemetryConfiguration config)
        {
            _config = config;
            return this;
        }

        /// <summary>Without a configuration every item goes to the trace outlet.</summary>
        public ITelemetryClient Build() => new Client(_config ?? new TelemetryConfiguration());
    }
}

namespace TelemetryClient.Contracts.Attributes
{
    /// <summary>Marks a member of an event or operation that is sent as a property.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class TelemetryPropertyAttribute : Attribute
    {
        /// <summary>Personal data: dropped unless the container sends PII.</summary>
        public bool Sensitive { get; set; }
    }
}

namespace TelemetryClient.Contracts.Model
{
    public class TelemetryEvent
    {
        public TelemetryEvent(string name, string telemetryContainer = null)
        {
            Name = name;
            Container = telemetryContainer;
        }

        public string Name { get; }

        public string Container { get; }
    }

    public class TelemetryOperation
    {
        public TelemetryOperation(string name, string telemetryContainer = null)
        {
            Name = name;
            Container = telemetryContainer;
        }

        public string Name { get; }

        public string Container { get; }
    }
}

namespace TelemetryClient.Contracts.Properties
{
    public interface IProperty
    {
        string Name { get; }

        /// <summary>A dictionary value is sent as one property per entry.</summary>
        bool Flatten { get; }
    }

    public interface IProperty<T> : IProperty
    {
    }

    public interface IPropertyValue
    {
        object Value { get; }

        bool Sensitive { get; }
    }

    public sealed class PropertyValue<T> : IPropertyValue
    {
        public PropertyValue(T value, bool sensitive = false)
        {
            Value = value;
            Sensitive = sensitive;
        }

        public T Value { get; }

        public bool Sensitive { get; }

        object IPropertyValue.Value => Value;
    }

    /// <summary>A property whose value is fetched each time an item is sent.</summary>
    public interface IImplicitProperty
    {
        string Name { get; }

        void Store(IPropertyStore store);
    }
}

namespace TelemetryClient.Contracts.Store
{
    public interface IPropertyStore
    {
        IReadOnlyCollection<string> PropertyKeys { get; }

        IPropertyValue this[string name] { get; set; }

        void Set(IProperty property, object value);
    }
}

namespace TelemetryClient.Contracts.Factories
{
    public interface ITemplateFactory
    {
        /// <summary>Adds the property, read from <paramref name="valueProvider"/>, to every event this factory emits.</summary>
        void RegisterImplicitProperty<T>(string name, Func<T> valueProvider, bool flatten = false);

        IEventTemplate Event(string name, string container = null);

        IProperty<T> Property<T>(string name, bool flatten = false);
    }

    public interface IEventTemplate
    {
        /// <summary>Sends one event, after <paramref name="configure"/> has set its properties.</summary>
        void Emit(Action<IEvent> configure = null);
    }
}

namespace TelemetryClient.Contracts.Exceptions
{
    public sealed class TelemetryException : Exception
    {
        public TelemetryException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }
}

namespace TelemetryClient.Contracts.PredefinedTelemetry
{
    /// <summary>Properties the client stamps on every item it sends.</summary>
    public static class PredefinedProperties
    {
        public const string ApplicationName = nameof(ApplicationName);
        public const string OSVersion = nameof(OSVersion);
    }
}

namespace TelemetryClient.Contracts.Outlets
{
    /// <summary>Where telemetry items go: an exporter, a filter in a pipeline, or the trace.</summary>
    public interface IOutlet
    {
        void PushEvent(IEvent telemetryEvent);

        void PushOperation(IOperation telemetryOperation);
    }
}

namespace TelemetryClient.Contracts.Outlets.BuiltinOutlets
{
    using System.Diagnostics;
    using Newtonsoft.Json;

    /// <summary>Writes each item to the System.Diagnostics trace listeners.</summary>
    public sealed class TraceOutlet : IOutlet
    {
        public void PushEvent(IEvent telemetryEvent) => Write("Event", telemetryEvent);

        public void PushOperation(IOperation telemetryOperation) =>
            Write($"Operation ({(telemetryOperation.Success ? "succeeded" : "failed")}, {telemetryOperation.Duration.TotalMilliseconds:0} ms)", telemetryOperation);

        internal static string Describe(ITelemetry item) =>
            $"{item.Name} [{item.Container}] {JsonConvert.SerializeObject(item.Properties.PropertyKeys.ToDictionary(k => k, k => item.Properties[k].Value))}";

        private static void Write(string kind, ITelemetry item) => Trace.WriteLine($"Telemetry {kind}: {Describe(item)}");
    }
}
