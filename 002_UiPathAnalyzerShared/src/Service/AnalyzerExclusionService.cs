/*
 * Records (rule id, assembly-qualified type name) pairs and answers whether a given pair was
 * registered.
 */
using System.Collections.Immutable;

namespace UiPath.Analyzer.Shared.Service;

// This class manages a set of the excluded inspection object types
internal class AnalyzerExclusionService : IAnalyzerExclusionService
{
    /// <summary>
    /// Replaced wholesale under the lock on each Add, while IsExcluded reads the current immutable
    /// snapshot without locking.
    /// </summary>
    private IImmutableSet<(string ruleId, string type)> _exclusions = ImmutableHashSet<(string, string)>.Empty;
    private object _lock = new object();

    public void Add(Type type, string ruleId)
    {
        // An empty id is rejected too, also with ArgumentNullException.
        if (string.IsNullOrEmpty(ruleId))
        {
            throw new ArgumentNullException(nameof(ruleId));
        }

        lock (_lock)
        {
            _exclusions = _exclusions.Add((ruleId, type.AssemblyQualifiedName));
        }
    }

    public bool IsExcluded(string assemblyQualifiedName, string ruleId)
    {
        // A null name or null id yields false without a lookup.
        return assemblyQualifiedName != null && ruleId != null &&
               _exclusions.Contains((ruleId, assemblyQualifiedName));
    }
}
