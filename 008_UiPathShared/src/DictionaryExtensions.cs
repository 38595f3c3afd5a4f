using System.Collections.Generic;

namespace UiPath.Shared
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under the key; a new one is stored first when there is none.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) where TValue : new()
        {
            if (!dictionary.TryGetValue(key, out var value))
                dictionary[key] = value = new TValue();
            return value;
        }

        /// <summary>
        /// Copies the entries of <paramref name="source"/> into the dictionary and returns it; a key
        /// it already holds keeps its value unless <paramref name="overwriteExisting"/> is set.
        /// </summary>
        public static IDictionary<TKey, TValue> MergeWith<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> source, bool overwriteExisting = false)
        {
            foreach (var entry in source ?? new Dictionary<TKey, TValue>())
            {
                if (overwriteExisting || !dictionary.ContainsKey(entry.Key))
                    dictionary[entry.Key] = entry.Value;
            }
            return dictionary;
        }
    }
}
