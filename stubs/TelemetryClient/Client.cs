// Stand-in for the IDE maker's telemetry client library: the client itself. It reads the marked
// properties of events and operations, stamps the predefined ones, and hands each item to the
// outlet its container names (the trace outlet when none is named or telemetry is off).
using System.Diagnostics;
using System.Reflection;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Attributes;
using TelemetryClient.Contracts.Factories;
using TelemetryClient.Contracts.Model;
using TelemetryClient.Contracts.Outlets;
using TelemetryClient.Contracts.Outlets.BuiltinOutlets;
using TelemetryClient.Contracts.PredefinedTelemetry;
using TelemetryClient.Contracts.Properties;
using TelemetryClient.Contracts.Store;
using TelemetryClient.Implementations.Configuration.Model;
using TelemetryClient.Implementations.Outlets;
using TelemetryClient.Implementations.Properties;

namespace TelemetryClient.Implementations;

/// <summary>
/// Push stamps the application name only when the item lacks one but always overwrites the OS
/// version, then strips every sensitive value unless the item's container is found with IsPIISent
/// set. Enablement falls back from the container to the configuration to true, and a disabled item,
/// a missing outlet name or an unknown one goes to the shared trace outlet. An operation records
/// nothing until End or Dispose, which run once, time it, copy its source's marked values as they
/// are at that moment, and push it. Template events store implicit properties before the configure
/// callback, so the callback can overwrite them.
/// </summary>
internal sealed class Client : ITelemetryClient
{
    private static readonly Lazy<IOutlet> DefaultOutlet = new(() => new TraceOutlet());
    private readonly TelemetryConfiguration _config;
    private readonly IReadOnlyDictionary<string, Lazy<IOutlet>> _outlets;

    public Client(TelemetryConfiguration config)
    {
        _config = config;
        _outlets = new OutletFactoriesBuilder().Build(config.Outlets);
    }

    public void TrackEvent(TelemetryEvent telemetryEvent) =>
        Push(new EventRecord(telemetryEvent.Name, telemetryEvent.Container, PropertyStore.Read(telemetryEvent)));

    public IOperation StartOperation(TelemetryOperation telemetryOperation) => new OperationRecord(telemetryOperation, this);

    public ITemplateFactory Get(string container) => new TemplateFactory(this, container);

    internal void Push(TelemetryRecord item)
    {
        if (_config.ApplicationName != null && !item.Properties.PropertyKeys.Contains(PredefinedProperties.ApplicationName))
        {
            item.Properties[PredefinedProperties.ApplicationName] = new PropertyValue<string>(_config.ApplicationName);
        }
        item.Properties[PredefinedProperties.OSVersion] = new PropertyValue<string>(Environment.OSVersion.ToString());

        var container = _config.Containers.Find(c => c.Name == item.Container);
        if (container is not { IsPIISent: true })
        {
            item.RemoveProperties((_, value) => value.Sensitive);
        }

        var isEnabled = container?.IsEnabled ?? _config.IsEnabled ?? true;
        var outletName = item is IEvent
            ? container?.Events.Find(e => e.Name == item.Name)?.Outlet ?? container?.DefaultEventOutlet
            : container?.Operations.Find(o => o.Name == item.Name)?.Outlet ?? container?.DefaultOperationOutlet;
        var outlet = isEnabled && outletName != null && _outlets.TryGetValue(outletName, out var configured) ? configured : DefaultOutlet;

        if (item is IOperation operation)
            outlet.Value.PushOperation(operation);
        else
            outlet.Value.PushEvent((IEvent)item);
    }
}

/// <summary>The items the client and the serializer hand to outlets.</summary>
internal abstract class TelemetryRecord : ITelemetry
{
    protected TelemetryRecord(string name, string container, PropertyStore properties)
    {
        Name = name;
        Container = container;
        Store = properties;
    }

    public string Name { get; }

    public string Container { get; }

    public PropertyStore Store { get; private set; }

    public IPropertyStore Properties => Store;

    public void RemoveProperties(Func<string, IPropertyValue, bool> match) => Store.RemoveWhere(match);

    /// <summary>A copy with its own properties, for one pipeline of a composed outlet.</summary>
    public TelemetryRecord Copy()
    {
        var copy = (TelemetryRecord)MemberwiseClone();
        copy.Store = Store.Copy();
        return copy;
    }
}

internal sealed class EventRecord(string name, string container, PropertyStore properties)
    : TelemetryRecord(name, container, properties), IEvent;

internal sealed class OperationRecord : TelemetryRecord, IOperation
{
    private readonly TelemetryOperation _source;
    private readonly Client _client;
    private readonly Stopwatch _stopwatch;
    private int _ended;

    public OperationRecord(TelemetryOperation source, Client client)
        : base(source.Name, source.Container, new PropertyStore())
    {
        _source = source;
        _client = client;
        _stopwatch = Stopwatch.StartNew();
        Success = true;
    }

    /// <summary>An operation that ended elsewhere (read by the serializer).</summary>
    public OperationRecord(string name, string container, PropertyStore properties, bool success, TimeSpan duration)
        : base(name, container, properties)
    {
        Success = success;
        Duration = duration;
        _ended = 1;
    }

    public bool Success { get; set; }

    public TimeSpan Duration { get; private set; }

    public void End()
    {
        if (Interlocked.Exchange(ref _ended, 1) == 1)
        {
            return;
        }
        Duration = _stopwatch.Elapsed;
        var marked = PropertyStore.Read(_source);
        foreach (var key in marked.PropertyKeys)
        {
            Store[key] = marked[key];
        }
        _client.Push(this);
    }

    public void Dispose() => End();
}

internal sealed class TemplateFactory(Client client, string defaultContainer) : ITemplateFactory
{
    private readonly List<IImplicitProperty> _implicitProperties = new();

    public void RegisterImplicitProperty<T>(string name, Func<T> valueProvider, bool flatten = false) =>
        _implicitProperties.Add(new ImplicitProperty<T>(name, valueProvider, flatten));

    public IEventTemplate Event(string name, string container = null) =>
        new EventTemplate(client, _implicitProperties, name, container ?? defaultContainer);

    public IProperty<T> Property<T>(string name, bool flatten = false) => new Property<T>(name, flatten);

    private sealed class EventTemplate(Client client, List<IImplicitProperty> implicitProperties, string name, string container) : IEventTemplate
    {
        public void Emit(Action<IEvent> configure = null)
        {
            var item = new EventRecord(name, container, new PropertyStore());
            foreach (var property in implicitProperties)
            {
                property.Store(item.Properties);
            }
            configure?.Invoke(item);
            client.Push(item);
        }
    }
}

internal sealed class Property<T>(string name, bool flatten) : IProperty<T>
{
    public string Name { get; } = name;

    public bool Flatten { get; } = flatten;
}

internal sealed class PropertyStore : IPropertyStore
{
    private readonly Dictionary<string, IPropertyValue> _values = new();

    public IReadOnlyCollection<string> PropertyKeys => _values.Keys.ToList();

    public IPropertyValue this[string name]
    {
        get => _values.TryGetValue(name, out var value) ? value : null;
        set => _values[name] = value;
    }

    public void Set(IProperty property, object value) => Put(this, property.Name, value, property.Flatten);

    /// <summary>Stores <paramref name="value"/> under <paramref name="name"/>, or, flattened, each dictionary entry under its key.</summary>
    public static void Put(IPropertyStore store, string name, object value, bool flatten)
    {
        if (flatten && value is System.Collections.IDictionary entries)
        {
            foreach (System.Collections.DictionaryEntry entry in entries)
            {
                store[Convert.ToString(entry.Key)] = new PropertyValue<object>(entry.Value);
            }
            return;
        }
        store[name] = new PropertyValue<object>(value);
    }

    public void RemoveWhere(Func<string, IPropertyValue, bool> match)
    {
        foreach (var key in _values.Keys.ToList())
        {
            if (match(key, _values[key]))
            {
                _values.Remove(key);
            }
        }
    }

    public PropertyStore Copy()
    {
        var copy = new PropertyStore();
        foreach (var (key, value) in _values)
        {
            copy._values[key] = value;
        }
        return copy;
    }

    /// <summary>The [TelemetryProperty] members of an event or operation, static ones included.</summary>
    public static PropertyStore Read(object source)
    {
        var store = new PropertyStore();
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        foreach (var member in source.GetType().GetMembers(flags))
        {
            if (member.GetCustomAttribute<TelemetryPropertyAttribute>() is not { } attribute)
            {
                continue;
            }
            var value = member switch
            {
                PropertyInfo property when property.GetIndexParameters().Length == 0 => property.GetValue(property.GetMethod?.IsStatic == true ? null : source),
                FieldInfo field => field.GetValue(field.IsStatic ? null : source),
                _ => null,
            };
            store._values[member.Name] = new PropertyValue<object>(value, attribute.Sensitive);
        }
        return store;
    }
}
