/*
 * Builds dictionaries from sequences without throwing on duplicate keys; the first item with a key
 * wins.
 */
using System;
using System.Collections.Generic;

namespace UiPath.StudioWeb.StudioCommon.Utils;

internal static class DictionaryExtensions
{
    /// <summary>
    /// Like ToDictionary, but a repeated key keeps its first item instead of throwing.
    /// </summary>
    public static Dictionary<TKey, TValue> ToSafeDictionary<TSource, TKey, TValue>(
        this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
    {
        var result = new Dictionary<TKey, TValue>();
        foreach (var item in source)
        {
            // TryAdd returns false on a repeated key, so for keys a, b, a the first a's value
            // stays; valueSelector still runs for every item.
            result.TryAdd(keySelector(item), valueSelector(item));
        }

        return result;
    }

    /// <summary>
    /// Each item becomes its own value.
    /// </summary>
    public static Dictionary<TKey, TSource> ToSafeDictionary<TSource, TKey>(
        this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        => source.ToSafeDictionary(keySelector, item => item);
}
