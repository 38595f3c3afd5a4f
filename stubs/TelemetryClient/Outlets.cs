// Stand-in for the IDE maker's telemetry client library: the built-in outlets
// (TelemetryClient.Implementations.Outlets), the implicit property and the serializer of items
// that another process sends.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Exceptions;
using TelemetryClient.Contracts.Outlets;
using TelemetryClient.Contracts.Outlets.BuiltinOutlets;
using TelemetryClient.Contracts.Properties;
using TelemetryClient.Contracts.Store;
using TelemetryClient.Implementations.Configuration.Model;
using TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets.FilterRules;

namespace TelemetryClient.Implementations.Outlets
{
    public sealed class OutletFactoriesBuilder
    {
        /// <summary>Each outlet by name, made on first use.</summary>
        public IReadOnlyDictionary<string, Lazy<IOutlet>> Build(IEnumerable<OutletConfiguration> outletConfigurations)
        {
            var outlets = new Dictionary<string, Lazy<IOutlet>>();
            foreach (var configuration in outletConfigurations ?? Enumerable.Empty<OutletConfiguration>())
            {
                outlets[configuration.Name] = new Lazy<IOutlet>(() => configuration.CreateOutlet(outlets));
            }
            return outlets;
        }
    }

    /// <summary>An outlet that passes a changed copy on to the next outlet of a pipeline.</summary>
    internal abstract class PipelineStage : IOutlet
    {
        public abstract TelemetryRecord Apply(TelemetryRecord item);

        /// <summary>Used as the last outlet, a stage sends what it lets through to the trace.</summary>
        public void PushEvent(IEvent telemetryEvent) => new TraceOutlet().PushEvent((IEvent)Apply(Record(telemetryEvent)));

        public void PushOperation(IOperation telemetryOperation) => new TraceOutlet().PushOperation((IOperation)Apply(Record(telemetryOperation)));

        internal static TelemetryRecord Record(ITelemetry item) =>
            item as TelemetryRecord ?? throw new ArgumentException($"{item.GetType()} was not made by the telemetry client.");
    }

    internal sealed class PIIFilterOutlet(IReadOnlyCollection<FilterRule> rules) : PipelineStage
    {
        public override TelemetryRecord Apply(TelemetryRecord item)
        {
            var copy = item.Copy();
            copy.RemoveProperties((name, value) => rules.Any(rule => rule.Matches(name, value)));
            return copy;
        }
    }

    internal sealed class PIIFormatterOutlet : PipelineStage
    {
        public override TelemetryRecord Apply(TelemetryRecord item)
        {
            var copy = item.Copy();
            foreach (var key in copy.Properties.PropertyKeys)
            {
                if (copy.Properties[key] is { Sensitive: true, Value: not string } value)
                {
                    copy.Properties[key] = new PropertyValue<string>(JsonConvert.SerializeObject(value.Value), sensitive: true);
                }
            }
            return copy;
        }
    }

    internal sealed class ComposedOutlet(string pipeline, IReadOnlyDictionary<string, Lazy<IOutlet>> outlets) : IOutlet
    {
        public void PushEvent(IEvent telemetryEvent) => Run(PipelineStage.Record(telemetryEvent));

        public void PushOperation(IOperation telemetryOperation) => Run(PipelineStage.Record(telemetryOperation));

        private void Run(TelemetryRecord item)
        {
            foreach (var stages in (pipeline ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var current = item.Copy();
                var names = stages.Split('|', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                for (var i = 0; i < names.Length; i++)
                {
                    if (!outlets.TryGetValue(names[i], out var outlet))
                    {
                        System.Diagnostics.Trace.TraceWarning($"Telemetry outlet '{names[i]}' of pipeline '{stages}' is not configured.");
                        break;
                    }
                    if (i < names.Length - 1 && outlet.Value is PipelineStage stage)
                    {
                        current = stage.Apply(current);
                    }
                    else if (current is IOperation operation)
                    {
                        outlet.Value.PushOperation(operation);
                    }
                    else
                    {
                        outlet.Value.PushEvent((IEvent)current);
                    }
                }
            }
        }
    }
}

namespace TelemetryClient.Implementations.Properties
{
    public sealed class ImplicitProperty<T> : IImplicitProperty
    {
        private readonly Func<T> _valueProvider;

        public ImplicitProperty(string name, Func<T> valueProvider, bool flatten = false)
        {
            Name = name;
            _valueProvider = valueProvider;
            Flatten = flatten;
        }

        public string Name { get; }

        /// <summary>A dictionary value is stored as one property per entry.</summary>
        public bool Flatten { get; }

        public void Store(IPropertyStore store) => PropertyStore.Put(store, Name, _valueProvider(), Flatten);
    }
}

namespace TelemetryClient.Implementations.Serialization
{
    /// <summary>
    /// Reads an item sent as JSON by another process:
    /// {"Kind":"Event"|"Operation","Name":…,"Container":…,"Properties":{…},"SensitiveProperties":[…],"Success":…,"DurationMs":…}.
    /// </summary>
    public sealed class TelemetrySerializer
    {
        public ITelemetry Deserialize(string telemetry)
        {
            JObject json;
            try
            {
                json = JObject.Parse(telemetry);
            }
            catch (JsonException ex)
            {
                throw new TelemetryException("The telemetry item is not valid JSON.", ex);
            }

            var sensitive = json["SensitiveProperties"]?.ToObject<string[]>() ?? Array.Empty<string>();
            var properties = new PropertyStore();
            foreach (var property in (json["Properties"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                properties[property.Name] = new PropertyValue<object>(property.Value is JValue value ? value.Value : property.Value, sensitive.Contains(property.Name));
            }

            var name = json.Value<string>("Name") ?? throw new TelemetryException("The telemetry item has no name.");
            var container = json.Value<string>("Container");
            return json.Value<string>("Kind") switch
            {
                "Event" => new EventRecord(name, container, properties),
                "Operation" => new OperationRecord(name, container, properties, json.Value<bool?>("Success") ?? true, TimeSpan.FromMilliseconds(json.Value<double?>("DurationMs") ?? 0)),
                var kind => throw new TelemetryException($"Unknown telemetry item kind '{kind}'."),
            };
        }
    }
}
