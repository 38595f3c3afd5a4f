/*
 * Keeps registries of counters, metadata and rules, each grouped by the runtime type handle of the
 * inspection object type they target, plus exclusions handed to an AnalyzerExclusionService. The
 * Add methods file an item under the handle of T. The untyped getters flatten every group into one
 * new list, and the typed getters return only the group for T. The three maps and the exclusion
 * service are the state shared by all calls, and they use thread-safe collections so registration
 * can happen from several threads. Feature checks are left to subclasses.
 */
using System.Collections.Concurrent;
using UiPath.Api;
using UiPath.Studio.Activities.Api.Analyzer;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Analyzer.Shared.Service;

public abstract class AnalyzerConfigurationService : IAnalyzerConfigurationService, IHasFeature
{
    /// <summary>
    /// Keyed by typeof(T).TypeHandle, and each bag only receives entries from AddCounter&lt;T&gt;
    /// for that same T.
    /// </summary>
    private readonly ConcurrentDictionary<RuntimeTypeHandle, ConcurrentBag<Counter>> _countersMap =
        new ConcurrentDictionary<RuntimeTypeHandle, ConcurrentBag<Counter>>();

    private readonly ConcurrentDictionary<RuntimeTypeHandle, ConcurrentBag<Metadata>> _metadataMap =
        new ConcurrentDictionary<RuntimeTypeHandle, ConcurrentBag<Metadata>>();

    private readonly ConcurrentDictionary<RuntimeTypeHandle, ConcurrentBag<Rule>> _rulesMap =
        new ConcurrentDictionary<RuntimeTypeHandle, ConcurrentBag<Rule>>();

    private readonly AnalyzerExclusionService _exclusionManager = new AnalyzerExclusionService();

    public abstract bool HasFeature(string name);
    
    public string ActiveProfile { get; protected set; }

    public void AddCounter<T>(Counter<T> counter) where T : IInspectionObject
    {
        var type = typeof(T).TypeHandle;
        // TryGetValue avoids allocating a bag when the key already exists. If two threads race,
        // GetOrAdd returns the bag that won, so both adds land in one shared bag and neither is
        // lost.
        if (!_countersMap.TryGetValue(type, out var counters))
        {
            counters = new ConcurrentBag<Counter>();
            counters = _countersMap.GetOrAdd(type, counters);
        }

        counters.Add(counter);
    }

    public void AddExclusion(Type inspectionObjectType, string ruleOrCounterId)
    {
        _exclusionManager.Add(inspectionObjectType, ruleOrCounterId);
    }

    public void AddMetadata<T>(Metadata<T> metadata) where T : IInspectionObject
    {
        var type = typeof(T).TypeHandle;
        if (!_metadataMap.TryGetValue(type, out var metadatas))
        {
            metadatas = new ConcurrentBag<Metadata>();
            metadatas = _metadataMap.GetOrAdd(type, metadatas);
        }

        metadatas.Add(metadata);
    }

    public void AddRule<T>(Rule<T> rule) where T : IInspectionObject
    {
        var type = typeof(T).TypeHandle;
        if (!_rulesMap.TryGetValue(type, out var rules))
        {
            rules = new ConcurrentBag<Rule>();
            rules = _rulesMap.GetOrAdd(type, rules);
        }

        rules.Add(rule);
    }

    public IReadOnlyCollection<Counter> GetCounters()
    {
        // Copies into a new list, so callers get a snapshot. Order across and within bags is not
        // defined.
        return _countersMap.Values.SelectMany(list => list).ToList();
    }

    public IReadOnlyCollection<Counter<T>> GetCounters<T>() where T : IInspectionObject
    {
        if (_countersMap.TryGetValue(typeof(T).TypeHandle, out var counters))
        {
            // Everything under T's key was added as Counter<T>, so the as-cast matches. A type
            // with no registrations gets an empty list, not null.
            return counters.Select(c => c as Counter<T>).ToList();
        }

        return new List<Counter<T>>();
    }

    public IReadOnlyCollection<Metadata> GetMetadata()
    {
        return _metadataMap.Values.SelectMany(l => l).ToList();
    }

    public IReadOnlyCollection<Metadata<T>> GetMetadata<T>() where T : IInspectionObject
    {
        if (_metadataMap.TryGetValue(typeof(T).TypeHandle, out var metadataStore))
        {
            return metadataStore.OfType<Metadata<T>>().ToList();
        }

        return new List<Metadata<T>>();
    }

    public IReadOnlyCollection<Rule> GetRules()
    {
        return _rulesMap.Values.SelectMany(list => list).ToList();
    }

    public IReadOnlyCollection<Rule<T>> GetRules<T>() where T : IInspectionObject
    {
        if (_rulesMap.TryGetValue(typeof(T).TypeHandle, out var rules))
        {
            return rules.Select(r => r as Rule<T>).ToList();
        }

        return new List<Rule<T>>();
    }

    public bool IsExcluded(IWorkflowElement workflowElement, string ruleOrCounterId)
    {
        // A null element passes null, which the exclusion check treats as not excluded. Otherwise
        // the element's Type string must equal the assembly-qualified name stored by AddExclusion.
        return _exclusionManager.IsExcluded(workflowElement?.Type, ruleOrCounterId);
    }
}
