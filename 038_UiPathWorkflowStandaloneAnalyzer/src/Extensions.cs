/*
 * Flattens descendants level by level, leaving out the source items themselves; a null source or
 * the first empty level ends the recursion.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Workflow.StandaloneAnalyzer;

public static class Extensions
{
    public static IEnumerable<T> SelectManyRecursive<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> selector)
    {
        var result = (source?.SelectMany(selector) ?? Array.Empty<T>()).ToArray();
        return result.Length > 0 ? result.Concat(result.SelectManyRecursive(selector)) : result;
    }
}
