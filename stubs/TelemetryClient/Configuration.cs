// Stand-in for the IDE maker's telemetry client library: the configuration model
// (TelemetryClient.Implementations.Configuration.*) and its reader.
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using TelemetryClient.Contracts.Exceptions;
using TelemetryClient.Contracts.Outlets;
using TelemetryClient.Contracts.Properties;
using TelemetryClient.Implementations.Configuration.Model;
using TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets.FilterRules;
using TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets.FilterRules.PiiRules;
using TelemetryClient.Implementations.Outlets;

namespace TelemetryClient.Implementations.Configuration.Model
{
    public class TelemetryConfiguration
    {
        /// <summary>Stamped on every item as ApplicationName.</summary>
        public string ApplicationName { get; set; }

        /// <summary>Off: items go to the trace outlet only. Unset counts as on.</summary>
        public bool? IsEnabled { get; set; }

        public List<OutletConfiguration> Outlets { get; set; } = new();

        public List<TelemetryConfigurationContainer> Containers { get; set; } = new();
    }

    /// <summary>Settings of the items sent under one container name.</summary>
    public class TelemetryConfigurationContainer
    {
        public string Name { get; set; }

        public bool? IsEnabled { get; set; }

        /// <summary>Unless set (or when an item's container is not configured), properties marked sensitive are dropped before any outlet.</summary>
        public bool IsPIISent { get; set; }

        public string DefaultEventOutlet { get; set; }

        public string DefaultOperationOutlet { get; set; }

        /// <summary>Outlets of single events, by event name.</summary>
        public List<TelemetryItemConfiguration> Events { get; set; } = new();

        /// <summary>Outlets of single operations, by operation name.</summary>
        public List<TelemetryItemConfiguration> Operations { get; set; } = new();
    }

    public class TelemetryItemConfiguration
    {
        public string Name { get; set; }

        public string Outlet { get; set; }
    }

    /// <summary>A named outlet; pipelines and containers refer to it by name.</summary>
    public abstract class OutletConfiguration
    {
        public string Name { get; set; }

        internal abstract IOutlet CreateOutlet(IReadOnlyDictionary<string, Lazy<IOutlet>> outlets);
    }
}

namespace TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets
{
    /// <summary>A pipeline stage that drops the properties its rules match (by default the sensitive ones).</summary>
    public class PIIFilterOutletConfiguration : OutletConfiguration
    {
        public List<FilterRule> Rules { get; set; } = new() { new SensitivePropertyRule() };

        internal override IOutlet CreateOutlet(IReadOnlyDictionary<string, Lazy<IOutlet>> outlets) => new PIIFilterOutlet(Rules);
    }

    /// <summary>A pipeline stage that writes sensitive values out as JSON text.</summary>
    public class PIIFormatterOutletConfiguration : OutletConfiguration
    {
        internal override IOutlet CreateOutlet(IReadOnlyDictionary<string, Lazy<IOutlet>> outlets) => new PIIFormatterOutlet();
    }

    /// <summary>
    /// Sends each item down several pipelines: ';' separates pipelines, '|' the outlets of one
    /// pipeline, e.g. "PIIFilterOutlet|StudioAppInsightsOutlet;PIIFormatterOutlet|ClientOutlet0".
    /// </summary>
    public class ComposedOutletConfiguration : OutletConfiguration
    {
        public string Pipeline { get; set; }

        internal override IOutlet CreateOutlet(IReadOnlyDictionary<string, Lazy<IOutlet>> outlets) => new ComposedOutlet(Pipeline, outlets);
    }
}

namespace TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets.FilterRules
{
    public abstract class FilterRule
    {
        public abstract bool Matches(string name, IPropertyValue value);
    }
}

namespace TelemetryClient.Implementations.Configuration.Model.BuiltinOutlets.FilterRules.PiiRules
{
    /// <summary>Matches the properties marked sensitive.</summary>
    public class SensitivePropertyRule : FilterRule
    {
        public override bool Matches(string name, IPropertyValue value) => value.Sensitive;
    }
}

namespace TelemetryClient.Implementations.Configuration
{
    /// <summary>Reads a telemetry configuration from a JSON file; outlets and rules name their type in "$type".</summary>
    public sealed class ConfigurationReader
    {
        private static readonly JsonSerializerSettings Settings = new()
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new KnownTypesBinder(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public TelemetryConfiguration Read(string path)
        {
            try
            {
                return JsonConvert.DeserializeObject<TelemetryConfiguration>(File.ReadAllText(path), Settings)
                    ?? throw new TelemetryException($"{path} holds no telemetry configuration.");
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
            {
                throw new TelemetryException($"Cannot read the telemetry configuration {path}.", ex);
            }
        }

        /// <summary>Lets "$type" name only this library's outlet configurations and filter rules.</summary>
        private sealed class KnownTypesBinder : ISerializationBinder
        {
            private static readonly Dictionary<string, Type> Known = typeof(OutletConfiguration).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && (typeof(OutletConfiguration).IsAssignableFrom(t) || typeof(FilterRule).IsAssignableFrom(t)))
                .ToDictionary(t => t.Name);

            public Type BindToType(string assemblyName, string typeName) =>
                Known.TryGetValue(typeName.Split('.').Last(), out var type) ? type : throw new JsonSerializationException($"Unknown telemetry type '{typeName}'.");

            public void BindToName(Type serializedType, out string assemblyName, out string typeName) =>
                (assemblyName, typeName) = (null, serializedType.Name);
        }
    }
}
